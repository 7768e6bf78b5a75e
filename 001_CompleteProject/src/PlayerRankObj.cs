/*
 * Shows one row of the weekly player leaderboard. ThisWeek picks either this_rank and this_score
 * or last_rank and last_score from a DB_RANK_DATA record, and these drive the rank text, the medal
 * and the score string. On RankWnd's Friend page, a player with an fb_uid gets a Facebook profile
 * picture, taken from GData's cache or fetched through FB.API and cached. Otherwise the character
 * head is used. Copy, Refresh and UI_Detail work as in the other rank rows.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Jalbevo;

public class PlayerRankObj : GeneralWnd<PlayerRankObj> {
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

	public PlayerRankObj Copy ()
	{
		var wnd = gameObject.AddComponent<PlayerRankObj>();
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
	public	bool	ThisWeek { get; set; }

	public		void	SetData (DB_RANK_DATA data)
	{
		var rank = ThisWeek ? data.this_rank : data.last_rank;
		var score = ThisWeek ? data.this_score : data.last_score;
		m_Data = data;
		m_Rank.text = rank.ToString();
		switch (rank)
		{
		case 1:
			m_RankImage.sprite = m_1st;
			// The medal shows based on the weekly score picked above.
			m_RankImage.enabled = score > 0;
			break;
		case 2:
			m_RankImage.sprite = m_2nd;
			m_RankImage.enabled = score > 0;
			break;
		case 3:
			m_RankImage.sprite = m_3rd;
			m_RankImage.enabled = score > 0;
			break;
		default:
			m_RankImage.enabled = false;
			break;
		}
		BantimeTool.GetClass(m_Class, data.ClassData.index);
		BantimeTool.GetCountry(m_Flag, data.country);
		m_PlayerName.text = data.name;
		if (ThisWeek)
		{
			BantimeTool.GetString(m_Score, 130, data.this_score);
		}
		else
		{
			BantimeTool.GetString(m_Score, 131, data.last_score);
		}
		Sprite spr = null;
		// This reads RankWnd.g_Self, so a RankWnd must exist whenever SetData or Refresh runs.
		if (GeneralWnd<RankWnd>.g_Self.m_Page != RankWnd.Page.Friend)
		{
			BantimeTool.GetHead(m_Head, data.play_character);
		}
		else if (data.fb_uid == string.Empty)
		{
			BantimeTool.GetHead(m_Head, data.play_character);
		}
		else if ((spr = GData.g_PlayerData.GetFacebookSrpite(data.fb_uid)) != null)
		{
			m_Head.sprite = spr;
		}
		else if (FB.IsInitialized)
		{
			// The head is cleared while the request is pending. If no texture comes back, spr
			// stays null and the head remains empty.
			m_Head.sprite = null;
			FB.API(string.Format("/{0}/picture?type=large", data.fb_uid), HttpMethod.GET, (IGraphResult r) =>
			{
				if (r.Texture != null)
				{
					spr = Sprite.Create(r.Texture, new Rect(0f, 0f, r.Texture.width, r.Texture.height), Vector2.zero);
					GData.g_PlayerData.SetFacebookSrpite(data.fb_uid, spr);
				}
				// Unity's overloaded null check treats a destroyed component as null, so a row
				// destroyed or disabled before the reply arrives is left alone. The sprite is
				// still cached either way.
				if (this != null && enabled)
				{
					m_Head.sprite = spr;
				}
			});
		}
		else
		{
			m_Head.sprite = null;
		}
	}
	public override	void	Refresh ()
	{
		transform.localPosition = m_Position;
		SetData(m_Data);
	}

	public		void	UI_Detail ()
	{
		// A disabled copy forwards the click to the first enabled sibling, or drops it if there is
		// none.
		if (!enabled)
		{
			foreach (var wnd in gameObject.GetComponents<PlayerRankObj>())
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
