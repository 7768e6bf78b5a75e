/*
 * Shows a pre-battle countdown to the ready time taken from the create-battle message, then plays
 * a start banner and destroys its own window. SetData needs to run before Start's first frame;
 * otherwise m_Ready stays at its default DateTime.MinValue and the countdown is skipped. Start
 * compares m_Ready with the player data clock each frame. When that time is reached, it sets
 * Ready, starts the fight music and, unless UI_Close already ran, splits the background apart.
 * RefreshTextSelf picks localized texts and the language-specific start sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BattleQuestWnd : GeneralWnd<BattleQuestWnd>
{
	public Text m_Title;
	public Text m_Quest;
	public Text m_Reset;
	public Text m_ResetTime;
	public Text m_Tip;
	
	public Image m_Bg;
	
	public Image m_TopBg;
	public Image m_BotBg;
	
	public Button m_CloseBtn;
	
	public TweenPosition m_TopTweenPos;
	public TweenPosition m_BotTweenPos;
	
	public Image m_CDNumImg;
	public RectTransform m_CDNumRect;
	public Image m_CDStartImg;
	public TweenScale m_CDStartTweentScale;
	public TweenPosition m_CDStartTweenPos;
	public Sprite[] m_CDNums;
	public Sprite m_CDStartEng;
	public Sprite m_CDStartChs;
	
	protected System.DateTime m_Ready;
	
	protected override void Ini ()
	{
		base.Ini ();
		
		m_Bg.enabled = true;
		m_TopBg.enabled = false;
		m_BotBg.enabled = false;
		
		m_CDStartImg.enabled = false;
	}
	
	public bool Ready
	{
		get;
		protected set;
	}
	
	public void SetData (Jalbevo.B2C_CreateBattle protocol)
	{
		m_Ready = protocol.ready;
	}
	
	protected IEnumerator Start ()
	{
		Ready = false;
		m_CDNumImg.enabled = true;
		
		// Polled every frame against the player data clock, so the countdown follows that clock
		// rather than local Time.
		while (GData.g_PlayerData.GetTime () < m_Ready)
		{
			float cd = (float)(m_Ready - GData.g_PlayerData.GetTime ()).TotalSeconds;
			// Whole seconds left choose the digit, capped at the last sprite. Example: 2.7 s left
			// gives idx 2 and fraction 0.7, so 1.8 - 1.4 = 0.4.
			int idx = Mathf.Min (m_CDNums.Length - 1, (int)cd);
			cd = Mathf.Clamp01 (1.8f - (cd - idx) * 2.0f);
			
			m_CDNumImg.sprite = m_CDNums[idx];
			m_CDNumImg.SetNativeSize ();
			
			// The 0.4 from that example lerps scale to about 1.12. A fraction of 0.9 or more keeps
			// scale 1.5 and 0.4 or less gives 1, so each digit appears large and shrinks within
			// half a second.
			m_CDNumImg.transform.localScale = Vector3.Lerp (new Vector3 (1.5f, 1.5f, 1.0f), Vector3.one, Mathf.Pow (cd, 0.3f));
			
			yield return null;
		}
		
		// Recentres the pivot so the later squash to zero height collapses toward the image's
		// middle.
		m_CDNumRect.pivot = new Vector2 (0.5f, 0.5f);
		m_CDNumRect.position += new Vector3 (0.0f, m_CDNumRect.sizeDelta.y * 0.5f, 0.0f);
		
		// UI_Close
		if (m_CloseBtn.enabled)
		{
			// Still enabled means the player did not close early, so the split runs here instead.
			StartCoroutine (UI_CloseCo ());
		}
		
		Ready = true;
		
		GeneralWnd<AudioManager>.g_Self.PlayBGM ("ResDATA/BGM/fight");
		
		// num anim
		float gameStart = Time.time;
		while (Time.time - gameStart < 0.4f)
		{
			float t = (Time.time - gameStart) / 0.4f;
			m_CDNumImg.transform.localScale = Vector3.Lerp (Vector3.one, new Vector3 (1.0f, 0.0f, 1.0f), t);
			yield return null;
		}
		
		m_CDNumImg.enabled = false;
		m_CDStartImg.enabled = true;
		m_CDStartImg.transform.position = new Vector3 (0.0f, -19.0f, m_CDStartImg.transform.position.z);
		
		gameStart = Time.time;
		while (Time.time - gameStart < 0.3f)
		{
			float t = (Time.time - gameStart) / 0.3f;
			m_CDStartImg.transform.localScale = Vector3.Lerp (new Vector3 (4.0f, 1.5f, 1.0f), Vector3.one, Mathf.Pow (t, 0.3f));
			yield return null;
		}
		
		gameStart = Time.time;
		while (Time.time - gameStart < 0.2f)
		{
			yield return null;
		}
		
		gameStart = Time.time;
		while (Time.time - gameStart < 0.3f)
		{
			float t = (Time.time - gameStart) / 0.3f;
			// Cubing t makes the banner start slowly and accelerate off to x = 1280.
			m_CDStartImg.transform.position = new Vector3 (1280.0f * Mathf.Pow (t, 3.0f), -19.0f, m_CDStartImg.transform.position.z);
			yield return null;
		}
		
		GeneralWnd<BattleQuestWnd>.DestroyWnd ();
	}
	
	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		
		TalvoviaTool.GetString (m_Title, 9u);
		TalvoviaTool.GetString (m_Quest, 10u);
		TalvoviaTool.GetString (m_Reset, 11u);
		TalvoviaTool.GetString (m_Tip, 12u);
		
		if (GameMainObj.GetLanguage == SystemLanguage.ChineseSimplified)
		{
			m_CDStartImg.sprite = m_CDStartChs;
		}
		else
		{
			m_CDStartImg.sprite = m_CDStartEng;
		}
		
		m_CDStartImg.SetNativeSize ();
	}
	
	protected IEnumerator UI_CloseCo ()
	{
		// Disabling the button stops a second split, and Start checks it to skip its own.
		m_CloseBtn.enabled = false;
		
		m_Bg.enabled = false;
		
		m_TopBg.enabled = true;
		m_BotBg.enabled = true;
		
		float start = Time.time;
		while (Time.time - start < 0.6f)
		{
			// len grows from 0 to 1281 over 0.6 s, so the two halves slide apart in opposite
			// directions.
			float len = (Time.time - start) / 0.6f * 1281.0f;
			m_TopBg.transform.position = new Vector3 (-len, 0.0f, m_TopBg.transform.position.z);
			m_BotBg.transform.position = new Vector3 (len, 0.0f, m_BotBg.transform.position.z);
			yield return null;
		}
		
		m_TopBg.enabled = false;
		m_BotBg.enabled = false;
	}
	
	public void UI_Close ()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound ("ResDATA/SOUND/cancel");
		
		StartCoroutine (UI_CloseCo ());
	}
}
