/*
 * Invite window that requests the friend list on Start and fills a grid with InviteObj entries
 * when CreateFriends gets a B2C_AskFriend reply. Builds are serialised through Creating, so a
 * second reply waits until the current one finishes. Entries are added one frame apart, with the
 * grid resized and repositioned after each.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Jalbevo;
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class InviteWnd : GeneralWnd<InviteWnd>
{
    public Text m_Title;
    public Text m_AllInvite;

    public InviteObj m_PreInviteObj;

    public UIGrid m_Grid;

    /// <summary>
    /// True while a CreateObj run is adding entries.
    /// </summary>
    bool Creating { get; set; }

    protected override void Ini()
    {
        base.Ini();
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(AskFriend());
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        BantimeTool.GetString(m_Title, 14);
        BantimeTool.GetString(m_AllInvite, 15);
    }

    public void CreateFriends(B2C_AskFriend protocol)
    {
        StartCoroutine(CreateObj(protocol));
    }

    IEnumerator CreateObj(B2C_AskFriend protocol)
    {
        while (Creating)
            yield return null;

        Creating = true;

        // An empty reply clears the flag at once so later replies are not blocked.
        if (protocol.friendData.Length <= 0)
        {
            Creating = false;
            yield break;
        }

        foreach (var data in protocol.friendData)
        {
            var obj = CreateObj<InviteObj>(m_Grid.transform, m_PreInviteObj);

            // A friend is shown as a Facebook friend when its account id appears in fbFriendAids.
            obj.SetData(data, protocol.fbFriendAids.Contains(data.tar_aid));
            obj.ObjShow();
            BantimeTool.SetSizeDelta(m_Grid);
            m_Grid.Reposition();

            yield return null;
        }

        Creating = false;
    }

    IEnumerator AskFriend()
    {
        var send = new C2B_AskFriend();
        if (FB.IsLoggedIn && PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType) == 2)//FB
            send.FBToken = AccessToken.CurrentAccessToken.TokenString;

        // The local check runs before any network call; a non-success result is reported as a note
        // and nothing is sent.
        var r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            BantimeTool.SendNote(r);
            yield break;
        }

        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        // Only failure is handled here; entries are added through CreateFriends.
        if (result.state == NetworkResult.State.Failed)
            TipWnd.Create(BantimeTool.GetString(7), null);
    }

    public void UI_AllInvite()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        DestroyWnd();
    }

    public void UI_Close()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }

    protected override void IniTransform()
    {
        base.IniTransform();
        transform.position = new Vector3(0, 0, -1000);
    }
}
