/*
 * Runs the shop window, which lists one BuyCoinObj card per store record and acts on the one the
 * player selects. Start spawns the cards one per frame and sets Ready only after the last is
 * added, and UI_Buy ignores taps until then. The selected record id lives in NowStoreXid, where 0
 * means none. SelectObj sets it and refreshes the buy label. UI_Buy reads it and either plays a
 * rewarded video and sends an ad request to the server, or starts a store purchase through the
 * purchaser. BuyStoreCo is static, so it can send a purchase receipt to the server without an
 * instance of the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Jalbevo;
using Jalbevo.Local;

public class BuyCoinWnd : GeneralWnd<BuyCoinWnd>
{
    //標題
    public Text m_Title;

    //購買按鈕內容
    public Text m_BuyText;

    //左邊箭頭提示
    public GameObject m_LeftArrow;

    //右邊箭頭提示
    public GameObject m_RightArrow;

    //向右推
    public HorizontalLayoutGroup m_Content;

    //物件用
    public RectTransform m_ContentRect;

    //可視部分
    public RectTransform m_ScrollViewtRect;

    //進度條
    public Scrollbar m_ScrollBar;

    //預置物件
    public BuyCoinObj m_PreBuyCoinObj;

    /// <summary>
    /// Cards keyed by store record id; Dictionary.Add throws if two records share an id.
    /// </summary>
    private Dictionary<uint, BuyCoinObj> m_Objs = new Dictionary<uint, BuyCoinObj>();

    protected override void Ini()
    {
        base.Ini();
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(CreateObj());
    }

    private IEnumerator CreateObj()
    {
        foreach (var store in XmlData<uint, _STORE_>.All)
        {
            var amgr = Instantiate(m_PreBuyCoinObj);
            amgr.transform.SetParent(m_Content.transform, false);

            amgr.SetData(store);

            m_Objs.Add(store.id, amgr);
            // Yielding after each card spreads instantiation over frames instead of spawning the
            // whole list in one.
            yield return null;
        }

        Ready = true;
        yield break;
    }

    /// <summary>
    /// Clearing the selection before refreshing the cards matches their state, since each card's
    /// SetData ends with SetSelect(false).
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        //沒有選取商品
        NowStoreXid = 0;

        RefreshTextSelf();

        foreach (var obj in m_Objs.Values)
        {
            obj.Refresh();
        }
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();

        //商店
        BantimeTool.GetString(m_Title, 136);


        //如果是廣告 顯示建立免費
        var xml = XmlData<uint, _STORE_>.GetData(NowStoreXid);
        if (xml != null && xml.type == _STORE_.TYPE.Ad)
        {
            //建立免費
            BantimeTool.GetString(m_BuyText, 140);
        }
        else
        {
            //購買
            BantimeTool.GetString(m_BuyText, 137);
        }
    }

    //紀錄目前選擇的商品
    private uint NowStoreXid { get; set; }

    private bool Ready { get; set; }

    protected override void Update()
    {
        base.Update();

        // When the content fits inside the viewport there is nothing to scroll, so neither arrow
        // shows.
        if (m_ContentRect.sizeDelta.x <= m_ScrollViewtRect.sizeDelta.x)
        {
            m_LeftArrow.SetActive(false);
            m_RightArrow.SetActive(false);
            return;
        }


        // Scrollbar value 0 is the left end and 1 the right end. For example, with content 1200
        // wide, a viewport 800 wide and value 0.5, both arrows show.
        if (m_ScrollBar.value <= 0)
        {
            m_LeftArrow.SetActive(false);
            m_RightArrow.SetActive(true);
            return;
        }

        if (m_ScrollBar.value >= 1)
        {
            m_LeftArrow.SetActive(true);
            m_RightArrow.SetActive(false);
            return;
        }

        m_LeftArrow.SetActive(true);
        m_RightArrow.SetActive(true);
    }

    public void SelectObj(uint xid)
    {
        // If no card has the given id, NowStoreXid stays 0 and every card ends unselected.
        NowStoreXid = 0;
        foreach (var keyval in m_Objs)
        {
            if (keyval.Key == xid)
            {
                NowStoreXid = xid;
                keyval.Value.SetSelect(true);
            }
            else
            {
                keyval.Value.SetSelect(false);
            }
        }

        RefreshTextSelf();
    }

    public void UI_Buy()
    {
        // Buying is refused until all cards exist, so taps during loading make no sound and do
        // nothing.
        if (!Ready)
        {
            return;
        }

        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        var xml = XmlData<uint, _STORE_>.GetData(NowStoreXid);
        // A null record means nothing is selected or the selected id has no store record.
        if (xml == null)
        {
            //沒商品
            TipWnd.Create(BantimeTool.GetString(141), null);
            return;
        }
        
        //廣告
        if (xml.type == _STORE_.TYPE.Ad)
        {
            StartCoroutine(AdStoreCo());
            return;
        }

        //購買金錢
        if (xml.type == _STORE_.TYPE.Coin || xml.type == _STORE_.TYPE.Ticket)
        {
            // The purchaser receives the store record id as its product id string.
            GameMainObj.g_Purchaser.BuyProductID(NowStoreXid.ToString());
            return;
        }

        // Any other record type is reported as a store type error.
        BantimeTool.SendNote(RESULT.BUY_STORE_TYPE_ERROR);
    }

    //商店廣告購買
    private IEnumerator AdStoreCo()
    {
        //影片還未準備
        if (Advertisement.IsReady("rewardedVideo") == false)
        {
            TipWnd.Create(BantimeTool.GetString(91), null);
            yield break;
        }


        var send = new C2B_AdStore();
        send.xid = NowStoreXid;

        //檢查現在是否可以廣告
        RESULT rr = CheckActionTask.Check(GData.g_PlayerData, send);
        if (rr != RESULT.OK)
        {
            BantimeTool.SendNote(rr);
            yield break;
        }

        bool bFin = false;
        ShowResult result = ShowResult.Failed;
        var options = new ShowOptions();
        // The callback only records the outcome; the coroutine polls bFin once per frame until the
        // ad finishes.
        options.resultCallback = r =>
        {
            bFin = true;
            result = r;
        };

        Advertisement.Show("rewardedVideo", options);
        while (!bFin)
        {
            yield return null;
        }

        //播完影片了

        //取消
        if (result == ShowResult.Skipped)
        {
            TipWnd.Create(BantimeTool.GetString(92), null);
            yield break;
        }

        //發生錯誤中斷
        if (result == ShowResult.Failed)
        {
            TipWnd.Create(BantimeTool.GetString(93), null);
            yield break;
        }

        //成功
        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            // The loading window is created if none exists, then shown for the length of the
            // server request.
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);


        var network = NetworkTask.ConnBypass.Send(send);
        // The network result is polled each frame until it leaves the Processing state.
        while (network.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        //網路不穩定
        if (network.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(BantimeTool.GetString(7));
        }

        // The loading window is removed after the request, whether it succeeded or failed.
        GeneralWnd<LoadingWnd>.DestroyWnd();

        //之後不特別刷新商城  為了解決有動態廣告 不處理
        yield break;
    }

    //送出內購憑證
    public static IEnumerator BuyStoreCo(string id, string transactionID, string receipt)
    {
        var send = new C2B_BuyStoreGoogle();
        send.transaction_id = receipt;
        // If the id does not parse, TryParse leaves xid as 0.
        uint.TryParse(id, out send.xid);


        //檢查是否有不允許的情況
        var rr = CheckActionTask.Check(GData.g_PlayerData, send);
        if (rr != RESULT.OK)
        {
            BantimeTool.SendNote(rr);
            yield break;
        }

        //送出購買
        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);



        var network = NetworkTask.ConnBypass.Send(send);
        while (network.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        //網路不穩定
        if (network.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(7));
        }
    }

    /// <summary>
    /// UI事件中的返回離開
    /// </summary>
    public void UI_Close()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }
}
