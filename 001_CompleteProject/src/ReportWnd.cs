/*
 * Shows the end-of-battle result screen. A caller stores the server's finish-battle message and
 * the local character's data through the static SetData, and the instance SetData then builds the
 * scene from them. It plays a win or lose particle and places each player's model, name, flag and
 * MVP badge into numbered slots. For two special battle types it swaps in another background and
 * opens a detail window. AddEffectCo counts the coin and score labels up, one run at a time
 * through AddEffectRun, and the return button reopens the window stored by SetLastWnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Jalbevo;

public class ReportWnd : GeneralWnd<ReportWnd> // 完成戰鬥結算
{
	public enum LastWnd : int
	{
		MainWnd = 0,
		CharInfo,
		BossInfo,
		StageInfo,
		ActivityWnd,
	}

	/// <summary>
	/// Read by UI_ReturnBtn to choose which window to reopen; any value its switch does not match,
	/// MainWnd included, opens the main window.
	/// </summary>
	public static LastWnd g_LastWnd = LastWnd.MainWnd;
	public static uint g_LastWndXid = 0; // 只有進CharWnd和BossWnd才有用
	/// <summary>
	/// Updated only when a CharWnd exists at SetLastWnd time; otherwise it keeps the order an
	/// earlier call stored, and UI_ReturnBtn applies that value anyway.
	/// </summary>
	public static CharWnd.CharWnd_Order g_LastCharWnd_order;

	/// <summary>
	/// Remembers the window a battle starts from, for UI_ReturnBtn.
	/// </summary>
	public static void SetLastWnd(LastWnd wnd, uint xid = 0)
	{
		g_LastWnd = wnd;
		g_LastWndXid = xid;
		if (GeneralWnd<CharWnd>.g_Self != null)
			g_LastCharWnd_order = GeneralWnd<CharWnd>.g_Self.NowOrder;
	}

	public enum EFFECT_TYPE
	{
		WIN, // 勝利加成數值
		AD // 結束後加成數值
	}

	/// <summary>
	/// Set by the static SetData; Ini and the instance SetData both read it without a null check,
	/// so it must be stored before the window runs either of them.
	/// </summary>
	public static B2C_FinishBattle Protocol { get; protected set; }

	public static _CHARACTER_ MyCharXml { get; protected set; }

	#region UnityObj

	public Transform m_Scene;
	public Camera m_SceneCamera;

	public Text m_AddScore;
	public Text m_AddCoin;

	public Text m_InfoText;

	public Image m_MVP;

	public Transform m_AddEffectTrnsform;
	public ParticleSystem m_PreAddEffctWin;
	public ParticleSystem m_PreAddEffctAd;

	public Transform[] m_PlayerTransform;
	public Button m_ADBtn;
	public Button m_InfoBtn;
	public Button[] m_PlayerClick;
	public Text[] m_PlayerName;
	public Image[] m_PlayerFlag;

	#endregion

	protected ParticleSystem m_ParWinOrLose;

	#region Propertys

	private int AddCoin { get; set; }

	private int AddScore { get; set; }

	/// <summary>
	/// True while an AddEffectCo run is counting; a later run waits on it, so only one run writes
	/// the labels at a time.
	/// </summary>
	private bool AddEffectRun { get; set; }

	#endregion

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_InfoText.GetString(111);
	}

	protected override void Update()
	{
		base.Update();
		// Copies the main camera's viewport every frame so the 3D result scene keeps the same
		// screen area if that rect changes.
		m_SceneCamera.rect = GeneralWnd<GameMainObj>.g_Self.m_MainCamera.rect;
	}

	protected override void Ini()
	{
		if (Protocol.win == true)
			AudioManager.g_Self.PlaySound("ResDATA/SOUND/win");
		else
			AudioManager.g_Self.PlaySound("ResDATA/SOUND/lose");

		m_SceneCamera.rect = GeneralWnd<GameMainObj>.g_Self.m_MainCamera.rect;
		AudioManager.g_Self.PlayBGM("ResDATA/BGM/loop");

		base.Ini();
	}

	public void RefreshReward()
	{
		// Doubles both tallies, e.g. 120 coins becomes 240; the callback passed to TipWnd then
		// animates the labels from their shown values to the new totals.
		AddCoin += AddCoin;
		AddScore += AddScore;
		TipWnd.Create(TalvoviaTool.GetString(114), () =>
		{
			StartCoroutine(AddEffectCo(EFFECT_TYPE.AD, AddCoin, AddScore));
		});
	}

	public static void SetData(B2C_FinishBattle protocol, _CHARACTER_ myChar)
	{
		ReportWnd.Protocol = protocol;
		MyCharXml = myChar;
	}

	/// <summary>
	/// Builds the whole result screen from Protocol and MyCharXml; it activates the object itself,
	/// so it can be called on a hidden window.
	/// </summary>
	public void SetData()
	{
		gameObject.SetActive(true);

		// These are the end values; the labels either show them directly or count up to them.
		AddCoin = Protocol.lastBattleCoin;
		AddScore = Protocol.lastBattleScore;

		// Drops the particle from an earlier call so repeated calls don't stack win and lose
		// effects.
		if (m_ParWinOrLose != null)
			GameObject.Destroy(m_ParWinOrLose.gameObject);
		if (Protocol.win == true)
			m_ParWinOrLose = GameObject.Instantiate(Resources.Load<ParticleSystem>("Partical/2027/2027"));
		else
			m_ParWinOrLose = GameObject.Instantiate(Resources.Load<ParticleSystem>("Partical/2028/2028"));

		m_ParWinOrLose.gameObject.SetLayerRecursively(this.gameObject.layer);
		m_ParWinOrLose.transform.parent = transform;
		// Puts the effect at local z = -100 under this window.
		m_ParWinOrLose.transform.localPosition = Vector3.back * 100f;

		// On a win outside the tutorial, the labels start at the pre-battle values and count up,
		// e.g. 500 to 620; if nothing changed, no animation runs. Losses and tutorial battles show
		// the end values straight away.
		if (Protocol.win == true && GeneralWnd<TutorialWnd>.g_Self == null)
		{
			m_AddCoin.text = Protocol.originCoin.ToString();
			m_AddScore.text = Protocol.originScore.ToString();

			if (AddCoin != Protocol.originCoin || AddScore != Protocol.originScore)
				StartCoroutine(AddEffectCo(EFFECT_TYPE.WIN, AddCoin, AddScore));
		}
		else
		{
			m_AddCoin.text = AddCoin.ToString();
			m_AddScore.text = AddScore.ToString();
		}

		// With the ad button shown, the gain effect sits at world x = 388, otherwise at x = 540; y
		// and z are kept.
		m_ADBtn.gameObject.SetActive(Protocol.advertisable);
		if (Protocol.advertisable == true)
			m_AddEffectTrnsform.position = new Vector3(388f, m_AddEffectTrnsform.position.y, m_AddEffectTrnsform.position.z);
		else
			m_AddEffectTrnsform.position = new Vector3(540f, m_AddEffectTrnsform.position.y, m_AddEffectTrnsform.position.z);

		// All names start hidden; only the slots filled below are shown again.
		foreach (Text text in m_PlayerName)
		{
			text.gameObject.SetActive(false);
		}

		// Slot layout: the local player goes in slot 1, or in slot 0 when playing a boss
		// character; otherwise slot 0 is kept for a boss opponent.
		bool isBoss = false;
		int mySide = 1;
		if (MyCharXml != null)
		{
			if (MyCharXml.isBoss == true)
			{
				mySide = 0;
				isBoss = true;
			}

			m_PlayerName[mySide].gameObject.SetActive(true);
			m_PlayerName[mySide].text = GData.g_PlayerData.Name;
			m_PlayerFlag[mySide].GetCountry(GData.g_PlayerData.GetAccountData.country);

			GameObject battleCharObj = GameObject.Instantiate(GameMainObj.Load<GameObject>(MyCharXml.model), m_PlayerTransform[mySide]);
			battleCharObj.transform.localPosition = Vector3.zero;
			battleCharObj.transform.localScale = Vector3.one * MyCharXml.scene_scale;
			battleCharObj.transform.localRotation = Quaternion.identity;
			battleCharObj.SetLayerRecursively(m_PlayerTransform[mySide].gameObject.layer);

			WaitAnimation charAnimation = battleCharObj.GetComponent<WaitAnimation>();
			if (charAnimation != null)
			{
				if (Protocol.win == true)
					charAnimation.SetWin();
				else
					charAnimation.SetDead();
			}

			m_PlayerClick[mySide].onClick.AddListener(() =>
			{
				GeneralWnd<ReportPlayerWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/ReportWnd/ReportPlayerWnd");
				GeneralWnd<ReportPlayerWnd>.g_Self.SetData(
					GData.g_PlayerData.Name,
					GData.g_PlayerData.GetAccountData.country,
					MyCharXml.id,
					GData.g_PlayerData.Score,
					GData.g_PlayerData.GetAccountData.last_rank,
					GData.g_PlayerData.GetAccountData.this_rank,
					GData.g_PlayerData.GetAccountData.max_rank);
				GeneralWnd<ReportPlayerWnd>.g_Self.ObjShow(true);
			});

			// There is a single MVP badge, so it is reparented under the flagged player's name, 40
			// units up; if several players are flagged, it ends on the last one processed.
			if (Protocol.mvp == true)
			{
				m_MVP.transform.parent = m_PlayerName[mySide].transform;
				m_MVP.transform.localPosition = Vector3.up * 40f;
				m_MVP.gameObject.SetActive(true);
			}
		}

		// Enemy slots are handed out in order, skipping mySide. With mySide = 1, the first
		// non-boss entry gets slot 2 (slot 1 is skipped) and the next gets slot 3; with mySide =
		// 0, they get 1, 2, 3. A boss entry goes to slot 0 only when the local character is not a
		// boss.
		int enemySide = 0;
		foreach (DB_REPORT_DATA tempData in Protocol.reportDatas)
		{
			// Entries whose character id has no data are skipped and take no slot.
			_CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(tempData.charXid);
			if (charXml != null)
			{
				int i;
				if (charXml.isBoss == true && isBoss == false)
				{
					i = 0;
				}
				else
				{
					if (++enemySide == mySide)
						++enemySide;
					i = enemySide;
				}

				// Once a slot index reaches the slot count, the loop stops and drops every later
				// entry, boss ones included.
				if (i >= m_PlayerTransform.Length)
					break;

				m_PlayerName[i].gameObject.SetActive(true);
				m_PlayerName[i].text = tempData.name;
				m_PlayerFlag[i].GetCountry(tempData.country);

				GameObject battleCharObj = GameObject.Instantiate(GameMainObj.Load<GameObject>(charXml.model), m_PlayerTransform[i]);
				battleCharObj.transform.localPosition = Vector3.zero;
				battleCharObj.transform.localScale = Vector3.one * charXml.scene_scale;
				battleCharObj.transform.localRotation = Quaternion.identity;
				battleCharObj.SetLayerRecursively(m_PlayerTransform[i].gameObject.layer);

				WaitAnimation charAnimation = battleCharObj.GetComponent<WaitAnimation>();
				if (charAnimation != null)
				{
					// The boss, or everyone when the local player is the boss, is on the opposing
					// side and gets the opposite pose, so on a win they play dead. Other slots are
					// teammates and mirror the local result.
					if (mySide == 0 || i == 0)
					{
						if (Protocol.win == true)
							charAnimation.SetDead();
						else
							charAnimation.SetWin();
					}
					else
					{
						if (Protocol.win == true)
							charAnimation.SetWin();
						else
							charAnimation.SetDead();
					}
				}
					

				// foreach gives each iteration its own tempData and charXml, so each button opens
				// the profile of its own entry.
				m_PlayerClick[i].onClick.AddListener(() =>
				{
					GeneralWnd<ReportPlayerWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/ReportWnd/ReportPlayerWnd");
					GeneralWnd<ReportPlayerWnd>.g_Self.SetData(tempData.name, tempData.country, charXml.id, tempData.score, tempData.last_rank, tempData.this_rank, tempData.max_rank);
					GeneralWnd<ReportPlayerWnd>.g_Self.ObjShow(true);
				});

				if (tempData.mvp)
				{
					m_MVP.transform.parent = m_PlayerName[i].transform;
					m_MVP.transform.localPosition = Vector3.up * 40f;
					m_MVP.gameObject.SetActive(true);
				}
			}
		}

		// Two battle types get their own background, hide the info button and open a detail
		// window; every other type uses background001.
		if (Protocol is B2C_FinishIrairabouBattle)
		{
			B2C_FinishIrairabouBattle finishIrairbou = Protocol as B2C_FinishIrairabouBattle;

			m_InfoBtn.gameObject.SetActive(false);

			GameObject.Instantiate(Resources.Load<GameObject>("ResGUI/ReportWnd/background002")).transform.parent = m_Scene;
			// Slot 1 is moved only if a model with WaitAnimation was placed there; these positions
			// are world coordinates in the result scene.
			WaitAnimation myAni = m_PlayerTransform[1].GetComponentInChildren<WaitAnimation>();
			if (myAni != null)
			{
				m_PlayerTransform[1].position = new Vector3(600, 0, 1300);
				m_PlayerTransform[1].rotation = Quaternion.Euler(0f, 30f, 0f);
				m_PlayerTransform[1].localScale = Vector3.one;
				m_PlayerName[1].transform.position = new Vector3(-58f, -85f, 0f);
			}
			WaitAnimation bossAni = m_PlayerTransform[2].GetComponentInChildren<WaitAnimation>();
			if (bossAni != null)
			{
				m_PlayerTransform[2].position = new Vector3(2500, 0, 3600);
				m_PlayerTransform[2].rotation = Quaternion.Euler(0f, -165f, 0f);
				m_PlayerTransform[2].localScale = Vector3.one;
				m_PlayerName[2].transform.position = new Vector3(-355f, -280f, 0f);

				// Slot 2 plays dead on a win or on time-up, and plays the win pose only on a loss
				// before time ran out.
				if (Protocol.win == true)
					bossAni.SetDead();
				else if (Protocol.timeUp == true)
					bossAni.SetDead();
				else
					bossAni.SetWin();
			}

			GeneralWnd<ReportIrairabouWnd>.Create(transform, "ResGUI/ReportWnd/ReportIrairabouWnd");
			GeneralWnd<ReportIrairabouWnd>.g_Self.SetData(finishIrairbou);
			GeneralWnd<ReportIrairabouWnd>.g_Self.ObjShow(true);
		}
		else if (Protocol is B2C_FinishCollectCoinBattle)
		{
			B2C_FinishCollectCoinBattle finishCollectCoin = Protocol as B2C_FinishCollectCoinBattle;

			m_InfoBtn.gameObject.SetActive(false);

			Instantiate(Resources.Load<GameObject>("ResGUI/ReportWnd/background003")).transform.parent = m_Scene;
			WaitAnimation myAni = m_PlayerTransform[1].GetComponentInChildren<WaitAnimation>();
			if (myAni != null)
			{
				m_PlayerTransform[1].position = new Vector3(600, 0, 2200);
				m_PlayerTransform[1].rotation = Quaternion.Euler(0, 30, 0);
				m_PlayerTransform[1].localScale = Vector3.one;
				m_PlayerName[1].transform.position = new Vector3(-58f, -190f, 0);
			}

			GeneralWnd<ReportCollectCoinWnd>.Create(transform, "ResGUI/ReportWnd/ReportCollectCoinWnd");
			GeneralWnd<ReportCollectCoinWnd>.g_Self.SetData(finishCollectCoin);
			GeneralWnd<ReportCollectCoinWnd>.g_Self.ObjShow(true);
		}
		else
		{
			GameObject.Instantiate(Resources.Load<GameObject>("ResGUI/ReportWnd/background001")).transform.parent = m_Scene;
		}
	}

	/// <summary>
	/// Animates the coin and score labels from their current text to the given totals: a 0.3 s
	/// wait, the particle effect, a 1.2 s wait, then a 0.7 s linear count.
	/// </summary>
	public IEnumerator AddEffectCo(EFFECT_TYPE type, int finalCoin, int finalScore)
	{
		while (AddEffectRun == true)
			yield return null;
		AddEffectRun = true;

		int originCoin = 0, originScore = 0;
		// Text that fails to parse counts as a start value of 0.
		int.TryParse(m_AddCoin.text, out originCoin);
		int.TryParse(m_AddScore.text, out originScore);

		yield return new WaitForSeconds(0.3f);

		ParticleSystem effect;
		if (type == EFFECT_TYPE.WIN)
			effect = Instantiate(m_PreAddEffctWin, m_AddEffectTrnsform.position, m_AddEffectTrnsform.rotation) as ParticleSystem;
		else if (type == EFFECT_TYPE.AD)
			effect = Instantiate(m_PreAddEffctAd, m_AddEffectTrnsform.position, m_AddEffectTrnsform.rotation) as ParticleSystem;
		else
			effect = Instantiate(new ParticleSystem(), m_AddEffectTrnsform.position, m_AddEffectTrnsform.rotation) as ParticleSystem;
		effect.gameObject.SetLayerRecursively(m_AddEffectTrnsform.gameObject.layer);
		effect.transform.SetParent(m_AddEffectTrnsform);
		effect.Play();

		yield return new WaitForSeconds(1.2f);

		float total = 0.7f, t1 = Time.time, t2 = Time.time + total;
		while (Time.time < t2)
		{
			// Example: counting from 100 to 200, at 0.35 s in per = 0.5 and the label reads 150.
			float per = (Time.time - t1) / total;
			m_AddCoin.text = Mathf.RoundToInt(originCoin + (finalCoin - originCoin) * per).ToString();
			m_AddScore.text = Mathf.RoundToInt(originScore + (finalScore - originScore) * per).ToString();

			yield return null;
		}
		// The loop can end with per just under 1, so the exact totals are written here.
		m_AddCoin.text = finalCoin.ToString();
		m_AddScore.text = finalScore.ToString();

		// Cleared before waiting on the particle so a queued run can start while this effect
		// finishes.
		AddEffectRun = false;

		while (effect.isPlaying == true)
			yield return null;

		Destroy(effect.gameObject);
	}

	/// <summary>
	/// Reopens the window the battle started from, inside ChangeFocusWnd's callback; for the
	/// CharWnd pages, the saved order is set before the window is shown and the page is opened with
	/// g_LastWndXid.
	/// </summary>
	public void UI_ReturnBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");

		MainScreen.ChangeFocusWnd(() =>
		{
			AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");

			switch (g_LastWnd)
			{
				case LastWnd.CharInfo:
					GeneralWnd<CharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharWnd");
					GeneralWnd<CharWnd>.g_Self.NowOrder = g_LastCharWnd_order;
					GeneralWnd<CharWnd>.g_Self.ObjShow(true);
					GeneralWnd<CharWnd>.g_Self.SetPage(CharWnd.CharWnd_Page.CharInfo, g_LastWndXid);
					break;
				case LastWnd.BossInfo:
					GeneralWnd<CharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharWnd");
					GeneralWnd<CharWnd>.g_Self.NowOrder = g_LastCharWnd_order;
					GeneralWnd<CharWnd>.g_Self.ObjShow(true);
					GeneralWnd<CharWnd>.g_Self.SetPage(CharWnd.CharWnd_Page.BossInfo, g_LastWndXid);
					break;
				case LastWnd.StageInfo:
					GeneralWnd<CharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharWnd");
					GeneralWnd<CharWnd>.g_Self.NowOrder = g_LastCharWnd_order;
					GeneralWnd<CharWnd>.g_Self.ObjShow(true);
					GeneralWnd<CharWnd>.g_Self.SetPage(CharWnd.CharWnd_Page.StageInfo, g_LastWndXid);
					break;
				case LastWnd.ActivityWnd:
					GeneralWnd<ActivityWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/PartyWnd/ActivityWnd");
					GeneralWnd<ActivityWnd>.g_Self.ObjShow(true);
					break;
				default:
					GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
					GeneralWnd<MainWnd>.g_Self.ObjShow(true);
					break;
			}
		}, true);
	}

	/// <summary>
	/// After confirmation, CheckActionTask must return RESULT.NONE before an ad is tried; any other
	/// result goes to SendNote. Only a finished rewarded video sends the reward request, while a
	/// skipped, failed or not-ready video shows a tip.
	/// </summary>
	public void UI_AdBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");

		YesNoWnd.Create(TalvoviaTool.GetString(115), () =>
		{
			C2B_AddBattleReward send = new C2B_AddBattleReward();
			RESULT checkResult = CheckActionTask.Check(GData.g_PlayerData, send);
			if (checkResult == RESULT.NONE)
			{
				if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
				{
					UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions
					{
						resultCallback = result =>
						{
							switch (result)
							{
								case UnityEngine.Advertisements.ShowResult.Finished:
									IEnumerator sendReward = AddBattleReward(send);
									StartCoroutine(sendReward);
									break;
								case UnityEngine.Advertisements.ShowResult.Skipped:
									TipWnd.Create(TalvoviaTool.GetString(92), null);
									break;
								case UnityEngine.Advertisements.ShowResult.Failed:
									TipWnd.Create(TalvoviaTool.GetString(93), null);
									break;
							}
						}
					};
					UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
				}
				else
				{
					TipWnd.Create(TalvoviaTool.GetString(91), null);
				}
			}
			else
			{
				checkResult.SendNote();
			}
		}, null);
	}

	/// <summary>
	/// Sends the reward request behind a loading window, creating that window only if none exists,
	/// and closes it once the request leaves Processing; a Failed state shows a tip.
	/// </summary>
	public IEnumerator AddBattleReward(C2B_AddBattleReward send)
	{
		if (GeneralWnd<LoadingWnd>.g_Self == null)
			GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
		NetworkResult result = NetworkTask.ConnBypass.Send(send);
		// Polls once per frame until the request leaves the Processing state. The loading window covers
		// that time.
		while (result.state == NetworkResult.State.Processing)
			yield return null;

		GeneralWnd<LoadingWnd>.DestroyWnd();
		if (result.state == NetworkResult.State.Failed)
			TipWnd.Create(TalvoviaTool.GetString(7), null);
	}

	public void UI_InfoBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");

		GeneralWnd<ReportInfoWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/ReportWnd/ReportInfoWnd");
		// Passes the current tallies, which include any doubling done by RefreshReward.
		GeneralWnd<ReportInfoWnd>.g_Self.SetData(Protocol, MyCharXml, AddCoin, AddScore);
		GeneralWnd<ReportInfoWnd>.g_Self.ObjShow(true);
	}
}
