/*
 * Shows one row of the irairabou leaderboard from a DB_RANK_DATA record. SetData turns
 * best_irairabou into a seconds value for display. It fills rank, medal, class, flag, name and
 * head, and stores the record. Refresh then restores m_Position and redraws it. Copy adds a
 * sibling component that shares the same widgets. UI_Detail forwards from a disabled copy to an
 * enabled one, which opens ReportPlayerWnd for the player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Jalbevo;

public class IrairabouRankObj : GeneralWnd<IrairabouRankObj> {
	public	Text	 m_Rank;
	public	Image	 m_RankImage;
	public	Image	 m_Flag;
	public	Image	 m_Head;
	public	Image	 m_Class;
	public	Text	 m_PlayerName;
	public	Text	 m_Score;
	public	Sprite	 m_1st;
	public	Sprite	 m_2nd;
	public	Sprite	 m_3rd;

	public	Vector3	 m_Position;
	protected DB_RANK_DATA m_Data;

	public IrairabouRankObj Copy ()
	{
		var wnd = gameObject.AddComponent<IrairabouRankObj>();
		wnd.m_Rank = m_Rank;
		wnd.m_RankImage = m_RankImage;
		wnd.m_Flag = m_Flag;
		wnd.m_Head = m_Head;
		wnd.m_Class = m_Class;
		wnd.m_PlayerName = m_PlayerName;
		wnd.m_Score = m_Score;
		wnd.m_1st = m_1st;
		wnd.m_2nd = m_2nd;
		wnd.m_3rd = m_3rd;
		return wnd;
	}
	public		void	SetData (DB_RANK_DATA data)
	{
		var rank = data.irairabou_rank;
		// The value-table entry 219 minus best_irairabou is read as a TimeSpan tick count, where
		// one tick is 100 ns. For example, a difference of 25,000,000 ticks displays as 2.5
		// seconds.
		double score = (new TimeSpan((long)(_VALUE_.GetValue(219) - data.best_irairabou))).TotalSeconds;
		m_Data = data;
		m_Rank.text = rank.ToString();
		switch (rank)
		{
		case 1:
			m_RankImage.sprite = m_1st;
			// The medal test uses the raw best_irairabou, not the derived seconds.
			m_RankImage.enabled = data.best_irairabou > 0;
			break;
		case 2:
			m_RankImage.sprite = m_2nd;
			m_RankImage.enabled = data.best_irairabou > 0;
			break;
		case 3:
			m_RankImage.sprite = m_3rd;
			m_RankImage.enabled = data.best_irairabou > 0;
			break;
		default:
			m_RankImage.enabled = false;
			break;
		}
		BantimeTool.GetClass(m_Class, data.ClassData.index);
		BantimeTool.GetCountry(m_Flag, data.country);
		m_PlayerName.text = data.name;
		BantimeTool.GetString(m_Score, 251, score);
		BantimeTool.GetHead(m_Head, data.play_character);
	}
	public override	void	Refresh ()
	{
		transform.localPosition = m_Position;
		SetData(m_Data);
	}

	public		void	UI_Detail ()
	{
		// A disabled copy passes the click to the first enabled sibling. If there is none, the
		// click is dropped.
		if (!enabled)
		{
			foreach (var wnd in gameObject.GetComponents<IrairabouRankObj>())
			{
				if (wnd.enabled)
				{
					wnd.UI_Detail();
					break;
				}
			}
			return;
		}
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
		GeneralWnd<ReportPlayerWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/ReportWnd/ReportPlayerWnd");
		ReportPlayerWnd.g_Self.SetData(m_Data.name, m_Data.country, m_Data.play_character, m_Data.score, m_Data.last_rank, m_Data.this_rank, m_Data.max_rank, m_Data.login_time);
		ReportPlayerWnd.g_Self.transform.position += Vector3.back * 1000;
		ReportPlayerWnd.g_Self.ObjShow(true);
	}
}
