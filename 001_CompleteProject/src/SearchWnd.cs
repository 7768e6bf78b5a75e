/*
 * Shows a search screen with a localized title and an elapsed-time counter that Update formats and
 * then advances each frame; closing only plays a sound.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SearchWnd : GeneralWnd<SearchWnd> // 入場搜索
{
	public Text m_TimeText;
	public Text m_Title;
	public Transform m_ObjTransform;

	private float m_Time;

	protected override void Ini()
	{
		base.Ini();
	}

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_Title.GetString(8);
	}

	protected override void Update()
	{
		base.Update();

		// Formats as m:ss, e.g. 75.4 s shows 1:15 and 5 s shows 0:05.
		int m = (int)m_Time / 60;
		int s = (int)m_Time % 60;

		m_TimeText.text = m + ":";
		if (s < 10)
			m_TimeText.text += "0";
		m_TimeText.text += s;

		m_Time += Time.deltaTime;
	}

	public void UI_Close()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
	}
}
