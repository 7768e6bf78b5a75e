/*
 * Shows the player's progress toward the next class, then lists every score-type achievement
 * sorted by need. Start sets the icon, the "score/need" text and the fill bar. It then builds one
 * RankDescriptionObj row per achievement from m_PreObj and scrolls the list to the player's class.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class RankDescriptionWnd : GeneralWnd<RankDescriptionWnd> {
	public	Text	 m_Title;
	public	Text	 m_Score;
	public	Text	 m_ScoreRate;
	public	Image	 m_Class;
	public	Image	 m_Bar;

	public	VerticalLayoutGroup	 m_Content;
	public	RankDescriptionObj	 m_PreObj;

	public	override	void	RefreshTextSelf ()
	{
		base.RefreshTextSelf();
		BantimeTool.GetString(m_Title, 207);
		BantimeTool.GetString(m_Score, 22);
	}
	protected	override	void	Start ()
	{
		base.Start();
		BantimeTool.GetClass(m_Class, GData.g_PlayerData.ClassData.index);
		// With no next class, progress is measured against the current class. For example, score
		// 150 and need 200 give "150/200" and a fill of 0.75.
		var achieveXml = GData.g_PlayerData.NextClass ?? GData.g_PlayerData.ClassData;
		m_ScoreRate.text = GData.g_PlayerData.Score + "/" + achieveXml.need;
		m_Bar.fillAmount = (float)GData.g_PlayerData.Score / (float)achieveXml.need;
		foreach (var xml in XmlData<Jalbevo.Tuple<_ACHIEVE_.Type, int>, _ACHIEVE_>.All.Where(d => d.type == _ACHIEVE_.Type.Score).OrderBy(d => d.need))
		{
			var obj = GeneralObj.CreateObj<RankDescriptionObj>(m_Content.transform, m_PreObj);
			obj.SetData(xml);
			obj.ObjShow(true);
		}
		// The list scrolls by one row height plus spacing per class index so the player's own class
		// row comes into view.
		float rowStep = ((RectTransform)m_PreObj.transform).rect.height + m_Content.spacing;
		// For example, row height 80 with spacing 10 at class index 3 moves the content up by 270.
		m_Content.transform.position += new Vector3(0f, rowStep * GData.g_PlayerData.ClassData.index, 0f);
	}
	public			void	UI_Close ()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
		DestroyWnd();
	}
}
