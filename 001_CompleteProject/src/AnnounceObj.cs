/*
 * Fills one announcement row. The XML overload ignores null, sets the date and picks the title and
 * content for the current language; the string overload sets only the title and content.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class AnnounceObj : GeneralObj
{
	public Text m_Title;
	public Text m_Date;
	public Text m_Content;

	public void SetData(_ANNOUNCEMENT_ announceXml)
	{
		if (announceXml == null)
			return;

		m_Date.text = announceXml.Date;
		SetData(announceXml.Title[GameMainObj.GetLanguage], announceXml.Content[GameMainObj.GetLanguage]);
	}

	public void SetData(string title, string content)
	{
		m_Title.text = title;
		m_Content.text = content;
	}
}
