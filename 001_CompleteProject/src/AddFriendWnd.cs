/*
 * Lists the players from the last battle as add-friend rows and offers three server requests:
 * invite everyone, invite the name typed into the search field, and, on opening, ask for
 * add-friend data. Rows live in m_Objs, keyed by player name. CreateNewObjs rebuilds them one per
 * frame, and Refresh rebinds each row from the name it shows. Each request coroutine follows the
 * same flow: local check, loading window, send over ConnBypass, poll until the send leaves
 * Processing, and on failure drop the loading window and show a tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class AddFriendWnd : GeneralWnd<AddFriendWnd>
{
    public Text m_Title;
    public Text m_AllInviteText;
    public Text m_SearchText;
    public Text m_Placeholder;
    public Text m_Search;

    public GridLayoutGroup m_Grid;
    public AddFriendObj m_PreAddFriendObj;

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        TalvoviaTool.GetString(m_Title, 158);
        TalvoviaTool.GetString(m_AllInviteText, 112);
        TalvoviaTool.GetString(m_SearchText, 200);
        TalvoviaTool.GetString(m_Placeholder, 201);
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each name from GetLastBattlePlayers must be
    /// distinct.
    /// </summary>
    Dictionary<string, AddFriendObj> m_Objs = new Dictionary<string, AddFriendObj>();
    /// <summary>
    /// Handle to the running build, kept so that a new build can stop the old one.
    /// </summary>
    Coroutine m_CreateObjsCo;

    bool UpdateInfo { get; set; }

    public override void Refresh()
    {
        base.Refresh();
        foreach (var tr in m_Objs.Values)
        {
            // Rebinding from the shown name picks up friend and invite changes, such as a new
            // pending invite hiding that row's invite button.
            tr.SetData(tr.m_PlayerName.text);
        }
    }

    public void CreateNewObjs()
    {
        // Stopping the earlier build first keeps two builds from filling the same dictionary at
        // once, which could add one name twice.
        if (m_CreateObjsCo != null)
            StopCoroutine(m_CreateObjsCo);
        m_CreateObjsCo = StartCoroutine(CreateObjs());
    }

    IEnumerator CreateObjs()
    {
        // Old rows are destroyed and the map cleared before rebuilding, so players from an earlier
        // list do not remain.
        foreach (var tr in m_Objs.Values)
        {
            Destroy(tr.gameObject);
        }
        m_Objs.Clear();

        foreach (var name in GData.g_PlayerData.GetLastBattlePlayers())
        {
            var obj = CreateObj<AddFriendObj>(m_Grid.transform, m_PreAddFriendObj);
            obj.SetData(name);
            obj.ObjShow(true);
            m_Objs.Add(name, obj);
            // Yielding after each row spreads creation over frames: with 10 names the list fills
            // over 10 frames.
            yield return null;
        }
    }

    protected override void Start()
    {
        base.Start();
        // When a FriendWnd exists and its UpdateAddFriend flag is false, the window asks the
        // server first and builds no rows here. In every other case, including when there is no
        // FriendWnd, it builds rows right away from local data.
        if (GeneralWnd<FriendWnd>.g_Self != null && !GeneralWnd<FriendWnd>.g_Self.UpdateAddFriend)
        {
            StartCoroutine(AskAddFriend());
        }
        else
        {
            CreateNewObjs();
        }
    }

    private IEnumerator AskAddFriend()
    {
        C2B_AskAddFriend send = new C2B_AskAddFriend();

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(TalvoviaTool.GetString(7), null);
        }
    }

    /// <summary>
    /// Same check, send and poll flow as the other requests, but the invite carries the search
    /// field text as its name, which the local check receives as typed.
    /// </summary>
    private IEnumerator SearchCo()
    {
        C2B_Invite send = new C2B_Invite();
        send.name = m_Search.text;

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(TalvoviaTool.GetString(7), null);
        }
    }

    private IEnumerator AllInviteCo()
    {
        C2B_AllInvite send = new C2B_AllInvite();

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(TalvoviaTool.GetString(7), null);
        }
    }

    public void UI_AllInvite()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        YesNoWnd.Create(
            TalvoviaTool.GetString(202),
            () => StartCoroutine(AllInviteCo()),
            null
        );
    }

    public void UI_Search()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The prompt is string 195 with the typed text as {0}, and the search request starts only
        // on confirm.
        YesNoWnd.Create(
            string.Format(TalvoviaTool.GetString(195), m_Search.text),
            () => StartCoroutine(SearchCo()),
            null
        );
    }

    public void UI_Close()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
        GeneralWnd<AddFriendWnd>.DestroyWnd();
    }
}
