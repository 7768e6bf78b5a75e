/*
 * A list row for one friend invite, either received by or sent from the local account. SetData
 * stores the invite, works out which side the local account is on, and fills the other party's
 * name, flag, class and head. Update redraws the countdown to the invite's time each frame. The OK
 * and cancel buttons confirm through a YesNoWnd and then run a coroutine. Each coroutine checks
 * the request locally, shows the loading window, sends the request by the invite's uid and waits
 * on the network result.
 */
using Jalbevo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendInviteObj : GeneralObj
{
    public Text m_Text;
    public Text m_OkText;
    public Text m_CancelText;

    public Text m_PlayerName;
    public Text m_Time;

    public Image m_Flag;
    public Image m_Class;
    public Image m_Head;

    public GameObject m_OKBtn;
    /// <summary>
    /// True when the local account is the receiver; this decides the prompt texts, the OK button
    /// and which aid is looked up.
    /// </summary>
    public bool IsGetInvite { get; private set; }
    public DB_FRIEND_INVITE_DATA InviteData { get; private set; }

    /// <summary>
    /// Set from SetData; when false the class and head stay hidden and UI_ShowInfo opens nothing.
    /// </summary>
    private bool ShowInfo { get; set; }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_OkText.GetString(184);
        m_CancelText.GetString(3);
    }

    protected override void Update()
    {
        base.Update();
        if (InviteData != null)
        {
            // The remaining time until InviteData.time, in local clock time.
            TimeSpan span = InviteData.time - DateTime.Now;
            if (span.Ticks > 0)
            {
                // Hours use TotalHours, so they can pass 24: 27 h 5 min 3 s shows as "27:05:03".
                // Once the time has passed, the else branch shows zeros.
                m_Time.text = ((int)span.TotalHours).ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
            }
            else
            {
                m_Time.text = "00:00:00";
            }
        }
    }

    public void SetData(DB_FRIEND_INVITE_DATA data, bool showInfo)
    {
        InviteData = data;
        ShowInfo = showInfo;
        // A receiver sees the sender's info and an OK button; a sender sees the receiver's info
        // and no OK button.
        IsGetInvite = data.get_aid == GData.g_PlayerData.GetAccountData.aid;
        m_Text.GetString(IsGetInvite ? 181U : 182U);
        m_OKBtn.SetActive(IsGetInvite);
        DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(IsGetInvite ? data.send_aid : data.get_aid);

        bool hasInfo = info != null;
        if (hasInfo == true)
        {
            m_PlayerName.text = info.name;
            m_Flag.GetCountry(info.country);
            m_Class.GetClass(info.ClassData.index);
            m_Head.GetHead(info.play_character);
        }
        // Name and flag follow whether info was found, whatever showInfo is.
        m_PlayerName.gameObject.SetActive(hasInfo);
        m_Flag.gameObject.SetActive(hasInfo);

        // Class and head need both showInfo and found info.
        if (showInfo == true)
        {
            m_Class.gameObject.SetActive(hasInfo);
            m_Head.gameObject.SetActive(hasInfo);
        }
        else
        {
            m_Class.gameObject.SetActive(false);
            m_Head.gameObject.SetActive(false);
        }
    }

    public void UI_ShowInfo()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The sound plays even when the details are not opened.
        if (ShowInfo == false)
        {
            return;
        }
        GeneralWnd<FriendInfoWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/FriendWnd/FriendInfoWnd");
        // Passes the invite itself, so the window resolves the other party's info and keeps its
        // remove button hidden.
        GeneralWnd<FriendInfoWnd>.g_Self.SetData(InviteData);
        GeneralWnd<FriendInfoWnd>.g_Self.ObjShow(true);
    }


    public void UI_OKBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        YesNoWnd.Create(string.Format(BantimeTool.GetString(191), m_PlayerName.text), () =>
        {
            StartCoroutine(SendInviteOk());
        });
    }

    public void UI_CancleBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The prompt text depends on direction: one id for a received invite and another for a
        // sent one, both formatted with the shown name.
        YesNoWnd.Create(string.Format(BantimeTool.GetString(IsGetInvite ? 190U : 189), m_PlayerName.text), () =>
        {
            StartCoroutine(SendInviteCancel());
        });
    }

    private IEnumerator SendInviteOk()
    {
        C2B_AcceptInvite send = new C2B_AcceptInvite();
        send.uid = InviteData.uid;

        // Runs the local check before anything is shown; on failure it only shows a note.
        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            BantimeTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd < LoadingWnd>.g_Self.ObjShow(true);
        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;
        // Only the Failed state closes the loading window and shows a tip; on success the window
        // stays up as far as this coroutine goes.
        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(7));
        }
    }

    private IEnumerator SendInviteCancel()
    {
        C2B_CancelInvite send = new C2B_CancelInvite();
        // Uses the same invite uid whether the local account sent or received it.
        send.uid = InviteData.uid;

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            BantimeTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;
        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(7));
        }
    }
}
