/*
 * One on/off settings row. SetData sets its label string id, start state and callback, and the on
 * button flips the state, swaps the on and off visuals and passes the new value to the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingObj : GeneralObj
{
	public Text m_EventText;
	public Text m_OnText;
	public Text m_OffText;
	public GameObject m_On;
	public GameObject m_Off;
	public Action<bool> m_Action;

	#region Property

	private bool Open { get; set; }

	private uint EventStringXid { get; set; }

	#endregion

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_EventText.GetString(EventStringXid);
		m_OnText.GetString(104);
		m_OffText.GetString(105);
	}

	public void SetData(uint eventStringXid, bool open, Action<bool> action)
	{
		EventStringXid = eventStringXid;
		// Runs before m_Action is replaced, so the new callback isn't fired for the initial state.
		SetOpen(open);
		m_Action = action;
	}

	void SetOpen(bool open)
	{
		Open = open;
		m_On.SetActive(Open);
		m_Off.SetActive(!Open);

		if (m_Action != null)
			m_Action(Open);
	}

	public void UI_OpenBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");

		SetOpen(!Open);
	}

	public void UI_AnnounceBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
	}

	public void UI_LanguageBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
	}
}
