/*
 * Shows one row of a country leaderboard from a DB_RankCountry. It sets the rank text, shows a
 * medal for ranks 1 to 3 when the score is positive, and fills the flag and country name. The
 * score uses one of two strings, picked by ThisWeek. Copy and Refresh work as in the other rank
 * rows: the copy shares widgets, and Refresh restores m_Position and redraws the stored record.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Jalbevo;

public class CountryRankObj : GeneralWnd<CountryRankObj> {
	public	Text	 m_Rank;
	public	Image	 m_RankImage;
	public	Image	 m_Flag;
	public	Text	 m_CountryName;
	public	Text	 m_Score;
	public	Sprite	 m_1st;
	public	Sprite	 m_2nd;
	public	Sprite	 m_3rd;

	public	Vector3	 m_Position;
	protected DB_RankCountry m_Data;

	public CountryRankObj Copy ()
	{
		var wnd = gameObject.AddComponent<CountryRankObj>();
		wnd.m_Rank = m_Rank;
		wnd.m_RankImage = m_RankImage;
		wnd.m_Flag = m_Flag;
		wnd.m_CountryName = m_CountryName;
		wnd.m_Score = m_Score;
		wnd.m_1st = m_1st;
		wnd.m_2nd = m_2nd;
		wnd.m_3rd = m_3rd;
		return wnd;
	}
	/// <summary>
	/// Set this before SetData: it picks string 130 or 131 for the score. Refresh uses whatever
	/// value it holds at that moment.
	/// </summary>
	public	bool	ThisWeek { get; set; }

	public		void	SetData (DB_RankCountry data)
	{
		m_Data = data;
		m_Rank.text = data.rank.ToString();
		switch (data.rank)
		{
		case 1:
			m_RankImage.sprite = m_1st;
			m_RankImage.enabled = data.score > 0;
			break;
		case 2:
			m_RankImage.sprite = m_2nd;
			m_RankImage.enabled = data.score > 0;
			break;
		case 3:
			m_RankImage.sprite = m_3rd;
			m_RankImage.enabled = data.score > 0;
			break;
		default:
			m_RankImage.enabled = false;
			break;
		}
		BantimeTool.GetCountry(m_Flag, data.country);
		BantimeTool.GetCountry(m_CountryName, data.country);
		if (ThisWeek)
		{
			BantimeTool.GetString(m_Score, 130, data.score);
		}
		else
		{
			BantimeTool.GetString(m_Score, 131, data.score);
		}
	}
	public override	void	Refresh ()
	{
		transform.localPosition = m_Position;
		SetData(m_Data);
	}
}
