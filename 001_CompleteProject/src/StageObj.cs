/*
 * A stage tile showing a name, an icon and lock text. The select button appears only when the
 * player can play the stage and clicks are allowed, and a click sends the stage id to the
 * character window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class StageObj : GeneralObj
{
	public Text m_MapName;
	public Text m_LockText;
	public Image m_MapIcon;
	public Image m_BgMask;
	public GameObject m_LockObj;
	public GameObject m_SelectBtn;

	public Jalbevo._STAGE_ StageXml{ get; private set; }

	public bool AllowClick { get; private set; }

	/// <summary>
	/// Refresh reapplies the stored record and flag, so SetData must have run first.
	/// </summary>
	public override void Refresh ()
	{
		base.Refresh ();
		SetData (StageXml, AllowClick);
	}

	public void SetData (Jalbevo._STAGE_ stageXml, bool allowClick)
	{
		StageXml = stageXml;
		AllowClick = allowClick;
		m_MapName.text = stageXml.name [GameMainObj.GetLanguage];
		TalvoviaTool.GetIcon (m_MapIcon, stageXml.icon);
		bool boo = GData.g_PlayerData.CanPlayStage (stageXml);
		m_SelectBtn.SetActive (boo && allowClick);
		m_LockObj.SetActive (!boo);
		TalvoviaTool.GetLock (m_LockText, stageXml.m_Class);
	}


	public void UI_SelectBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		if (GeneralWnd<CharWnd>.g_Self != null) {
			GeneralWnd<CharWnd>.g_Self.SelectObj (StageXml.id);
		}
	}
}
