/*
 * A Unity window with four tabs: in-game friends, incoming friend invites, Facebook friends, and a
 * Facebook invite reward track. ChangePage restyles the tab buttons, shows one content panel and
 * calls Refresh, which sends work to the refresh method for the current page. The friend and
 * invite pages check an update flag first: while it is false, a request coroutine (AskFriend or
 * AskInvite) is started instead of building rows; once it is true, a build coroutine replaces the
 * rows from local player data. Every server action runs CheckActionTask.Check first, then sends
 * through NetworkTask.ConnBypass behind a loading window and polls each frame until the result is
 * no longer Processing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbevo;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using TalvoviaTool = TalvoviaSystem.TalvoviaTool;

public class FriendWnd : GeneralWnd<FriendWnd>
{
    public Text m_Friend;
    public Text m_Invite;
    public Text m_FBFriend;
    public Text m_FBInvite;
    public Text m_FriendComment;
    public Text m_FBFriendComment;
    public GameObject m_AllGiftBtn;
    public Text m_AllGiftText;
    public Text m_GiftNumText;
    public Text m_AddFriendText;
    public Text m_FriendNumText;
    public Text m_FriendNum;
    public Text m_FBFriendNumText;
    public Text m_FBFriendNum;
    public Text m_AcceptAllInviteText;

    /// <summary>
    /// The reward arrays share one tier index with FB_INVITE_DEFINE.Nums and Coins. RefreshFBInvite
    /// walks Num, OK and Coin up to TotalNum, and RefreshTextSelf walks Title and Reward up to
    /// m_FBInviteTitle.Length, so the lengths must match.
    /// </summary>
    public Text[]       m_FBInviteTitle;
    public Text[]       m_FBInviteReward;
    public Text[]       m_FBInviteNum;
    public Text[]       m_FBInviteCoin;
    public Image[]      m_FBInviteOK;
    public Image        m_FBInviteFinalBg;
    public Image        m_FBInviteFinalHead;
    public Transform    m_FinalCoinTrans;
    public Transform    m_FinalCharTrans;
    public GameObject   m_FBInviteCoinObj;
    public GameObject   m_FBInviteCharObj;
    /// <summary>
    /// Scale labels along the progress bar. Index 0 always reads "0" and index i reads Nums[i - 1],
    /// so the array needs TotalNum + 1 entries. The first and last labels keep their scene
    /// positions and set the bar's span.
    /// </summary>
    public Text[]       m_FBInviteTagText;
    public Image        m_FBInviteScheduleHead;
    public Image        m_FBInviteSchedule;
    public Text         m_FBInviteScheduleText;

    public Text m_Schedule;
    public Text m_SelectInstall;

    public GridLayoutGroup m_FriendGrid;
    public GridLayoutGroup m_InviteGrid;
    public GridLayoutGroup m_FBFriendGrid;

    public FriendObj        m_PreFriendObj;
    public FriendInviteObj  m_PreInviteObj;
    public FBFriendObj      m_PreFBFriendObj;

    public GameObject m_FriendObj;
    public GameObject m_InviteObj;
    public GameObject m_FBFriendObj;
    public GameObject m_FBInviteObj;

    public Image m_FriendBtn;
    public Image m_InviteBtn;
    public Image m_FBFriendIcon;
    public Image m_FBFriendBtn;
    public Image m_FBInviteBtn;
    public GameObject m_RedDot_Invite;
    public GameObject m_RedDot_FBInvite;

    public Sprite m_Select;
    public Sprite m_FBSelect;
    public Sprite m_Unselect;

    public Sprite m_FBIconSelect;
    public Sprite m_FBIconUnselect;

    public Sprite m_CharBg;
    public Sprite m_BossBg;

    public Color32 m_SelectText;
    public Color32 m_FBSelectText;
    public Color32 m_UnselectText;

    public Color32 m_SelectOutline;
    public Color32 m_FBSelectOutline;
    public Color32 m_UnselectOutline;

    /// <summary>
    /// Replaced as a whole by SetFBFriendAids. IsFBFriend searches it, and CreateFBFriendObj makes
    /// one row per entry in list order.
    /// </summary>
    private List<long> m_FBFriendAids = new List<long>();

    /// <summary>
    /// A false flag means the page's data has not been fetched yet, so its refresh asks the server
    /// instead of building rows. In this class the flags are set to true only when a request fails;
    /// otherwise they are set through the public properties.
    /// </summary>
    private bool m_UpdateFriend;
    private bool m_UpdateInvite;
    private bool m_UpdateFBFriend;
    private bool m_UpdateAddFriend;

    public bool UpdateFriend    { get => m_UpdateFriend;    set => m_UpdateFriend   = value; }
    public bool UpdateInvite    { get => m_UpdateInvite;    set => m_UpdateInvite   = value; }
    public bool UpdateFBFriend  { get => m_UpdateFBFriend;  set => m_UpdateFBFriend = value; }
    public bool UpdateAddFriend { get => m_UpdateAddFriend; set => m_UpdateAddFriend = value; }

    public enum FriendWnd_Page
    {
        Friend,
        Invite,
        FBFriend,
        FBInvite,
    }

    public FriendWnd_Page NowPage { get; private set; }

    /// <summary>
    /// Live rows keyed by friend aid, invite uid and Facebook aid, so the Remove methods can find a
    /// row by its data record. Each coroutine handle lets a rebuild stop the build already in
    /// progress before starting again.
    /// </summary>
    private Dictionary<long, FriendObj> m_FriendObjs = new Dictionary<long, FriendObj>();
    private Coroutine m_CreateFriendCo;
    private Dictionary<long, FriendInviteObj> m_InviteObjs = new Dictionary<long, FriendInviteObj>();
    private Coroutine m_CreateInviteCo;
    private Dictionary<long, FBFriendObj> m_FBFriendObjs = new Dictionary<long, FBFriendObj>();
    private Coroutine m_CreateFBFriendCo;

    /// <summary>
    /// PlayerPrefs key holding a date string. RefreshFBInvite parses it to decide whether the
    /// character reward is still shown.
    /// </summary>
    public static String Prefs_FBInviteChar { get { return "FBInviteChar"; } }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();

        TalvoviaTool.GetString(m_Friend, (UInt32)_STRING_.__221);
        TalvoviaTool.GetString(m_Invite, (UInt32)_STRING_.__222);
        TalvoviaTool.GetString(m_FBFriend, (UInt32)_STRING_.FB好友);
        TalvoviaTool.GetString(m_FBInvite, (UInt32)_STRING_.FB邀請);
        TalvoviaTool.GetString(m_AllGiftText, (UInt32)_STRING_.一鍵全送出);
        TalvoviaTool.GetString(m_FriendComment, (UInt32)_STRING_.請成為好友吧__);
        TalvoviaTool.GetString(m_FBFriendComment, (UInt32)_STRING_.___好友是無法連上FB__);
        TalvoviaTool.GetString(m_AddFriendText, (UInt32)_STRING_.增加);
        TalvoviaTool.GetString(m_FriendNumText, (UInt32)_STRING_.人數);
        TalvoviaTool.GetString(m_FBFriendNumText, (UInt32)_STRING_.人數);
        TalvoviaTool.GetString(m_AcceptAllInviteText, (UInt32)_STRING_.一鍵全接受);
        TalvoviaTool.GetString(m_Schedule, (UInt32)_STRING_.送出);
        TalvoviaTool.GetString(m_SelectInstall, (UInt32)_STRING_.FB邀請);

        for (Int32 i = 0; i < m_FBInviteTitle.Length; ++i)
        {
            // Each tier title is formatted with its required invite count from Nums[i].
            TalvoviaTool.GetString(m_FBInviteTitle[i], (UInt32)_STRING_.邀請__人數___, Jalbevo.FB_INVITE_DEFINE.Nums[i]);
            TalvoviaTool.GetString(m_FBInviteReward[i], (UInt32)_STRING_.領取獎勵);
        }
    }

    /// <summary>
    /// Updates rows that already exist in place instead of rebuilding them. A friend with no row
    /// stays without one, and a row whose aid no longer returns data is left unchanged. The gift
    /// counter reads "sent/max"; for example, 3 gifts sent against a score-based cap of 10 gives
    /// "3/10".
    /// </summary>
    public void RefreshFriendGift()
    {
        foreach (FriendObj obj in m_FriendObjs.Values)
        {
            DB_FRIEND_DATA data = GData.g_PlayerData.GetFriend(obj.FriendAid);

            if (data != null)
                obj.SetData(data);
        }

        var friendDatas = GData.g_PlayerData.GetFriendDatas();
        TalvoviaTool.GetString(m_GiftNumText, (UInt32)_STRING_.次数___,
            GData.g_PlayerData.GetAccountData.friend_gift_send + "/" + FRIEND_GIFT_DEFINE.MaxSend(GData.g_PlayerData.Score));
        // The send-all button and the counter appear only when the player has at least one friend.
        m_AllGiftBtn.SetActive(friendDatas.Length > 0);
        m_GiftNumText.gameObject.SetActive(friendDatas.Length > 0);
    }

    /// <summary>
    /// Removing an aid that has no row is harmless, because TryGetValue guards the Destroy and
    /// Dictionary.Remove does nothing for a missing key.
    /// </summary>
    public void RemoveFriendObjs(params DB_FRIEND_DATA[] remove)
    {
        foreach (DB_FRIEND_DATA data in remove)
        {
            FriendObj obj;
            if (m_FriendObjs.TryGetValue(data.tar_aid, out obj))
                GameObject.Destroy(obj.gameObject);

            m_FriendObjs.Remove(data.tar_aid);
        }
        // The count comes from the rows still alive, not from the player's friend data.
        m_FriendNum.text = m_FriendObjs.Count + "/" + ALL_DEFINE.MAX_FRIEND_NUM;
    }

    public void RemoveInviteObjs(params DB_FRIEND_INVITE_DATA[] remove)
    {
        foreach (DB_FRIEND_INVITE_DATA data in remove)
        {
            FriendInviteObj obj;
            if (m_InviteObjs.TryGetValue(data.uid, out obj))
                GameObject.Destroy(obj.gameObject);

            m_InviteObjs.Remove(data.uid);
        }

        // The invite red dot is recomputed after removal, since the remaining invites may no
        // longer need it.
        m_RedDot_Invite.SetActive(MainWnd.RedDot_Invite());
    }

    public void SetFBFriendAids(Int64[] aids)
    {
        // ToList makes this window's own list, so later changes to the passed array do not affect
        // it. The rows themselves are rebuilt only the next time CreateFBFriendObj runs.
        m_FBFriendAids = aids.ToList();
    }

    public Boolean IsFBFriend(Int64 aid)
    {
        // A linear search over the stored aids.
        return m_FBFriendAids.Contains(aid);
    }

    /// <summary>
    /// Both red dots are refreshed on every call, whatever page is showing.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        switch (NowPage)
        {
            case FriendWnd_Page.Friend:
                RefreshFriend();
                break;
            case FriendWnd_Page.Invite:
                RefreshInvite();
                break;
            case FriendWnd_Page.FBFriend:
                RefreshFBFriend();
                break;
            case FriendWnd_Page.FBInvite:
                RefreshFBInvite();
                break;
        }

        m_RedDot_Invite.SetActive(MainWnd.RedDot_Invite());
        m_RedDot_FBInvite.SetActive(MainWnd.RedDot_FBInvite());
    }

    private void RefreshFriend()
    {
        // With no data yet, a request starts and the method returns without building rows.
        if (m_UpdateFriend == false)
        {
            StartCoroutine(AskFriend());
            return;
        }

        // Stops a build still in progress, so two coroutines never fill the same grid.
        // CreateFriendObj then destroys the rows that are already there.
        if (m_CreateFriendCo != null)
            StopCoroutine(m_CreateFriendCo);

        m_CreateFriendCo = StartCoroutine(CreateFriendObj());
    }

    private void RefreshInvite()
    {
        if (m_UpdateInvite == false)
        {
            StartCoroutine(AskInvite());
            return;
        }

        if (m_CreateInviteCo != null)
            StopCoroutine(m_CreateInviteCo);

        m_CreateInviteCo = StartCoroutine(CreateInviteObj());
    }
    
    /// <summary>
    /// Starts AskFriend as well, but gated by m_UpdateFBFriend. AskFriend's failure paths set only
    /// m_UpdateFriend.
    /// </summary>
    private void RefreshFBFriend()
    {
        if (m_UpdateFBFriend == false)
        {
            StartCoroutine(AskFriend());
            return;
        }

        if (m_CreateFBFriendCo != null)
            StopCoroutine(m_CreateFBFriendCo);

        m_CreateFBFriendCo = StartCoroutine(CreateFBFriendObj());
    }

    /// <summary>
    /// Draws the reward track from the config and the account's fb_invite_num. Example with Nums
    /// {5, 10, 20} and now = 7: the tier rows read 5/5 with its OK mark shown, then 7/10 and 7/20;
    /// final is 20, the bar fill is 0.35 and its text reads "7/20".
    /// </summary>
    private void RefreshFBInvite()
    {
        var nums    = Jalbevo.FB_INVITE_DEFINE.Nums;
        var coins   = Jalbevo.FB_INVITE_DEFINE.Coins;
        var final   = nums[Jalbevo.FB_INVITE_DEFINE.TotalNum - 1];
        var now     = GData.g_PlayerData.GetAccountData.fb_invite_num;

        for (int i = 0; i < Jalbevo.FB_INVITE_DEFINE.TotalNum; ++i)
        {
            Int32 need  = nums[i];
            // The shown progress is capped at each tier's need, so passing a tier never shows more
            // than it requires.
            m_FBInviteNum[i].text = TalvoviaTool.GetString(_STRING_.獎勵) + Mathf.Min(now, need) + "/" + need;
            m_FBInviteOK[i].gameObject.SetActive(now >= nums[i]);
            m_FBInviteCoin[i].text = coins[i].ToString();
        }

        TalvoviaTool.GetHead(m_FBInviteScheduleHead, Jalbevo.FB_INVITE_DEFINE.CharacterXid);
        TalvoviaTool.GetHead(m_FBInviteFinalHead, Jalbevo.FB_INVITE_DEFINE.CharacterXid);

        var _char = Jalbevo.XmlData<UInt32, Jalbevo._CHARACTER_>.GetData(Jalbevo.FB_INVITE_DEFINE.CharacterXid);
        if (_char != null)
        {
            m_FBInviteFinalBg.sprite = (_char.isBoss) ? m_BossBg : m_CharBg;
        }

        DateTime charGotTime = DateTime.MinValue;
        // If the key is missing or does not parse, TryParse fails and getOverTime stays false.
        // When it parses, the flag is true only while the game time is still before the stored
        // time.
        Boolean getOverTime = DateTime.TryParse(PlayerPrefs.GetString(Prefs_FBInviteChar), out charGotTime);
        getOverTime = getOverTime && GData.g_PlayerData.GetTime() < charGotTime;
        Boolean haveCharacter = GData.g_PlayerData.HaveCharacter(Jalbevo.FB_INVITE_DEFINE.CharacterXid);
        // The final tier shows the character when the player lacks that character, or while the
        // stored time has not yet passed. Only a player who owns the character with no such time
        // pending sees the coin reward.
        Boolean drawCharacter = (haveCharacter == false || getOverTime);

        m_FBInviteCoinObj.gameObject.SetActive(!drawCharacter);
        m_FBInviteCharObj.gameObject.SetActive(drawCharacter);

        m_FBInviteScheduleHead.gameObject.SetActive(drawCharacter);
        // The last reward button is moved to the anchor that matches whichever final reward is
        // drawn.
        m_FBInviteReward[m_FBInviteReward.Length - 1].transform.position = (drawCharacter) ? m_FinalCharTrans.position : m_FinalCoinTrans.position;

        var schedule = Mathf.Min(now, final);

        // The fill uses the uncapped count while the text uses the count capped at final.
        m_FBInviteSchedule.fillAmount = (Single)now / (Single)final;
        m_FBInviteScheduleText.text = schedule + "/" + final;

        Vector3 start = m_FBInviteTagText[0].transform.position;
        Vector3 end = m_FBInviteTagText[m_FBInviteTagText.Length - 1].transform.position;
        Vector3 dis = end - start;

        m_FBInviteTagText[0].text = "0";
        for (Int32 i = 1; i < m_FBInviteTagText.Length; ++i)
        {
            var num = nums[i - 1];
            
            // Middle labels are placed in proportion to their threshold. With Nums {5, 10, 20} and
            // four labels: "5" goes a quarter of the way along, "10" halfway, and the last label
            // "20" stays at the end.
            if (i != m_FBInviteTagText.Length - 1)
                m_FBInviteTagText[i].transform.position = start + (dis * num / nums[Jalbevo.FB_INVITE_DEFINE.TotalNum - 1]);
            
            m_FBInviteTagText[i].text = num.ToString();
        }
    }

    /// <summary>
    /// Hides the empty-list comments and gift controls until data is loaded, then opens the Friend
    /// tab, which triggers the first Refresh.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        m_FriendComment.gameObject.SetActive(false);
        m_FBFriendComment.gameObject.SetActive(false);
        m_FBFriendNum.text = "0";
        m_AllGiftBtn.SetActive(false);
        m_GiftNumText.gameObject.SetActive(false);

        ChangePage(FriendWnd_Page.Friend);
    }

    /// <summary>
    /// Every tab is reset to its unselected look first, so only the chosen tab ends up highlighted.
    /// The two Facebook tabs use their own select sprite, text colour and outline colour.
    /// </summary>
    private void ChangePage(FriendWnd_Page page)
    {
        NowPage = page;

        m_FriendBtn.sprite = m_Unselect;
        m_InviteBtn.sprite = m_Unselect;
        m_FBFriendBtn.sprite = m_Unselect;
        m_FBFriendIcon.sprite = m_FBIconUnselect;
        m_FBInviteBtn.sprite = m_Unselect;

        m_Friend.color = m_UnselectText;
        m_Invite.color = m_UnselectText;
        m_FBFriend.color = m_UnselectText;
        m_FBInvite.color = m_UnselectText;

        // Outline components are gathered from all four labels, so each tab's outlines are reset,
        // even when a label has several.
        List<Outline> outlines = new List<Outline>();
        outlines.AddRange(m_Friend.GetComponents<Outline>());
        outlines.AddRange(m_Invite.GetComponents<Outline>());
        outlines.AddRange(m_FBFriend.GetComponents<Outline>());
        outlines.AddRange(m_FBInvite.GetComponents<Outline>());

        foreach (Outline outline in outlines) outline.effectColor = m_UnselectOutline;

        m_FriendObj.SetActive(false);
        m_InviteObj.SetActive(false);
        m_FBFriendObj.SetActive(false);
        m_FBInviteObj.SetActive(false);

        switch (page)
        {
            case FriendWnd_Page.Friend:

                m_FriendBtn.sprite = m_Select;
                m_FriendObj.SetActive(true);

                m_Friend.color = m_SelectText;

                foreach (Outline outline in m_Friend.GetComponents<Outline>()) outline.effectColor = m_SelectOutline;

                break;

            case FriendWnd_Page.Invite:

                m_InviteBtn.sprite = m_Select;
                m_InviteObj.SetActive(true);

                m_Invite.color = m_SelectText;

                foreach (Outline outline in m_Invite.GetComponents<Outline>()) outline.effectColor = m_SelectOutline;

                break;

            case FriendWnd_Page.FBFriend:

                m_FBFriendBtn.sprite = m_FBSelect;
                m_FBFriendIcon.sprite = m_FBIconSelect;
                m_FBFriendObj.SetActive(true);

                m_FBFriend.color = m_FBSelectText;

                foreach (Outline outline in m_FBFriend.GetComponents<Outline>()) outline.effectColor = m_FBSelectOutline;

                break;

            case FriendWnd_Page.FBInvite:

                m_FBInviteBtn.sprite = m_FBSelect;
                m_FBInviteObj.SetActive(true);

                m_FBInvite.color = m_FBSelectText;

                foreach (Outline outline in m_FBInvite.GetComponents<Outline>()) outline.effectColor = m_FBSelectOutline;

                break;
        }

        // Loads the new page's content right after the visuals change.
        Refresh();
    }

    /// <summary>
    /// Requests the friend list. The Facebook access token is attached only when the Facebook SDK
    /// reports a login and the saved login type is Facebook.
    /// </summary>
    private IEnumerator AskFriend()
    {
        C2B_AskFriend send = new C2B_AskFriend();

        if (FB.IsLoggedIn && PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType) == (Int32)Jalbevo.LOGIN_TYPE.FACEBOOK)
        {
            send.FBToken = AccessToken.CurrentAccessToken.TokenString;
        }

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);

        // On a local rejection the flag is set to true, so the next refresh builds rows from
        // cached data instead of asking again.
        if (r != RESULT.OK)
        {
            m_UpdateFriend = true;
            
            TalvoviaTool.SendNote(r);
            yield break;
        }

        // Reuses the loading window if one already exists, otherwise creates it.
        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");

        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        // Polls once per frame until the network result leaves the Processing state.
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        // A failed send closes the loading window and shows a tip. On other outcomes the coroutine
        // simply ends here.
        if (result.state == NetworkResult.State.Failed)
        {
            m_UpdateFriend = true;

            GeneralWnd<LoadingWnd>.DestroyWnd();
            
            TipWnd.Create(TalvoviaTool.GetString(_STRING_.連線失敗), null);
            yield break;
        }

    }

    /// <summary>
    /// Same request flow as AskFriend, for the invite list and its flag, with no token attached.
    /// </summary>
    private IEnumerator AskInvite()
    {
        C2B_AskInvite send = new C2B_AskInvite();

        var r = CheckActionTask.Check(GData.g_PlayerData, send);

        if (r != RESULT.OK)
        {
            m_UpdateInvite = true;

            TalvoviaTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");

        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        if (result.state == NetworkResult.State.Failed)
        {
            m_UpdateInvite = true;

            GeneralWnd<LoadingWnd>.DestroyWnd();

            TipWnd.Create(TalvoviaTool.GetString(_STRING_.連線失敗), null);
            yield break;
        }

    }

    public void UI_FriendBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(FriendWnd_Page.Friend);
    }

    public void UI_InviteBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(FriendWnd_Page.Invite);
    }

    public void UI_FBFriendBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(FriendWnd_Page.FBFriend);
    }

    /// <summary>
    /// Opening this tab also clears its red dot and stores 1 under MainWnd.Prefs_FBInviteRedDot,
    /// but only while MainWnd.RedDot_FBInvite reports it as lit.
    /// </summary>
    public void UI_FBInviteBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(FriendWnd_Page.FBInvite);
        if (MainWnd.RedDot_FBInvite())
        {
            m_RedDot_FBInvite.SetActive(false);
            PlayerPrefs.SetInt(MainWnd.Prefs_FBInviteRedDot, 1);
        }
    }

    /// <summary>
    /// Rebuilds the friend rows from scratch. It yields after every second row, so 5 friends take
    /// three frames: 2, 2, then 1.
    /// </summary>
    private IEnumerator CreateFriendObj()
    {
        foreach (FriendObj obj in m_FriendObjs.Values)
        {
            GameObject.Destroy(obj.gameObject);
        }
        m_FriendObjs.Clear();


        var friendDatas = GData.g_PlayerData.GetFriendDatas();
        // The "no friends" comment shows only when the list is empty.
        m_FriendComment.gameObject.SetActive(friendDatas.Length <= 0);


        m_FriendNum.text = friendDatas.Length + "/" + ALL_DEFINE.MAX_FRIEND_NUM;

        TalvoviaTool.GetString(m_GiftNumText, (UInt32)_STRING_.次数___,
            GData.g_PlayerData.GetAccountData.friend_gift_send + "/" + FRIEND_GIFT_DEFINE.MaxSend(GData.g_PlayerData.Score));
        m_AllGiftBtn.SetActive(friendDatas.Length > 0);
        m_GiftNumText.gameObject.SetActive(friendDatas.Length > 0);


        Int32 num = 0;
        foreach (DB_FRIEND_DATA data in friendDatas)
        {
            FriendObj obj = GeneralObj.CreateObj<FriendObj>(m_FriendGrid.transform, m_PreFriendObj);
            obj.SetData(data);
            obj.ObjShow(true);

            // Rows are keyed by tar_aid, which is what RemoveFriendObjs and RefreshFriendGift look
            // up.
            m_FriendObjs[data.tar_aid] = obj;

            if (++num >= 2)
            {
                num = 0;
                yield return null;
            }
        }
    }

    private IEnumerator CreateInviteObj()
    {
        foreach (FriendInviteObj obj in m_InviteObjs.Values)
        {
            GameObject.Destroy(obj.gameObject);
        }
        m_InviteObjs.Clear();


        var inviteDatas = GData.g_PlayerData.GetFriendInviteDatas();


        Int32 num = 0;
        foreach (DB_FRIEND_INVITE_DATA data in inviteDatas)
        {
            FriendInviteObj obj = GeneralObj.CreateObj<FriendInviteObj>(m_InviteGrid.transform, m_PreInviteObj);
            // Each invite row also receives the current UpdateFriend flag.
            obj.SetData(data, UpdateFriend);
            obj.ObjShow(true);

            m_InviteObjs[data.uid] = obj;

            if (++num >= 2)
            {
                num = 0;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Builds Facebook friend rows two per frame, in the same way as the friend list.
    /// </summary>
    private IEnumerator CreateFBFriendObj()
    {
        foreach (FBFriendObj obj in m_FBFriendObjs.Values)
        {
            GameObject.Destroy(obj.gameObject);
        }
        m_FBFriendObjs.Clear();


        Int32 num = 0;
        foreach (var friendAid in m_FBFriendAids)
        {
            FBFriendObj obj = GeneralObj.CreateObj<FBFriendObj>(m_FBFriendGrid.transform, m_PreFBFriendObj);
            obj.SetData(friendAid);
            obj.ObjShow(true);

            m_FBFriendObjs[friendAid] = obj;

            if (++num >= 2)
            {
                num = 0;
                yield return null;
            }
        }

        // The count and the empty comment are set only after the loop finishes. A build stopped
        // partway leaves them as they were.
        m_FBFriendNum.text = m_FBFriendObjs.Count.ToString();

        m_FBFriendComment.gameObject.SetActive(m_FBFriendObjs.Count <= 0);
    }

    /// <summary>
    /// Copies the recipient ids returned by the Facebook request into a string array and sends them
    /// with the request id. Unlike the other senders, it closes the loading window on both success
    /// and failure.
    /// </summary>
    private IEnumerator FBInviteSend(IAppRequestResult request)
    {
        var to = new List<String>();
        foreach (var id in request.To)
        {
            to.Add(id);
        }

        C2B_FBInvite send = new C2B_FBInvite();
        send.requestID = request.RequestID;
        send.toIDs = to.ToArray();

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);

        if (r != RESULT.OK)
        {
            TalvoviaTool.SendNote(r);

            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");

        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        GeneralWnd<LoadingWnd>.DestroyWnd();

        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(TalvoviaTool.GetString(_STRING_.連線失敗), null);
            yield break;
        }
    }

    /// <summary>
    /// Sends the accept-all action. On failure it closes the loading window and shows a tip; the
    /// success path ends with no further work here.
    /// </summary>
    private IEnumerator AcceptAllInvite()
    {
        C2B_AcceptAllInvite send = new C2B_AcceptAllInvite();

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);

        if (r != RESULT.OK)
        {
            TalvoviaTool.SendNote(r);

            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");

        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        if(result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();

            TipWnd.Create(TalvoviaTool.GetString(_STRING_.連線失敗), null);
            yield break;
        }

    }

    public void UI_Close()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
        // Hands focus back through MainScreen, which runs the callback that creates and shows the
        // main window.
        MainScreen.ChangeFocusWnd(() =>
        {
            GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
            GeneralWnd<MainWnd>.g_Self.ObjShow(true);
        }, true);
    }

    public void UI_AllGiftBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        StartCoroutine(AllGiftSend());
    }

    /// <summary>
    /// Sends the send-all-gifts action with the same check, loading and failure handling as
    /// AcceptAllInvite.
    /// </summary>
    IEnumerator AllGiftSend()
    {
        C2B_SendAllGift send = new C2B_SendAllGift();

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);

        if (r != RESULT.OK)
        {
            TalvoviaTool.SendNote(r);

            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");

        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            
            TipWnd.Create(TalvoviaTool.GetString(_STRING_.連線失敗), null);
            yield break;
        }
    }

    public void UI_AddFriendBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        GeneralWnd<AddFriendWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/FriendWnd/AddFriendWnd");
        GeneralWnd<AddFriendWnd>.g_Self.ObjShow(true);
    }

    public void UI_AcceptAllInvite()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The accept-all request starts only from the confirm callback; choosing no does nothing.
        YesNoWnd.Create(TalvoviaTool.GetString(_STRING_.要接受全部好友的邀请吗__), () => {
            StartCoroutine(AcceptAllInvite());
        }, null);
    }

    public void UI_SelectInviteBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        // Invites need both an active Facebook session and a saved login type of Facebook;
        // otherwise a note is shown and nothing is sent.
        if (!FB.IsLoggedIn || PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType) != (Int32)Jalbevo.LOGIN_TYPE.FACEBOOK)
        {
            //設定FB登入
            TalvoviaTool.SendNote(Jalbevo.RESULT.LOGIN_TYPE_NOT_FB);
            return;
        }


        String message = "Hi!";
        List<object> filters = new List<object>();
        // The app_non_users filter limits the Facebook request dialog to people who do not use the
        // app yet.
        filters.Add("app_non_users");

        // Arguments in order: message, no preset recipients, the filter list, no excluded ids, 0
        // as the max-recipients value, and empty data and title strings.
        FB.AppRequest(
            message,
            null,
            filters,
            null,
            0,
            string.Empty,
            string.Empty,
            (r) => {
                // An error or a cancelled dialog ends with a failure note. Only a completed
                // request is forwarded to the server through FBInviteSend.
                if (!String.IsNullOrEmpty(r.Error) || r.Cancelled)
                {
                    //沒有完成發送
                    TalvoviaTool.SendNote(Jalbevo.RESULT.FB_INVITE_FAIL);
                    return;
                }

                StartCoroutine(FBInviteSend(r));
            }
        );
    }
}
