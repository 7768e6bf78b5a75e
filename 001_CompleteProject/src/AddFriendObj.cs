/*
 * Shows one candidate player as a row in the add-friend list and lets the user invite them or open
 * their details. SetData looks the name up among the player's friend info records. A match fills
 * in the picture fields and chooses between the invite button and the pending label; no match
 * shows only the name. The displayed name is what the invite request and the info window read
 * back, so SetData must run before either button is used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class AddFriendObj : GeneralObj
{
    public Text m_Inviting;
    public Text m_InviteText;
    public Text m_PlayerName;
    public Image m_Flag;
    public Image m_Class;
    public Image m_Head;
    public GameObject m_InviteBtn;

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        TalvoviaTool.GetString(m_InviteText, 113);
        TalvoviaTool.GetString(m_Inviting, 182);
    }

    public void SetData(string name)
    {
        // Linear search by exact name: the first matching record wins, and data stays null when
        // none matches.
        DB_FRIEND_INFO_DATA data = null;
        foreach (var tr in GData.g_PlayerData.GetFriendInfoDatas())
        {
            if (tr.name == name)
            {
                data = tr;
                break;
            }
        }

        if (data != null)
        {
            m_PlayerName.text = data.name;
            m_Head.gameObject.SetActive(true);
            m_Flag.gameObject.SetActive(true);
            m_Class.gameObject.SetActive(true);
            TalvoviaTool.GetCountry(m_Flag, data.country);
            TalvoviaTool.GetClass(m_Class, data.ClassData.index);
            TalvoviaTool.GetHead(m_Head, data.play_character);

            // An invite is pending when any invite record's get_aid equals this player's aid.
            // Example: an invite with get_aid 1001 and data.aid 1001 gives b true, so the invite
            // button hides and the pending label shows.
            bool b = GData.g_PlayerData.GetFriendInviteDatas().Where(invite => invite.get_aid == data.aid).Count() > 0;
            m_InviteBtn.SetActive(!b);
            m_Inviting.gameObject.SetActive(b);
        }
        else
        {
            // Without a record the raw name is still shown so the row can be invited; the invite
            // button and pending label keep whatever state they had.
            m_PlayerName.text = name;
            m_Head.gameObject.SetActive(false);
            m_Flag.gameObject.SetActive(false);
            m_Class.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A failed local check shows a note and stops before any loading window appears. A network
    /// failure removes the loading window and shows a tip.
    /// </summary>
    private IEnumerator InviteCo()
    {
        C2B_Invite send = new C2B_Invite();
        send.name = m_PlayerName.text;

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

    public void UI_Invite()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The prompt is string 195 with the displayed name as {0}, and the invite starts only when
        // the user confirms.
        YesNoWnd.Create(
            string.Format(TalvoviaTool.GetString(195), m_PlayerName.text),
            () => StartCoroutine(InviteCo()),
            null
        );
    }

    public void UI_ShowInfo()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        GeneralWnd<FriendInfoWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/FriendWnd/FriendInfoWnd");
        GeneralWnd<FriendInfoWnd>.g_Self.SetData(m_PlayerName.text);
        GeneralWnd<FriendInfoWnd>.g_Self.ObjShow(true);
    }
}
