/*
 * Runs the main hub screen: its buttons, the player's name, coins, class and progress, the
 * lead-country flags, the mode launchers, red-dot badges, an ad reward, account binding and
 * scrolling clouds. Ini runs once to set which buttons show, create the purchaser, place the
 * character model, open at most one popup and then call Refresh. Refresh rebuilds every stat and
 * badge from GData.g_PlayerData, using the static red-dot checks that other windows can also call.
 * Button handlers open windows or start coroutines on GameMainObj.g_Self. Those coroutines use
 * GameMainObj.CanvasRaycast as a busy flag and show a LoadingWnd while they wait for network
 * replies.
 */
using Jalbevo;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 主軸場景
public partial class MainWnd : GeneralWnd<MainWnd>
{
    // 玩家名稱
    public Text m_PlayerName;
    // 玩家錢幣
    public Text m_Coin;
    // 單人模式
    public Text m_Mode1;
    // 動物派對
    public Text m_Mode2;
    // 動物聯賽
    public Text m_Mode3;
    // 盜錢
    public Text m_Mode4;
    // 第五模式
    public Text m_Mode5;
    // 第六模式
    public Text m_Mode6;
    // 第七模式
    public Text m_Mode7;
    // 第八模式
    public Text m_Mode8;
    // 第九模式
    public Text m_Mode9;
    // 玩家階級
    public Image m_Class;
    // 升級條
    public Image m_ScoreBar;
    // 鏡頭
    public Camera m_SceneCamera;
    // 雲 1
    public Transform m_Cloud1;
    // 雲 2
    public Transform m_Cloud2;
    // 按鈕 1
    public Transform m_Btn1;
    // 按鈕 2
    public Transform m_Btn2;
    // 按鈕 3
    public Transform m_Btn3;
    // 大砲動畫
    public Animation m_Cannon;
    // 玩家動畫位置
    public Transform m_Dummy;
    // 首位國家國旗圖片
    public SpriteRenderer m_Country1st;
    // 第2名國家國旗圖片
    public SpriteRenderer m_Country2nd;
    // 第3名國家國旗圖片
    public SpriteRenderer m_Country3rd;
    // 玩家動作
    public Animation m_Character;
    // 競技場採光罩
    public MeshRenderer m_ArenaMesh;
    // 禮物盒
    public MeshRenderer m_GiftMesh;
    // 回報
    public Button m_FeedbackBtn;
    // facebook 綁定按鈕
    public Button m_FBBindBtn;
    // twitter 綁定按鈕
    public Button m_TwitterBindBtn;
    // 購買錢幣
    public Button m_BuyCoinBtn;
    // 禮物紅點
    public GameObject m_RedDot_Gift;
    // 活動紅點
    public GameObject m_RedDot_Activity;
    // 朋友紅點
    public GameObject m_RedDot_Friend;
    // 成就紅點
    public GameObject m_RedDot_Achieve;
    // 上次玩家階級
    public static int LastClass { get; set; }
    // 目前最後已公告ID
    static string Prefs_AnnounceLastID { get { return "AnnounceLastID"; } }
    // 簽到紅點
    public static string Prefs_FBInviteRedDot { get { return "FBInviteRedDot"; } }

    // 初始化
    protected override void Ini()
    {
        base.Ini();

        // 回報按鈕
        m_FeedbackBtn.gameObject.SetActive(GameMainObj.g_Self.m_Trial);
        // facebook 綁定按鈕
        m_FBBindBtn.gameObject.SetActive(GData.g_PlayerData.GetAccountData.fb_uid == string.Empty);
        // twitter 綁定按鈕
        m_TwitterBindBtn.gameObject.SetActive(!GameMainObj.g_Self.m_Trial && GData.g_PlayerData.GetAccountData.twitter_uid == string.Empty);
        // 購買按鈕
        m_BuyCoinBtn.gameObject.SetActive(!GameMainObj.g_Self.m_Trial);
        // 對齊仍留按鈕位置
        if (!m_FeedbackBtn.gameObject.activeSelf)
        {
            // The feedback button is hidden outside trial builds, so the two bind buttons shift
            // one slot along. The Facebook button must take the Twitter button's old spot before
            // the Twitter button moves onto the feedback spot, or both would end up in the same
            // place.
            m_FBBindBtn.transform.position = m_TwitterBindBtn.transform.position;

            m_TwitterBindBtn.transform.position = m_FeedbackBtn.transform.position;
        }
        // 對齊仍留按鈕位置
        if (!m_TwitterBindBtn.gameObject.activeSelf)
        {
            // If the Twitter button is hidden too, the Facebook button takes whatever position the
            // Twitter button now holds. When both shifts run, that is the feedback button's spot,
            // so the single visible bind button ends up in the first slot.
            m_FBBindBtn.transform.position = m_TwitterBindBtn.transform.position;
        }
        // 內購初始化
        if (!GameMainObj.g_Self.m_Trial && GameMainObj.g_Purchaser == null)
        {
            // The purchaser is added only once, guarded by the null check, and attached to the
            // GameMainObj object rather than to this window.
            GameMainObj.g_Purchaser = GameMainObj.g_Self.gameObject.AddComponent<CompleteProject.Purchaser>();
            // Successful purchases start BuyCoinWnd.BuyStoreCo on GameMainObj.g_Self, passing on
            // the product id, transaction id and receipt.
            GameMainObj.g_Purchaser.m_BuySuccessEvent = (string id, string transactionID, string receipt) => GameMainObj.g_Self.StartCoroutine(BuyCoinWnd.BuyStoreCo(id, transactionID, receipt));
        }

        // 玩家
        var character = XmlData<uint, _CHARACTER_>.GetData(GData.g_PlayerData.GetAccountData.play_character);

        // If the account's character id has no table entry, no model is made and m_Character stays
        // as it was.
        if (character != null)
        {
            // 角色場景大小
            m_Character = Instantiate(GameMainObj.Load<GameObject>(character.model)).GetComponent<Animation>();
            // The model takes the dummy's layer so that the scene camera renders it. It is then
            // parented at the dummy's origin, turned 90 degrees about X and scaled by the table's
            // scene_scale.
            TalvoviaTool.SetLayerRecursively(m_Character.gameObject, m_Dummy.gameObject.layer);
            m_Character.transform.parent = m_Dummy;
            m_Character.transform.localPosition = Vector3.zero;
            m_Character.transform.localRotation = Quaternion.Euler(90, 0, 0);
            m_Character.transform.localScale = Vector3.one * character.scene_scale;
        }

        // 公告
        int lastID = PlayerPrefs.GetInt(Prefs_AnnounceLastID);
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install any announcement
        // with an id above 0 counts as new.
        int anLastID = 0;

        // Finds the highest announcement id in the table. For ids 3, 7 and 5, anLastID ends as 7.
        foreach (var an in XmlData<uint, _ANNOUNCEMENT_>.All)
        {
            if (an.id > anLastID)
            {
                anLastID = (int)an.id;
            }
        }

        // No popup opens while a tutorial window exists. The stored id is written only when the
        // window is shown, so the announcement appears again on a later Ini if the tutorial
        // blocked it.
        if (anLastID > lastID && GeneralWnd<TutorialWnd>.g_Self == null)
        {
            GeneralWnd<AnnounceWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/AnnounceWnd/AnnounceWnd");
            GeneralWnd<AnnounceWnd>.g_Self.ObjShow(true);

            PlayerPrefs.SetInt(Prefs_AnnounceLastID, anLastID);
        }
        else
        {
            // The rank popup is the fallback, so at most one popup opens per Ini. LastClass is a
            // static that starts at 0 and is raised here, which makes each new class show its
            // popup only once per run.
            if (GData.g_PlayerData.ClassData.index > LastClass && GeneralWnd<TutorialWnd>.g_Self == null)
            {
                LastClass = GData.g_PlayerData.ClassData.index;

                GeneralWnd<RankDescriptionWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/RankDescriptionWnd/RankDescriptionWnd");
                GeneralWnd<RankDescriptionWnd>.g_Self.ObjShow(true);
            }
        }

        GeneralWnd<AudioManager>.g_Self.StopAllSound();

        // Refresh runs last because Ini is where the character model, the flags and the popups are
        // set up first.
        SetCountry(GData.g_PlayerData.m_LeadCountry);

        Refresh();
    }

    /// <summary>
    /// Fills the three flag slots from the lead-country ranking by the same steps: look up the
    /// country, load a SpriteRenderer prefab named after its flag, and copy its sprite.
    /// </summary>
    public void SetCountry(B2C_LeadCountry lead_country)
    {
        // 首位國家國旗
        var country_data = XmlData<uint, _COUNTRY_>.GetData(lead_country._1st);

        // If the country id is unknown or the prefab fails to load, the slot's sprite is set to
        // null and the flag is blank.
        var country_render = country_data != null ? GameMainObj.Load<SpriteRenderer>("ResDATA/FLAG/" + country_data.flag) : null;

        m_Country1st.sprite = country_render != null ? country_render.sprite : null;

        // 第2名國家國旗
        country_data = XmlData<uint, _COUNTRY_>.GetData(lead_country._2nd);

        country_render = country_data != null ? GameMainObj.Load<SpriteRenderer>("ResDATA/FLAG/" + country_data.flag) : null;

        m_Country2nd.sprite = country_render != null ? country_render.sprite : null;

        // 第3名國家國旗
        country_data = XmlData<uint, _COUNTRY_>.GetData(lead_country._3rd);

        country_render = country_data != null ? GameMainObj.Load<SpriteRenderer>("ResDATA/FLAG/" + country_data.flag) : null;

        m_Country3rd.sprite = country_render != null ? country_render.sprite : null;
    }

    /// <summary>
    /// Rebuilds every visible stat from GData.g_PlayerData. Call it whenever coins, score, class or
    /// badge sources change.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        // 玩家名稱
        m_PlayerName.text = GData.g_PlayerData.GetAccountData.name;

        // 玩家錢幣
        m_Coin.text = GData.g_PlayerData.GetPoint().ToString();

        // 玩家階級
        TalvoviaTool.GetClass(m_Class, GData.g_PlayerData.ClassData.index);
        // SetNativeSize is called after the class sprite is swapped, so the icon takes each class
        // image's own pixel size.
        m_Class.SetNativeSize();

        // 玩家經驗
        if (GData.g_PlayerData.NextClass == null)
        {
            // With no next class the player is at the top, so the bar is shown full.
            m_ScoreBar.fillAmount = 1;
        }
        else
        {
            // 已經到頂了
            if (GData.g_PlayerData.ClassData.need >= GData.g_PlayerData.NextClass.need)
            {
                // If the next class needs no more than the current one, the span is zero or
                // negative. The bar is set full so the division below never runs on it.
                m_ScoreBar.fillAmount = 1;
            }
            else
            {
                // The bar shows progress between the current class threshold and the next one. For
                // example, Score 200 between needs of 100 and 300 gives (200 - 100) / 200 = 0.5.
                m_ScoreBar.fillAmount = (GData.g_PlayerData.Score - GData.g_PlayerData.ClassData.need) /
                            (float)(GData.g_PlayerData.NextClass.need - GData.g_PlayerData.ClassData.need);
            }
        }

        // 競技場採光罩
        m_ArenaMesh.gameObject.SetActive(!GameMainObj.g_Self.m_Trial &&
            !(GData.g_PlayerData.ClassData.index < 3));

        // 競技場開啟狀態
        m_Mode8.transform.parent.gameObject.SetActive(!GameMainObj.g_Self.m_Trial &&
            !(GData.g_PlayerData.ClassData.index < 3));

        // 禮物盒紅點
        m_RedDot_Gift.SetActive(RedDot_Gift());
        // 每日活動紅點
        m_RedDot_Activity.SetActive(RedDot_Activity());
        // 朋友紅點
        m_RedDot_Friend.SetActive(RedDot_FBInvite() || RedDot_Invite());
        // 成就小箱子紅點
        m_RedDot_Achieve.SetActive(RedDot_Achieve() || RedDot_Quest());
    }

    // 禮物盒
    public static bool RedDot_Gift()
    {
        // Lights the badge if any gift's time is later than the current player time. A gift with
        // time 500 at time 400 counts; one with time 300 does not.
        foreach (var gift in GData.g_PlayerData.GetGiftDatas())
        {
                       if (gift.time > GData.g_PlayerData.GetTime())
            {
                return true;
            }
        }

        return false;
    }
    // 每日活動
    public static bool RedDot_Activity()
    {
        // The daily activity badge shows while the account has at least one ticket.
        return GData.g_PlayerData.GetAccountData.ticket > 0;
    }
    // FB 邀請
    public static bool RedDot_FBInvite()
    {
        // The badge shows until the pref is set to a nonzero value, and only while the invite
        // count is below the last threshold in FB_INVITE_DEFINE.Nums.
        return PlayerPrefs.GetInt(Prefs_FBInviteRedDot) == 0 && GData.g_PlayerData.GetAccountData.fb_invite_num < FB_INVITE_DEFINE.Nums[FB_INVITE_DEFINE.TotalNum - 1];
    }
    // 推薦
    public static bool RedDot_Invite()
    {
        // True when any friend-invite record names this player's aid as its get_aid.
        return GData.g_PlayerData.GetFriendInviteDatas().Where(data => data.get_aid == GData.g_PlayerData.GetAccountData.aid).Count() > 0;
    }
    // 成就
    public static bool RedDot_Achieve()
    {
        // Walks every achievement table row, each keyed by type and index, so one type may be
        // checked several times. The first goal that is met returns true.
        foreach (var achie_xml in XmlData<Jalbevo.Tuple<_ACHIEVE_.Type, int>, _ACHIEVE_>.All)
        {
            // 目前完成數量
            int value = GData.g_PlayerData.GetAchieveValue(achie_xml.type);
            // 目前板本
            int xml_index = -1;

            // A done record stores the table index reached for that type. Without one the index
            // stays -1.
            var achie_data = GData.g_PlayerData.GetAchieveDone(achie_xml.type);

            if (achie_data != null)
            {
                xml_index = achie_data.xml_index;
            }

            // Score with no done record is looked up from index 0 instead of -1.
            if (achie_xml.type == _ACHIEVE_.Type.Score && xml_index == -1)
            {
                xml_index = 0;
            }

            _ACHIEVE_ last_achie_xml;
            _ACHIEVE_ current_achie_xml;

            // FindByIndex gives the next goal after xml_index through current_achie_xml. A null
            // goal means the type has no goal left to reach.
            _ACHIEVE_.FindByIndex(achie_xml.type, xml_index, out last_achie_xml, out current_achie_xml);

            // For example, a progress value of 50 against a goal need of 40 lights the badge.
            if (current_achie_xml != null && value >= current_achie_xml.need)
            {
                return true;
            }
        }

        return false;
    }
    // 任務
    public static bool RedDot_Quest()
    {
        // Mirrors RedDot_Achieve for the quest table, using GetQuestValue and GetQuestDone.
        foreach (var quest_xml in XmlData<Jalbevo.Tuple<_QUEST_.Type, int>, _QUEST_>.All)
        {
            // 目前完成數量
            int value = GData.g_PlayerData.GetQuestValue(quest_xml.type);
            // 目前板本
            int xml_index = -1;

            // The quest's done record supplies the table index reached for this type. Without one
            // the index stays -1.
            var quest_data = GData.g_PlayerData.GetQuestDone(quest_xml.type);

            if (quest_data != null)
            {
                xml_index = quest_data.xml_index;
            }

            // This matches the achievement rule, where Score with no done record starts at
            // index 0.
            if (quest_xml.type == _QUEST_.Type.Score && xml_index == -1)
            {
                xml_index = 0;
            }

            _QUEST_ last_achie_xml;
            _QUEST_ current_achie_xml;

            // current_achie_xml receives the quest goal that comes after xml_index.
            _QUEST_.FindByIndex(quest_xml.type, xml_index, out last_achie_xml, out current_achie_xml);

            // The first quest whose progress value meets its goal's need lights the badge.
            if (current_achie_xml != null && value >= current_achie_xml.need)
            {
                return true;
            }
        }

        return false;
    }

    protected void LateUpdate()
    {
        // Copies the main camera's viewport every frame so the scene camera lines up with it after
        // any letterboxing.
        m_SceneCamera.rect = GameMainObj.g_Self.m_MainCamera.rect;

        // Mathf.Repeat returns a value from 0 up to 23000, so pos lies in [-23000, 0) and moves
        // 200 units a second, wrapping every 115 seconds. At Time.time 10: Repeat(2000, 23000) -
        // 23000 = -21000.
        var pos = Mathf.Repeat(Time.time * 200, 23000) - 23000;
        m_Cloud1.transform.position = Vector3.right * pos;

        if (pos < 0)
        {
            pos += 23000;
        }
        else
        {
            pos -= 23000;
        }

        // The second cloud is placed one 23000-unit span away from the first, so one cloud is
        // always on screen as the other wraps. In the example above it sits at 2000.
        m_Cloud2.transform.position = Vector3.right * pos;
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Puts the localized text on each mode label, looked up by string id.
    /// </summary>
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();

        // 單人模式
        TalvoviaTool.GetString(m_Mode1, 231);
        // 動物派對
        TalvoviaTool.GetString(m_Mode2, 39);
        // 動物聯賽
        TalvoviaTool.GetString(m_Mode3, 40);
        // 玩法介紹
        TalvoviaTool.GetString(m_Mode4, 88);
        // 每日獎勵箱
        TalvoviaTool.GetString(m_Mode5, 52);
        // 隨機購物
        TalvoviaTool.GetString(m_Mode6, 89);
        // 搶錢
        TalvoviaTool.GetString(m_Mode7, 117);
        // 競技場
        TalvoviaTool.GetString(m_Mode8, 144);
        // 直接
        TalvoviaTool.GetString(m_Mode9, 145);
    }

    // 打開朋友選單
    public void UI_FriendBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // The Friend window opens through ChangeFocusWnd, which receives the window's creation as
        // a callback.
        MainScreen.ChangeFocusWnd(() =>
        {
            // 打開朋友視窗
            GeneralWnd<FriendWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/FriendWnd/FriendWnd");
            GeneralWnd<FriendWnd>.g_Self.ObjShow(true);
        }, true);
    }
    // 廣告獲得金幣
    public void UI_ADBtn()
    {
        // Looks up the reward amount for the confirm message. If the value row is missing, 0 is
        // shown.
        var value = XmlData<uint, _VALUE_>.GetData(2);

        YesNoWnd.Create(string.Format(TalvoviaTool.GetString(135), value == null ? 0 : value.value), () =>
        {
            StartCoroutine(UI_ADBtnCo());
        });
    }
    protected IEnumerator UI_ADBtnCo()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Stops with a tip when no rewarded video is ready, before any check or request is made.
        if (!UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            TipWnd.Create(TalvoviaTool.GetString(91), null);

            yield break;
        }

        C2B_Advertise send = new C2B_Advertise();

        // Validates the advertise request locally before the video plays, so a refused request
        // never shows an ad.
        RESULT rr = CheckActionTask.Check(GData.g_PlayerData, send);

        if (rr != RESULT.EC_OK)
        {
            TalvoviaTool.SendNote(rr);

            yield break;
        }

        bool isOver = false;

        UnityEngine.Advertisements.ShowResult result = UnityEngine.Advertisements.ShowResult.Failed;

        // The ad SDK reports the result through a callback. The coroutine polls isOver each frame
        // until that callback has stored the result.
        var option = new UnityEngine.Advertisements.ShowOptions
        {
            resultCallback = (r) =>
            {
                isOver = true;

                result = r;
            }
        };

        UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", option);

        while (!isOver)
        {
            yield return null;
        }

        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:

                TipWnd.Create(TalvoviaTool.GetString(93), null);

                break;

            case UnityEngine.Advertisements.ShowResult.Skipped:

                TipWnd.Create(TalvoviaTool.GetString(92), null);

                break;

            case UnityEngine.Advertisements.ShowResult.Finished:

                // Only a finished view sends the request, via ConnBypass, behind a LoadingWnd that
                // is created if none exists.
                if (GeneralWnd<LoadingWnd>.g_Self == null)
                {
                    GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
                }

                GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

                NetworkResult conn_rr = NetworkTask.ConnBypass.Send(send);

                while (conn_rr.state == NetworkResult.State.Processing)
                {
                    yield return null;
                }

                if (conn_rr.state == NetworkResult.State.Failed)
                {
                    TipWnd.Create(TalvoviaTool.GetString(7), null);
                }

                // The loading window is closed whether the send succeeded or failed.
                GeneralWnd<LoadingWnd>.DestroyWnd();

                break;
        }
    }

    // 大炮動畫
    protected IEnumerable CannonAnim(string cannon_anim)
    {
        // 開砲
        float now = Time.time;
        // This is an IEnumerable run by a caller's foreach, which yields one frame per step. It
        // waits 0.3 seconds, plays the cannon clip, waits 0.4 seconds, plays the flying sound,
        // then waits until 0.9 seconds after the clip started, about 1.2 seconds in all.
        while (Time.time - now < 0.3f)
        {
            yield return null;
        }

        m_Cannon.Play(cannon_anim);

        now = Time.time;
        while (Time.time - now < 0.4f)
        {
            yield return null;
        }

        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/flying");

        while (Time.time - now < 0.9f)
        {
            yield return null;
        }
    }
    // 發送協定
    protected IEnumerable SendProtocol(ProtocolData send)
    {
        // Reuses an existing LoadingWnd or creates one, then waits frame by frame until the send
        // is no longer Processing.
        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }

        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        NetworkResult result = NetworkTask.ConnBypass.Send(send);

        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        if (GeneralWnd<LoadingWnd>.g_Self != null)
        {
            GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
        }

        // Only an outright failure shows the generic tip. The handling of any reply is left to the
        // network layer.
        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(TalvoviaTool.GetString(7), null);
        }
    }

    /// <summary>
    /// Turning off canvas raycasts blocks further clicks, and the UI_Mode handlers check this as a
    /// busy flag. The sequence fires the cannon, plays the main screen's closing transition, closes
    /// it, opens ActivityWnd and plays the opening transition.
    /// </summary>
    protected IEnumerator UI_ModeCo1()
    {
        m_Character.Play("shot01");

        GameMainObj.CanvasRaycast = false;

        foreach (var step in CannonAnim("Main_ch_go1"))
        {
            yield return null;
        }

        foreach (var step in MainScreen.ClosingCo())
        {
            yield return null;
        }

        MainScreen.CloseWnd();

        GeneralWnd<ActivityWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/PartyWnd/ActivityWnd");
        GeneralWnd<ActivityWnd>.g_Self.ObjShow(true);

        foreach (var step in MainScreen.OpeningCo(true))
        {
            yield return null;
        }
    }

    /// <summary>
    /// Fires the cannon, then sends a create-battle request and waits for it.
    /// </summary>
    protected IEnumerator UI_ModeCo2()
    {
        m_Character.Play("shot01");

        GameMainObj.CanvasRaycast = false;

        foreach (var step in CannonAnim("Main_ch_go2"))
        {
            yield return null;
        }

        // 發送
        var send = new C2B_CreateBattle();

        foreach (var step in this.SendProtocol(send))
        {
            yield return null;
        }

        // Waits for the cannon clip to end before restoring idle clips. The null checks are there
        // because the coroutine runs on GameMainObj, and this window's objects may be destroyed
        // during the wait.
        while (m_Cannon != null && m_Cannon.isPlaying)
        {
            yield return null;
        }

        if (m_Cannon != null)
        {
            m_Cannon.Play("Take 001");
        }

        if (m_Character != null)
        {
            m_Character.Play("wait01");
        }

        // Input is turned back on only here, at the end, so a second mode click cannot start while
        // this one runs.
        GameMainObj.CanvasRaycast = true;
    }

    // 動物派對
    public void UI_Mode1()
    {
        // Clicks are ignored while a mode sequence holds CanvasRaycast off.
        if (GameMainObj.CanvasRaycast)
        {
            GameMainObj.g_Self.StartCoroutine(UI_ModeCo1());
        }
    }
    // 動物聯賽
    public void UI_Mode2()
    {
        if (GameMainObj.CanvasRaycast)
        {
            // Starts the cannon-and-create-battle sequence on GameMainObj.g_Self, under the same
            // busy-flag guard as UI_Mode1.
            GameMainObj.g_Self.StartCoroutine(UI_ModeCo2());
        }
    }
    // 動物派對
    public void UI_Mode3()
    {
        if (GameMainObj.CanvasRaycast)
        {
            // Starts the same sequence as UI_Mode1.
            GameMainObj.g_Self.StartCoroutine(UI_ModeCo1());
        }
    }

    // 服裝選單
    public void UI_Character()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // 服裝頁面
        MainScreen.ChangeFocusWnd(() =>
        {
            GeneralWnd<CharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharWnd");
            GeneralWnd<CharWnd>.g_Self.ObjShow(true);
        }, true);
    }
    // 設定
    public void UI_Setting()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Opens the settings window on the main canvas.
        GeneralWnd<SettingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/SettingWnd/SettingWnd");
        GeneralWnd<SettingWnd>.g_Self.ObjShow(true);
    }
    // 禮物盒
    public void UI_GiftBox()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Opens the gift window on the main canvas.
        GeneralWnd<GiftWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GiftWnd/GiftWnd");
        GeneralWnd<GiftWnd>.g_Self.ObjShow(true);
    }
    // 排行
    public void UI_Rank()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Opens the ranking window on the main canvas.
        GeneralWnd<RankWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/RankWnd/RankWnd");
        GeneralWnd<RankWnd>.g_Self.ObjShow(true);
    }
    // 成就
    public void UI_AchieveBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Opens the achievement window on the main canvas.
        GeneralWnd<AchieveWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/AchieveWnd/AchieveWnd");
        GeneralWnd<AchieveWnd>.g_Self.ObjShow(true);
    }
    // 購買錢幣
    public void UI_BuyCoinBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Opens the coin shop window on the main canvas.
        GeneralWnd<BuyCoinWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/BuyCoinWnd/BuyCoinWnd");
        GeneralWnd<BuyCoinWnd>.g_Self.ObjShow(true);
    }
    // 競技場
    public void UI_Arena()
    {
        Debug.Log("UI_Arena");
    }
    // 搶錢
    public void UI_Steal()
    {
        Debug.Log("UI_Steal");
    }
    // twitter 綁定
    public void UI_TwitterBindBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // The bind flow starts only after the player confirms. It runs on GameMainObj.g_Self.
        YesNoWnd.Create(TalvoviaTool.GetString(265), () => GameMainObj.g_Self.StartCoroutine(UI_TwitterBindBtnCo()));
    }
    protected IEnumerator UI_TwitterBindBtnCo()
    {
        // The loading window here is parented to this window's transform, not to the main canvas.
        GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");

        // 打開載入畫面
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        // twitter 登入
        bool done = false;
        bool ok = false;

        // Either login callback sets done. Only the success callback sets ok.
        Fabric.Twitter.Twitter.LogIn(
            (Fabric.Twitter.TwitterSession s) =>
            {
                done = true;
                ok = true;
            },
            (Fabric.Twitter.ApiError s) =>
            {
                done = true;
                ok = false;
            });

        while (!done)
        {
            yield return null;
        }

        // Even after a success callback, a null session is treated as a failed login.
        if (!ok || Fabric.Twitter.Twitter.Session == null)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();

            TalvoviaTool.SendNote(RESULT.EC_TWITTER_FAILED);

            yield break;
        }

        // 發送綁定請求
        C2M_TwitterBind send = new C2M_TwitterBind();

        // Sends the session's token and secret with the account aid and client version over the
        // main connection.
        send.token = Fabric.Twitter.Twitter.Session.authToken.token; ;
        send.secret = Fabric.Twitter.Twitter.Session.authToken.secret;
        send.aid = GData.g_PlayerData.GetAccountData.aid;
        send.version = ALL_DEFINE.PROJECT_VERSION;

        NetworkResult r = NetworkTask.ConnMain.Send(send);

        while (r.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        // 發送失敗
        if (r.state == NetworkResult.State.Failed)
        {
            // 關閉載入畫面
            GeneralWnd<LoadingWnd>.DestroyWnd();

            TipWnd.Create(TalvoviaTool.GetString(7));
        }
    }

    // faceboo 綁定
    public void UI_FBBindBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // The bind flow starts only after the player confirms. It runs on GameMainObj.g_Self.
        YesNoWnd.Create(TalvoviaTool.GetString(227), () => GameMainObj.g_Self.StartCoroutine(UI_FBBindBtnCo()));
    }
    protected IEnumerator UI_FBBindBtnCo()
    {
        GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");

        // 打開載入畫面
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        // 初始化
        bool processing = !Facebook.Unity.FB.IsInitialized;

        if (processing)
        {
            Facebook.Unity.FB.Init(() => processing = false);
        }

        while (processing)
        {
            yield return null;
        }

        // 初始化失敗
        if (!Facebook.Unity.FB.IsInitialized)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();

            yield break;
        }

        // 登入
        processing = !Facebook.Unity.FB.IsLoggedIn;

        if (processing)
        {
            Facebook.Unity.FB.LogInWithReadPermissions(new string[] { "public_profile", "email", "user_friends" },
                                                       (Facebook.Unity.ILoginResult ar) => processing = false);
        }

        while (processing)
        {
            yield return null;
        }

        // 登入失敗
        if (!Facebook.Unity.FB.IsLoggedIn)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();

            yield break;
        }

        Facebook.Unity.FB.ActivateApp();

        // 發送綁定請求
        C2M_FBBind send = new C2M_FBBind();

        // The current access token is sent with the account aid and client version over the main
        // connection.
        send.token = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
        send.aid = GData.g_PlayerData.GetAccountData.aid;
        send.version = ALL_DEFINE.PROJECT_VERSION;

        NetworkResult r = NetworkTask.ConnMain.Send(send);

        while (r.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        // 發送失敗
        if (r.state == NetworkResult.State.Failed)
        {
            // 關閉載入畫面
            GeneralWnd<LoadingWnd>.DestroyWnd();

            TipWnd.Create(TalvoviaTool.GetString(7));
        }
    }

    // 回報
    public void UI_Feedback()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // After confirmation, opens the address held in string entry 147.
        YesNoWnd.Create(TalvoviaTool.GetString(146), () => Application.OpenURL(TalvoviaTool.GetString(147)));
    }

    public void UI_Class()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // Opens the same rank description window that Ini shows when the player's class rises.
        GeneralWnd<RankDescriptionWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/RankDescriptionWnd/RankDescriptionWnd");
        GeneralWnd<RankDescriptionWnd>.g_Self.ObjShow(true);
    }
}
