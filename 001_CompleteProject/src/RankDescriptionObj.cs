/*
 * Fills one row of the class list. It shows the class icon, and shows a mask when the player's
 * class index is below this entry's. Title, tip and comment come from the _RANK_ entry at index +
 * 1. The texts stay unchanged if that entry is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class RankDescriptionObj : GeneralObj {
	public	Image	 m_Class;
	public	Image	 m_Mask;

	public	Text	 m_Title;
	public	Text	 m_Tip;
	public	Text	 m_Comment;

	public		void	SetData (_ACHIEVE_ achieveXml)
	{
		BantimeTool.GetClass(m_Class, achieveXml.index);
		m_Mask.gameObject.SetActive(GData.g_PlayerData.ClassData.index < achieveXml.index);
		var rankXml = XmlData<uint, _RANK_>.GetData((uint)(achieveXml.index + 1));
		if (rankXml != null)
		{
			BantimeTool.GetString(m_Title, rankXml.title, achieveXml.need);
			BantimeTool.GetString(m_Tip, rankXml.tip);
			BantimeTool.GetString(m_Comment, rankXml.comment);
		}
	}
}
