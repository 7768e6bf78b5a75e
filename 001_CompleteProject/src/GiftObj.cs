/*
 * Renders one gift row with a title, a remaining-time label refreshed every ten seconds, and
 * reward icons from four slots. Its button sends a claim request for the gift's uid. Each slot
 * reads type_N to pick a coin, character or ticket icon, and reads num_N or xid_N for its
 * contents. A type that matches no case adds nothing. Each SetData call adds icons again and
 * starts another timer, so it is meant to run once per row.
 */
using UnityEngine;
using System.Collections;
using System;
using Jalbevo;
using UnityEngine.UI;
using TMPro;

public class GiftObj : GeneralObj
{
    public Text m_Title;
    public Text m_Time;
    public Text m_GetText;
    public HorizontalLayoutGroup m_HorLayout;

    public GiftCoinObj m_PreGiftCoinObj;
    public GiftCharObj m_PreGiftCharObj;
    public GiftTicketObj m_PreGiftTicketObj;

    /// <summary>
    /// The gift uid from SetData, sent in the claim request.
    /// </summary>
    long UID { get; set; }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        BantimeTool.GetString(m_GetText, 118);
    }

    public void SetData(DB_GIFT_DATA data)
    {
        UID = (long)data.uid;
        BantimeTool.GetString(m_Title, data.title, data.friend_sender);
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        StartCoroutine(RefreshTime(data));

        switch ((GIFT_TYPE)data.type_1)
        {
            // Both currency types share the coin icon and show num_1 cast to int.
            case GIFT_TYPE.GET_GOLD:
            case GIFT_TYPE.GET_EVOL_GEM:
                {
                    var coinObj = CreateObj<GiftCoinObj>(m_HorLayout.transform, m_PreGiftCoinObj);
                    coinObj.SetData((int)data.num_1);
                    coinObj.ObjShow();
                }
                break;
            // Character slots use xid_1 for the head and ignore num_1.
            case GIFT_TYPE.GET_CHARACTER:
                {
                    var charObj = CreateObj<GiftCharObj>(m_HorLayout.transform, m_PreGiftCharObj);
                    charObj.SetData(data.xid_1);
                    charObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_SKATE_TICKET:
                {
                    var ticketObg = CreateObj<GiftTicketObj>(m_HorLayout.transform, m_PreGiftTicketObj);
                    ticketObg.SetData((int)data.num_1);
                    ticketObg.ObjShow();
                }
                break;
        }

        // The remaining three switches repeat the first for slots 2 to 4, each with its own type,
        // num and xid fields.
        switch ((GIFT_TYPE)data.type_2)
        {
            case GIFT_TYPE.GET_GOLD:
            case GIFT_TYPE.GET_EVOL_GEM:
                {
                    var coinObj = CreateObj<GiftCoinObj>(m_HorLayout.transform, m_PreGiftCoinObj);
                    coinObj.SetData((int)data.num_2);
                    coinObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_CHARACTER:
                {
                    var charObj = CreateObj<GiftCharObj>(m_HorLayout.transform, m_PreGiftCharObj);
                    charObj.SetData(data.xid_2);
                    charObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_SKATE_TICKET:
                {
                    var ticketObg = CreateObj<GiftTicketObj>(m_HorLayout.transform, m_PreGiftTicketObj);
                    ticketObg.SetData((int)data.num_2);
                    ticketObg.ObjShow();
                }
                break;
        }

        switch ((GIFT_TYPE)data.type_3)
        {
            case GIFT_TYPE.GET_GOLD:
            case GIFT_TYPE.GET_EVOL_GEM:
                {
                    var coinObj = CreateObj<GiftCoinObj>(m_HorLayout.transform, m_PreGiftCoinObj);
                    coinObj.SetData((int)data.num_3);
                    coinObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_CHARACTER:
                {
                    var charObj = CreateObj<GiftCharObj>(m_HorLayout.transform, m_PreGiftCharObj);
                    charObj.SetData(data.xid_3);
                    charObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_SKATE_TICKET:
                {
                    var ticketObg = CreateObj<GiftTicketObj>(m_HorLayout.transform, m_PreGiftTicketObj);
                    ticketObg.SetData((int)data.num_3);
                    ticketObg.ObjShow();
                }
                break;
        }

        switch ((GIFT_TYPE)data.type_4)
        {
            case GIFT_TYPE.GET_GOLD:
            case GIFT_TYPE.GET_EVOL_GEM:
                {
                    var coinObj = CreateObj<GiftCoinObj>(m_HorLayout.transform, m_PreGiftCoinObj);
                    coinObj.SetData((int)data.num_4);
                    coinObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_CHARACTER:
                {
                    var charObj = CreateObj<GiftCharObj>(m_HorLayout.transform, m_PreGiftCharObj);
                    charObj.SetData(data.xid_4);
                    charObj.ObjShow();
                }
                break;
            case GIFT_TYPE.GET_SKATE_TICKET:
                {
                    var ticketObg = CreateObj<GiftTicketObj>(m_HorLayout.transform, m_PreGiftTicketObj);
                    ticketObg.SetData((int)data.num_4);
                    ticketObg.ObjShow();
                }
                break;
        }
    }

    /// <summary>
    /// Loops as long as the object lives; Unity stops it when the GameObject is disabled or
    /// destroyed.
    /// </summary>
    IEnumerator RefreshTime(DB_GIFT_DATA data)
    {
        while (true)
        {
            // Remaining time as a TimeSpan, recomputed each pass from the player's current time.
            var time = data.time - GData.g_PlayerData.GetTime();

            // Resets the label to string 151 before appending, so text does not pile up across
            // passes.
            BantimeTool.GetString(m_Time, 151);
            m_Time.text += "  ";

            // Units change at ten days and at ten hours, with values truncated. For example, 12
            // days 3 hours shows 12 with string 152, and 77 hours shows 77 with 154. 5 hours 30
            // minutes shows 330 with 153, and zero or past time shows "--".
            if (time.Ticks <= 0)
                m_Time.text += "--";
            else if (time.Ticks >= TimeSpan.TicksPerDay * 10)
                m_Time.text += BantimeTool.GetString(152, (int)time.TotalDays);
            else if (time.Ticks >= TimeSpan.TicksPerHour * 10)
                m_Time.text += BantimeTool.GetString(154, (int)time.TotalHours);
            else
                m_Time.text += BantimeTool.GetString(153, (int)time.TotalMinutes);

            // With ten seconds between updates, the shown value can lag by up to that much.
            yield return new WaitForSeconds(10f);
        }
    }

    public void UI_GetBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        StartCoroutine(SendGetGift());
    }

    IEnumerator SendGetGift()
    {
        var send = new C2B_GetGift();
        send.uid = UID;

        // The request goes out before the loading window is shown; the loop then polls the result
        // once per frame while it is Processing.
        var result = NetworkTask.ConnBypass.Send(send);
        if (LoadingWnd.g_Self == null)
            LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        LoadingWnd.g_Self.ObjShow();
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        // Only the Failed state is handled here: it shows string 7 and removes the loading window.
        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(BantimeTool.GetString(7), null);
            LoadingWnd.DestroyWnd();
        }
    }
}
