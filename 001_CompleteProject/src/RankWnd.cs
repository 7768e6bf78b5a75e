/*
 * Shows a ranking window with friend, player, country and activity tabs, and fills a scrolling
 * list either from cached ranking data or from a server request. The tab, week and mode buttons
 * call ChangePage, ChangeWeek or ChangeActivity. These restyle the buttons and start a load
 * coroutine on GameMainObj.g_Self. The coroutine either passes still-valid cached data straight to
 * a SetData overload, or sends a request, shows the loading window and waits for the matching
 * cache field to be filled. Each SetData rebuilds the row objects, after which UI_Scroll enables
 * and refreshes only the rows near the visible area. SetCurrentRank and SetDeadline keep the
 * header text current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;
using Facebook.Unity;

public class RankWnd : GeneralWnd<RankWnd>
{
    /// <summary>
    /// Tabs of the window. Friend, Player and Country each have a this-week and last-week view
    /// loaded by LoadOrRequestData. Activity instead shows the two mode buttons and loads through
    /// LoadOrRequestIrairabou or LoadOrRequestCollectCoin.
    /// </summary>
    public enum Page
    {
        Friend = 0,
        Player,
        Country,
        Activity,
    }

    public Text m_Title;
    public Button m_FriendBtn;
    public Button m_PlayerBtn;
    public Button m_CountryBtn;
    public Button m_ActivityBtn;
    /// <summary>
    /// Sprites swapped onto the four tab buttons by ChangePage: m_Select for the open tab,
    /// m_Unselect for the rest.
    /// </summary>
    public Sprite m_Select;
    public Sprite m_Unselect;
    /// <summary>
    /// Shader put on the material copies made by GetGrayMaterial to dim the week and mode buttons
    /// that are not chosen.
    /// </summary>
    public Shader m_GrayShader;
    public Button m_ThisWeekBtn;
    public Button m_LastWeekBtn;
    public Button m_IrairabouBtn;
    public Button m_CollectCoinBtn;
    public Text m_CurrentRank;
    public Image m_CurrentCountry;
    public Text m_Deadline;
    public ScrollRect m_Scroll;
    public RectTransform m_Layout;
    /// <summary>
    /// Templates for the first row object of each of the five row chains that SetData builds; later
    /// rows in a chain are made with Copy.
    /// </summary>
    public CountryRankObj m_PreCountryRankObj;
    public PlayerRankObj m_PrePlayerRankObj;
    public IrairabouRankObj m_PreIrairabouRankObj;
    public CollectCoinRankObj m_PreCollectCoinRankObj;

    /// <summary>
    /// Gray copy of each source material, created once and reused, and destroyed in OnDestroy
    /// because this window created them.
    /// </summary>
    protected Dictionary<Material, Material> m_GrayMats = new Dictionary<Material, Material>();
    /// <summary>
    /// Every row object of the current list, in creation order rather than rank order, including
    /// the copies that start disabled.
    /// </summary>
    protected List<GeneralObj> m_Objs = new List<GeneralObj>();
    /// <summary>
    /// Last rank passed to SetCurrentRank, kept so RefreshTextSelf can redraw the header after a
    /// language change.
    /// </summary>
    private int m_ShownRank;

    /// <summary>
    /// Looks up the cache by source material, so every image sharing one default material also
    /// shares one gray copy.
    /// </summary>
    private Material GetGrayMaterial(Material src)
    {
        Material grayMat;
        if (!m_GrayMats.TryGetValue(src, out grayMat))
        {
            grayMat = new Material(src);
            grayMat.shader = m_GrayShader;
            m_GrayMats.Add(src, grayMat);
        }
        return grayMat;
    }

    /// <summary>
    /// Passing true gives each image the gray copy of its default material, and passing false puts
    /// the default back, so the call can be repeated either way.
    /// </summary>
    private void SetGrayImage(bool gray, params Image[] Imgs)
    {
        foreach (Image I in Imgs)
        {
            I.material = gray ? GetGrayMaterial(I.defaultMaterial) : I.defaultMaterial;
        }
    }

    protected override void Ini()
    {
        base.Ini();
        // The window always opens on the Country tab, this week.
        ChangePage(Page.Country);
    }

    public Page m_Page { get; protected set; }
    /// <summary>
    /// Opening Activity always starts on the Irairabou mode, and any other tab always starts on
    /// this week, so the last choice is not kept between tabs.
    /// </summary>
    protected void ChangePage(Page page)
    {
        m_Page = page;
        (m_FriendBtn.targetGraphic as Image).sprite = page == Page.Friend ? m_Select : m_Unselect;
        (m_PlayerBtn.targetGraphic as Image).sprite = page == Page.Player ? m_Select : m_Unselect;
        (m_CountryBtn.targetGraphic as Image).sprite = page == Page.Country ? m_Select : m_Unselect;
        (m_ActivityBtn.targetGraphic as Image).sprite = page == Page.Activity ? m_Select : m_Unselect;
        if (page == Page.Activity)
            ChangeActivity(B2C_CreateBattle.Mode.Irairabou);
        else
            ChangeWeek(true);
    }

    /// <summary>
    /// Swaps the mode buttons for the week buttons and grays the week that is not selected. For
    /// example, true leaves ThisWeek normal and grays LastWeek. The coroutine runs on
    /// GameMainObj.g_Self rather than on this window, so it can outlive the window; the SetData
    /// guards handle that case.
    /// </summary>
    protected void ChangeWeek(bool this_week)
    {
        m_IrairabouBtn.gameObject.SetActive(false);
        m_CollectCoinBtn.gameObject.SetActive(false);
        m_ThisWeekBtn.gameObject.SetActive(true);
        m_LastWeekBtn.gameObject.SetActive(true);
        SetGrayImage(!this_week, m_ThisWeekBtn.targetGraphic as Image);
        SetGrayImage(this_week, m_LastWeekBtn.targetGraphic as Image);
        GameMainObj.g_Self.StartCoroutine(LoadOrRequestData(m_Page, this_week));
    }

    /// <summary>
    /// Grays whichever mode button is not chosen. A mode other than the two handled here changes
    /// the buttons but starts no load.
    /// </summary>
    protected void ChangeActivity(B2C_CreateBattle.Mode mode)
    {
        m_IrairabouBtn.gameObject.SetActive(true);
        m_CollectCoinBtn.gameObject.SetActive(true);
        m_ThisWeekBtn.gameObject.SetActive(false);
        m_LastWeekBtn.gameObject.SetActive(false);
        SetGrayImage(mode != B2C_CreateBattle.Mode.Irairabou, m_IrairabouBtn.targetGraphic as Image);
        SetGrayImage(mode != B2C_CreateBattle.Mode.CollectCoin, m_CollectCoinBtn.targetGraphic as Image);
        if (mode == B2C_CreateBattle.Mode.Irairabou)
            GameMainObj.g_Self.StartCoroutine(LoadOrRequestIrairabou());
        else if (mode == B2C_CreateBattle.Mode.CollectCoin)
            GameMainObj.g_Self.StartCoroutine(LoadOrRequestCollectCoin());
    }

    /// <summary>
    /// Enables only rows whose stored y lies in a window around the scroll position, then refreshes
    /// those rows. The rows are spaced 94 apart. With 20 rows and value.y = 0, center is -1880, so
    /// rows with y between -1960 and -1504 are on. With value.y = 1, center is -376 and the range
    /// is -456 to 0, so only indices 0 to 3 (y -92, -186, -280, -374) are on. Index 4 at -468 is
    /// off.
    /// </summary>
    public void UI_Scroll(Vector2 value)
    {
        float center = -Mathf.Lerp(m_Objs.Count * 94, 376, value.y);
        float min = center - 80;
        float max = center + 376;
        foreach (var O in m_Objs)
        {
            if (O is CountryRankObj)
            {
                CountryRankObj F = O as CountryRankObj;
                F.enabled = F.m_Position.y > min && F.m_Position.y < max;
            }
            else if (O is PlayerRankObj)
            {
                PlayerRankObj F = O as PlayerRankObj;
                F.enabled = F.m_Position.y > min && F.m_Position.y < max;
            }
            else if (O is IrairabouRankObj)
            {
                IrairabouRankObj F = O as IrairabouRankObj;
                F.enabled = F.m_Position.y > min && F.m_Position.y < max;
            }
            else if (O is CollectCoinRankObj)
            {
                CollectCoinRankObj F = O as CollectCoinRankObj;
                F.enabled = F.m_Position.y > min && F.m_Position.y < max;
            }

            // Refresh runs only for rows that are enabled now, so rows outside the window are
            // never updated.
            if (O.enabled)
                O.Refresh();
        }
    }

    public void SetData(M2C_RankCountry protocol)
    {
        // Unity's overloaded == makes a destroyed window compare equal to null. This return stops
        // a coroutine that finishes after the window is closed from touching destroyed UI.
        if (this == null)
            return;
        // Drops the old row list and destroys every child of the layout before building the new
        // list.
        m_Objs.Clear();
        foreach (Transform T in m_Layout)
            Destroy(T.gameObject);
        int rank = 0;
        // Sizes the content to 94 per rank, so an empty ranks array gives a zero-height list and
        // no rows.
        m_Layout.sizeDelta = new Vector2(0, 94 * protocol.ranks.Length);
        // Builds five chains: chain i takes indices i, i+5, i+10 and so on. For 12 ranks, chain 0
        // gets 0, 5, 10 and chain 2 gets 2, 7. A chain whose first index is past the end creates
        // nothing.
        for (int i = 0; i < 5; i++)
        {
            CountryRankObj F = null;
            for (int j = 0; ; j++)
            {
                // The row's y is derived from its index, not from the loop counters. Index 7 sits
                // at -92 - 94*7 = -750.
                int index = j * 5 + i;
                if (index >= protocol.ranks.Length)
                    break;
                if (F == null)
                {
                    // Only the first row of a chain is created from the prefab, placed and shown.
                    // The rest are copies of the previous row, left disabled until UI_Scroll
                    // decides they are visible.
                    F = CountryRankObj.CreateObj<CountryRankObj>(m_Layout, m_PreCountryRankObj);
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.transform.localPosition = F.m_Position;
                    F.ObjShow(true);
                }
                else
                {
                    F = F.Copy();
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.enabled = false;
                }
                F.ThisWeek = protocol.this_week;
                F.SetData(protocol.ranks[index]);
                m_Objs.Add(F);
                // The header rank is the rank of the entry whose country matches the player's
                // country. If no entry matches, it stays 0 and is shown as "--".
                if (protocol.ranks[index].country == GData.g_PlayerData.GetAccountData.country)
                    rank = protocol.ranks[index].rank;
            }
        }
        // Runs the visibility pass once at the current scroll position, so the visible rows are
        // refreshed without waiting for a scroll event.
        UI_Scroll(m_Scroll.normalizedPosition);
        SetCurrentRank(rank);
    }

    public void SetData(M2C_RankPlayer protocol)
    {
        if (this == null)
            return;
        m_Objs.Clear();
        foreach (Transform T in m_Layout)
            Destroy(T.gameObject);
        m_Layout.sizeDelta = new Vector2(0, 94 * protocol.ranks.Length);
        for (int i = 0; i < 5; i++)
        {
            PlayerRankObj F = null;
            for (int j = 0; ; j++)
            {
                int index = j * 5 + i;
                if (index >= protocol.ranks.Length)
                    break;
                if (F == null)
                {
                    F = PlayerRankObj.CreateObj<PlayerRankObj>(m_Layout, m_PrePlayerRankObj);
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.transform.localPosition = F.m_Position;
                    F.ObjShow(true);
                }
                else
                {
                    F = F.Copy();
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.enabled = false;
                }
                F.ThisWeek = protocol.this_week;
                F.SetData(protocol.ranks[index]);
                m_Objs.Add(F);
            }
        }
        UI_Scroll(m_Scroll.normalizedPosition);
        // The player's own rank comes straight from the protocol rather than from scanning the
        // entries.
        SetCurrentRank(protocol.rank);
    }

    public void SetData(M2C_RankFriend protocol)
    {
        if (this == null)
            return;
        m_Objs.Clear();
        foreach (Transform T in m_Layout)
            Destroy(T.gameObject);
        int rank = 0;
        m_Layout.sizeDelta = new Vector2(0, 94 * protocol.ranks.Length);
        for (int i = 0; i < 5; i++)
        {
            PlayerRankObj F = null;
            for (int j = 0; ; j++)
            {
                int index = j * 5 + i;
                if (index >= protocol.ranks.Length)
                    break;
                if (F == null)
                {
                    F = PlayerRankObj.CreateObj<PlayerRankObj>(m_Layout, m_PrePlayerRankObj);
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.transform.localPosition = F.m_Position;
                    F.ObjShow(true);
                }
                else
                {
                    F = F.Copy();
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.enabled = false;
                }
                F.ThisWeek = protocol.this_week;
                F.SetData(protocol.ranks[index]);
                m_Objs.Add(F);
                // The player's own entry is found by account id. Its this_rank or last_rank is
                // used to match the week the protocol was built for.
                if (protocol.ranks[index].aid == GData.g_PlayerData.GetAccountData.aid)
                    rank = protocol.this_week ? protocol.ranks[index].this_rank : protocol.ranks[index].last_rank;
            }
        }
        UI_Scroll(m_Scroll.normalizedPosition);
        SetCurrentRank(rank);
    }

    public void SetData(M2C_RankIrairabou protocol)
    {
        if (this == null)
            return;
        m_Objs.Clear();
        foreach (Transform T in m_Layout)
            Destroy(T.gameObject);
        m_Layout.sizeDelta = new Vector2(0, 94 * protocol.ranks.Length);
        for (int i = 0; i < 5; i++)
        {
            IrairabouRankObj F = null;
            for (int j = 0; ; j++)
            {
                int index = j * 5 + i;
                if (index >= protocol.ranks.Length)
                    break;
                if (F == null)
                {
                    F = IrairabouRankObj.CreateObj<IrairabouRankObj>(m_Layout, m_PreIrairabouRankObj);
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.transform.localPosition = F.m_Position;
                    F.ObjShow(true);
                }
                else
                {
                    F = F.Copy();
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.enabled = false;
                }
                // Unlike the week-based lists, activity rows get no ThisWeek flag.
                F.SetData(protocol.ranks[index]);
                m_Objs.Add(F);
            }
        }
        UI_Scroll(m_Scroll.normalizedPosition);
        SetCurrentRank(protocol.rank);
    }

    public void SetData(M2C_RankCollectCoin protocol)
    {
        if (this == null)
            return;
        m_Objs.Clear();
        foreach (Transform T in m_Layout)
            Destroy(T.gameObject);
        m_Layout.sizeDelta = new Vector2(0, 94 * protocol.ranks.Length);
        for (int i = 0; i < 5; i++)
        {
            CollectCoinRankObj F = null;
            for (int j = 0; ; j++)
            {
                int index = j * 5 + i;
                if (index >= protocol.ranks.Length)
                    break;
                if (F == null)
                {
                    F = CollectCoinRankObj.CreateObj<CollectCoinRankObj>(m_Layout, m_PreCollectCoinRankObj);
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.transform.localPosition = F.m_Position;
                    F.ObjShow(true);
                }
                else
                {
                    F = F.Copy();
                    F.m_Position = new Vector3(140, -92 - 94 * index, 0);
                    F.enabled = false;
                }
                F.SetData(protocol.ranks[index]);
                m_Objs.Add(F);
            }
        }
        UI_Scroll(m_Scroll.normalizedPosition);
        SetCurrentRank(protocol.rank);
    }

    protected void SetCurrentRank(int rank)
    {
        // Stores the rank before drawing, so RefreshTextSelf can replay it later.
        m_ShownRank = rank;
        // The Country page uses string 129, moves the rank text 50 to the right and shows the
        // player's country image. Every other page uses string 128, puts the text back at zero and
        // hides the image. A rank of 0 gives "--" on both.
        if (m_Page == Page.Country)
        {
            if (rank == 0)
                m_CurrentRank.GetString(129, "--");
            else
                m_CurrentRank.GetString(129, rank);
            m_CurrentRank.transform.localPosition = Vector3.right * 50;
            m_CurrentCountry.GetCountry(GData.g_PlayerData.GetAccountData.country);
            m_CurrentCountry.enabled = true;
        }
        else
        {
            if (rank == 0)
                m_CurrentRank.GetString(128, "--");
            else
                m_CurrentRank.GetString(128, rank);
            m_CurrentRank.transform.localPosition = Vector3.zero;
            m_CurrentCountry.enabled = false;
        }
    }

    /// <summary>
    /// Each page and week pair has its own cache field. Data is reused while GetTime() is before
    /// its expire time; otherwise a request is built. The Activity page matches no branch here, so
    /// send stays null and nothing happens.
    /// </summary>
    protected IEnumerator LoadOrRequestData(Page page, bool this_week)
    {
        ProtocolData send = null;
        if (page == Page.Country && this_week)
        {
            if (GData.g_PlayerData.m_RankCountryThisWeek != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankCountryThisWeek.expire)
                SetData(GData.g_PlayerData.m_RankCountryThisWeek);
            else
                send = new C2M_RankCountry() { this_week = this_week };
        }
        else if (page == Page.Country && !this_week)
        {
            if (GData.g_PlayerData.m_RankCountryLastWeek != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankCountryLastWeek.expire)
                SetData(GData.g_PlayerData.m_RankCountryLastWeek);
            else
                send = new C2M_RankCountry() { this_week = this_week };
        }
        else if (page == Page.Player && this_week)
        {
            if (GData.g_PlayerData.m_RankPlayerThisWeek != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankPlayerThisWeek.expire)
                SetData(GData.g_PlayerData.m_RankPlayerThisWeek);
            else
                send = new C2M_RankPlayer() { aid = GData.g_PlayerData.GetAccountData.aid, this_week = this_week };
        }
        else if (page == Page.Player && !this_week)
        {
            if (GData.g_PlayerData.m_RankPlayerLastWeek != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankPlayerLastWeek.expire)
                SetData(GData.g_PlayerData.m_RankPlayerLastWeek);
            else
                send = new C2M_RankPlayer() { aid = GData.g_PlayerData.GetAccountData.aid, this_week = this_week };
        }
        else if (page == Page.Friend && this_week)
        {
            // When logged in to Facebook, the friend request carries the current access token and
            // the account's fb_uid. Otherwise both are sent as empty strings and only the account
            // id identifies the player.
            if (GData.g_PlayerData.m_RankFriendThisWeek != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankFriendThisWeek.expire)
                SetData(GData.g_PlayerData.m_RankFriendThisWeek);
            else if (FB.IsLoggedIn)
                send = new C2M_RankFriend()
                {
                    this_week = this_week,
                    aid = GData.g_PlayerData.GetAccountData.aid,
                    token = AccessToken.CurrentAccessToken.TokenString,
                    fb_uid = GData.g_PlayerData.GetAccountData.fb_uid,
                };
            else
                send = new C2M_RankFriend()
                {
                    this_week = this_week,
                    aid = GData.g_PlayerData.GetAccountData.aid,
                    token = String.Empty,
                    fb_uid = String.Empty,
                };
        }
        else if (page == Page.Friend && !this_week)
        {
            if (GData.g_PlayerData.m_RankFriendLastWeek != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankFriendLastWeek.expire)
                SetData(GData.g_PlayerData.m_RankFriendLastWeek);
            else if (FB.IsLoggedIn)
                send = new C2M_RankFriend()
                {
                    this_week = this_week,
                    aid = GData.g_PlayerData.GetAccountData.aid,
                    token = AccessToken.CurrentAccessToken.TokenString,
                    fb_uid = GData.g_PlayerData.GetAccountData.fb_uid,
                };
            else
                send = new C2M_RankFriend()
                {
                    this_week = this_week,
                    aid = GData.g_PlayerData.GetAccountData.aid,
                    token = String.Empty,
                    fb_uid = String.Empty,
                };
        }

        // A null request means cached data was already shown, so there is nothing to wait for.
        if (send == null)
            yield break;

        // The start time uses real time, so the 10-second wait below is not affected by the game
        // time scale.
        float now = Time.realtimeSinceStartup;
        // Clears the cache field for this page and week before sending. The wait loop then treats
        // the field becoming non-null again as the reply; this class never sets it itself.
        if (page == Page.Country && this_week)
            GData.g_PlayerData.m_RankCountryThisWeek = null;
        else if (page == Page.Country && !this_week)
            GData.g_PlayerData.m_RankCountryLastWeek = null;
        else if (page == Page.Player && this_week)
            GData.g_PlayerData.m_RankPlayerThisWeek = null;
        else if (page == Page.Player && !this_week)
            GData.g_PlayerData.m_RankPlayerLastWeek = null;
        else if (page == Page.Friend && this_week)
            GData.g_PlayerData.m_RankFriendThisWeek = null;
        else if (page == Page.Friend && !this_week)
            GData.g_PlayerData.m_RankFriendLastWeek = null;
        NetworkResult result = NetworkTask.ConnMain.Send(send);
        // Creates the loading window if none exists, then shows it; it stays up until a failure
        // path below destroys it.
        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        while (result.state == NetworkResult.State.Processing)
            yield return null;
        // On a send failure the list is rebuilt empty, the loading window is destroyed and tip 7
        // is shown.
        if (result.state == NetworkResult.State.Failed)
        {
            if (page == Page.Country)
                SetData(new M2C_RankCountry());
            else if (page == Page.Player)
                SetData(new M2C_RankPlayer());
            else if (page == Page.Friend)
                SetData(new M2C_RankPlayer());
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(7u.GetString());
            yield break;
        }
        // Waits at most 10 seconds of real time, counted from before the send, for the cache field
        // to be filled. If it is still null, the list is emptied, the loading window closed and
        // tip 7 shown. If it arrives, the coroutine ends without building rows or closing the
        // loading window itself.
        if (page == Page.Country && this_week)
        {
            while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankCountryThisWeek == null)
                yield return null;
            if (GData.g_PlayerData.m_RankCountryThisWeek == null)
            {
                SetData(new M2C_RankCountry());
                GeneralWnd<LoadingWnd>.DestroyWnd();
                TipWnd.Create(7u.GetString());
                yield break;
            }
        }
        else if (page == Page.Country && !this_week)
        {
            while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankCountryLastWeek == null)
                yield return null;
            if (GData.g_PlayerData.m_RankCountryLastWeek == null)
            {
                SetData(new M2C_RankCountry());
                GeneralWnd<LoadingWnd>.DestroyWnd();
                TipWnd.Create(7u.GetString());
                yield break;
            }
        }
        else if (page == Page.Player && this_week)
        {
            while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankPlayerThisWeek == null)
                yield return null;
            if (GData.g_PlayerData.m_RankPlayerThisWeek == null)
            {
                SetData(new M2C_RankPlayer());
                GeneralWnd<LoadingWnd>.DestroyWnd();
                TipWnd.Create(7u.GetString());
                yield break;
            }
        }
        else if (page == Page.Player && !this_week)
        {
            while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankPlayerLastWeek == null)
                yield return null;
            if (GData.g_PlayerData.m_RankPlayerLastWeek == null)
            {
                SetData(new M2C_RankPlayer());
                GeneralWnd<LoadingWnd>.DestroyWnd();
                TipWnd.Create(7u.GetString());
                yield break;
            }
        }
        else if (page == Page.Friend && this_week)
        {
            while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankFriendThisWeek == null)
                yield return null;
            if (GData.g_PlayerData.m_RankFriendThisWeek == null)
            {
                SetData(new M2C_RankFriend());
                GeneralWnd<LoadingWnd>.DestroyWnd();
                TipWnd.Create(7u.GetString());
                yield break;
            }
        }
        else if (page == Page.Friend && !this_week)
        {
            while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankFriendLastWeek == null)
                yield return null;
            if (GData.g_PlayerData.m_RankFriendLastWeek == null)
            {
                SetData(new M2C_RankFriend());
                GeneralWnd<LoadingWnd>.DestroyWnd();
                TipWnd.Create(7u.GetString());
                yield break;
            }
        }
    }

    /// <summary>
    /// Same flow as LoadOrRequestData for the single Irairabou ranking: reuse it while unexpired,
    /// otherwise clear it, send with the account id, show the loading window, then wait for the
    /// send and up to 10 seconds for the field to be filled.
    /// </summary>
    protected IEnumerator LoadOrRequestIrairabou()
    {
        if (GData.g_PlayerData.m_RankIrairabou != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankIrairabou.expire)
        {
            SetData(GData.g_PlayerData.m_RankIrairabou);
            yield break;
        }

        float now = Time.realtimeSinceStartup;
        GData.g_PlayerData.m_RankIrairabou = null;
        C2M_RankIrairabou send = new C2M_RankIrairabou();
        send.aid = GData.g_PlayerData.GetAccountData.aid;
        NetworkResult result = NetworkTask.ConnMain.Send(send);
        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        while (result.state == NetworkResult.State.Processing)
            yield return null;
        if (result.state == NetworkResult.State.Failed)
        {
            // The field was cleared before sending, so this shows an empty list unless the data
            // arrived while the send was still processing.
            SetData(GData.g_PlayerData.m_RankIrairabou ?? new M2C_RankIrairabou());
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(7u.GetString());
            yield break;
        }
        while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankIrairabou == null)
            yield return null;
        if (GData.g_PlayerData.m_RankIrairabou == null)
        {
            SetData(new M2C_RankIrairabou());
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(7u.GetString());
            yield break;
        }
    }

    /// <summary>
    /// Same flow as LoadOrRequestIrairabou, but for the CollectCoin cache field and request.
    /// </summary>
    protected IEnumerator LoadOrRequestCollectCoin()
    {
        if (GData.g_PlayerData.m_RankCollectCoin != null &&
            GData.g_PlayerData.GetTime() < GData.g_PlayerData.m_RankCollectCoin.expire)
        {
            SetData(GData.g_PlayerData.m_RankCollectCoin);
            yield break;
        }

        float now = Time.realtimeSinceStartup;
        GData.g_PlayerData.m_RankCollectCoin = null;
        C2M_RankCollectCoin send = new C2M_RankCollectCoin();
        send.aid = GData.g_PlayerData.GetAccountData.aid;
        NetworkResult result = NetworkTask.ConnMain.Send(send);
        if (GeneralWnd<LoadingWnd>.g_Self == null)
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        while (result.state == NetworkResult.State.Processing)
            yield return null;
        if (result.state == NetworkResult.State.Failed)
        {
            SetData(GData.g_PlayerData.m_RankCollectCoin ?? new M2C_RankCollectCoin());
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(7u.GetString());
            yield break;
        }
        while (Time.realtimeSinceStartup - now < 10f && GData.g_PlayerData.m_RankCollectCoin == null)
            yield return null;
        if (GData.g_PlayerData.m_RankCollectCoin == null)
        {
            SetData(new M2C_RankCollectCoin());
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(7u.GetString());
            yield break;
        }
    }

    /// <summary>
    /// Counts down to midnight at the start of the next Sunday by game time (DayOfWeek puts Sunday
    /// at 0). On Wednesday at 15:30, it adds 4 days to midnight and gets 3 days 8 h 30 min. On a
    /// Sunday it targets the following Sunday, 7 days ahead of that midnight.
    /// </summary>
    protected void SetDeadline()
    {
        DateTime now = GData.g_PlayerData.GetTime();
        DateTime end = now.Date.AddDays(7 - (int)now.DayOfWeek);
        int seconds = (int)(end - now).TotalSeconds;
        if (seconds < 0)
            seconds = 0;
        // Splits the seconds into days, hours, minutes and seconds for string 127. For example,
        // 289800 gives 3, 8, 30, 0.
        m_Deadline.GetString(127, seconds / (24 * 60 * 60), seconds % (24 * 60 * 60) / (60 * 60), seconds % (60 * 60) / 60, seconds % 60);
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_Title.GetString(120);
        m_FriendBtn.GetComponentInChildren<Text>().GetString(121);
        m_PlayerBtn.GetComponentInChildren<Text>().GetString(122);
        m_CountryBtn.GetComponentInChildren<Text>().GetString(123);
        m_ActivityBtn.GetComponentInChildren<Text>().GetString(231);
        m_ThisWeekBtn.GetComponentInChildren<Text>().GetString(125);
        m_LastWeekBtn.GetComponentInChildren<Text>().GetString(126);
        bool b = false;
        // A null result from _STAGE_.First counts as no matching stage. The mode button then keeps
        // its text, and the Activity tab is shown only if at least one of the two stages exists.
        var stage = _STAGE_.First((data) => { return data.m_Mode == B2C_CreateBattle.Mode.Irairabou; });
        if (stage != null)
        {
            // The button shows the stage's name for the current language instead of a string id.
            m_IrairabouBtn.GetComponentInChildren<Text>().text = stage.name[GameMainObj.GetLanguage];
            b = true;
        }
        stage = _STAGE_.First((data) => { return data.m_Mode == B2C_CreateBattle.Mode.CollectCoin; });
        if (stage != null)
        {
            m_CollectCoinBtn.GetComponentInChildren<Text>().text = stage.name[GameMainObj.GetLanguage];
            b = true;
        }
        m_ActivityBtn.gameObject.SetActive(b);

        // Redraws the rank text for the current page, which shows "--" before any data has loaded.
        SetCurrentRank(m_ShownRank);
        SetDeadline();
    }

    /// <summary>
    /// Refreshes the countdown every frame. The base Update is not called.
    /// </summary>
    protected override void Update()
    {
        SetDeadline();
    }

    /// <summary>
    /// Destroys the gray materials this window created, then disconnects the main network
    /// connection whenever the window goes away.
    /// </summary>
    protected void OnDestroy()
    {
        foreach (var G in m_GrayMats.Values)
            Destroy(G);
        NetworkTask.ConnMain.Disconnect();
    }

    public void UI_Close()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }

    public void UI_FriendBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(Page.Friend);
    }

    public void UI_PlayerBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(Page.Player);
    }

    public void UI_CountryBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(Page.Country);
    }

    public void UI_ActivityBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangePage(Page.Activity);
    }

    public void UI_ThisWeekBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangeWeek(true);
    }

    public void UI_LastWeekBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangeWeek(false);
    }

    public void UI_IrairabouBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangeActivity(B2C_CreateBattle.Mode.Irairabou);
    }

    public void UI_CollectCoinBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        ChangeActivity(B2C_CreateBattle.Mode.CollectCoin);
    }

    protected override void IniTransform()
    {
        base.IniTransform();
        // Sets the window's z to -1000 after the base transform setup.
        transform.position = new Vector3(0f, 0f, -1000f);
    }
}
