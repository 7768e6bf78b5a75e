/*
 * Drives one store card in the shop list, showing either a watch-an-ad offer or an in-app purchase
 * offer for a single store record. SetData picks which panel is visible from the record type,
 * fills in coin, bonus, currency and price, and ends unselected. SetSelect swaps the background
 * and recolours every text and image between the selected and unselected palettes. The timers and
 * gradient refresh are not started directly: SetData and SetSelect only raise flags, and
 * LateUpdate turns each flag into one coroutine. Tapping the card hands the record id to the open
 * BuyCoinWnd, which then sets the selection on every card.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;
using Jalbevo.Local;

public class BuyCoinObj : GeneralObj
{
    public Image m_Bg;

    //專案圖
    public Image m_Product;

    //商品預設圖
    public Sprite m_Coin;

    //免費代幣預設圖
    public Sprite m_Ticket;

    //點擊靜用 
    public Image[] m_Images;

    //廣告看板物件
    public GameObject m_AdObj;

    //內購物件
    public GameObject m_BuyObj;

    //廣告遮罩
    public GameObject m_AdMask;

    public Text m_AdText1;
    public TextGradient m_AdText1_Gradient;

    public Text m_AdText2;

    public Text m_AdText3;

    public Text m_AdCoin;
    public TextGradient m_AdCoin_Gradient;

    public Text m_AdTime;

    public Text m_BuyText1;
    public TextGradient m_BuyText1_Gradient;

    public Text m_BuyCoin;
    public TextGradient m_BuyCoin_Gradient;

    public Text m_BuyBouns;

    public Text m_BuyCurrency;

    public Text m_BuyPrice;

    //選中背景
    public Sprite m_SelectBg;

    //非選中背景
    public Sprite m_UnselectBg;

    /// <summary>
    /// Each palette array holds the selected colour at index 0 and the unselected colour at index
    /// 1; SetSelect indexes them this way throughout.
    /// </summary>
    private readonly Color32[] ImageColor = new Color32[]{
        new Color32(255,255,255,255),
        new Color32(200,200,200,255)
    };

    private readonly Color32[] TextColorTop = new Color32[]{
        new Color32(255,230,152,255),
        new Color32(229,207,136,255)
    };

    private readonly Color32[] TextColorBot = new Color32[]{
        new Color32(212,151,25,255),
        new Color32(210,157,56,255)
    };

    private readonly Color32[] TextColorA = new Color32[]{
        new Color32(242,39,17,255),
        new Color32(196,43,25,255)
    };

    private readonly Color32[] TextColorB = new Color32[]{
        new Color32(253,255,224,255),
        new Color32(222,225,201,255)
    };

    /// <summary>
    /// 商店設定
    /// </summary>
    /// <value>The xml.</value>
    public _STORE_ StoreXml { get; private set; }

    //檢查廣告時間
    private bool NeedCheckAdTime { get; set; }

    //需要刷新改變
    private bool NeedRefreshGradient { get; set; }

    /// <summary>
    /// Re-applies the stored record, so the card rebuilds its panels and drops back to the
    /// unselected look.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        SetData(StoreXml);
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();

        //看廣告獲得代幣
        BantimeTool.GetString(m_AdText1, 69);

        //100% OFF
        BantimeTool.GetString(m_AdText2, 138);

        //FREE
        BantimeTool.GetString(m_AdText3, 139);

        RefreshBuyText();
    }

    protected void RefreshBuyText()
    {
        // RefreshTextSelf can run before SetData has stored a record, so a null record just clears
        // the label.
        if (StoreXml == null)
        {
            m_BuyText1.text = string.Empty;
            return;
        }

        if (StoreXml.type == _STORE_.TYPE.Ad || StoreXml.type == _STORE_.TYPE.Coin)
        {
            //看廣告獲得代幣
            BantimeTool.GetString(m_BuyText1, 69);
            return;
        }


        if (StoreXml.type == _STORE_.TYPE.Ticket)
        {
            //免費代幣
            BantimeTool.GetString(m_BuyText1, 268);
            return;
        }


        //不顯示
        m_BuyText1.text = string.Empty;
    }

    /// <summary>
    /// Because LateUpdate runs only while the card is active and enabled, coroutines start only
    /// then, and any number of SetData or SetSelect calls in one frame start at most one coroutine
    /// of each kind.
    /// </summary>
    private void LateUpdate()
    {
        if (NeedCheckAdTime)
        {
            NeedCheckAdTime = false;
            StartCoroutine(CheckAdTime());
        }

        if (NeedRefreshGradient)
        {
            NeedRefreshGradient = false;
            StartCoroutine(RefreshGradient());
        }
    }

    //設定物件資料
    public void SetData(_STORE_ data)
    {
        StoreXml = data;
        RefreshBuyText();

        // Only Ad, Coin and Ticket records show a panel; any other type hides both the ad and
        // purchase panels.
        switch (data.type)
        {
            //看廣告
            case _STORE_.TYPE.Ad:
                m_AdObj.SetActive(true);
                m_BuyObj.SetActive(false);
                m_AdCoin.text = data.coin.ToString();
                
                NeedCheckAdTime = true;
                break;
                
            case _STORE_.TYPE.Coin:
                m_AdObj.SetActive(false);
                m_BuyObj.SetActive(true);
                
                m_Product.sprite = m_Coin;
                m_BuyCoin.text = data.coin.ToString();
                // A non-negative bonus gets an explicit plus sign: 5 shows "+5" and 0 shows "+0",
                // while -3 keeps its own minus and shows "-3".
                m_BuyBouns.text = data.bouns >= 0 ? "+" + data.bouns : data.bouns.ToString();
                m_BuyBouns.enabled = true;

                //取得預設幣別
                m_BuyCurrency.text = GameMainObj.g_Purchaser.GetCurrencyCode(data.id);
                //取得本地化價錢
                m_BuyPrice.text = GameMainObj.g_Purchaser.GetLocalizedPrice(data.id).ToString();
                break;
            

            //免費代幣       
            case _STORE_.TYPE.Ticket:
                m_AdObj.SetActive(false);
                m_BuyObj.SetActive(true);
                
                m_Product.sprite = m_Ticket;
                m_BuyCoin.text = data.coin.ToString();
                // Ticket offers have no bonus, so the bonus text is hidden rather than cleared.
                m_BuyBouns.enabled = false;

                //取得預設幣別
                m_BuyCurrency.text = GameMainObj.g_Purchaser.GetCurrencyCode(data.id);
                //取得本地化價錢
                m_BuyPrice.text = GameMainObj.g_Purchaser.GetLocalizedPrice(data.id).ToString();
                break;
            
            //不顯示
            default:
                m_AdObj.SetActive(false);
                m_BuyObj.SetActive(false);
                break;
        }

        // Every SetData ends unselected, so the window must call SetSelect(true) again to mark a
        // card after any refresh.
        SetSelect(false);
    }

    //檢查廣告次數
    private IEnumerator CheckAdTime()
    {
        // The mask and countdown cover the ad card until the account's ad reset time passes.
        m_AdMask.SetActive(true);
        m_AdTime.gameObject.SetActive(true);

        long t;
        // Remaining time is the reset time minus the current game time, in ticks; the loop stops
        // as soon as it turns negative.
        while ((t = (GData.g_PlayerData.GetAccountData.store_ad_reset - GData.g_PlayerData.GetTime()).Ticks) >= 0)
        {
            // The tick count is formatted as a time of day, so 1 hour 30 minutes remaining shows
            // "01:30:00".
            m_AdTime.text = new System.DateTime(t).ToString("HH:mm:ss");
            // Polling every half second keeps the seconds display current without running every
            // frame.
            yield return new WaitForSeconds(0.5f);
        }

        m_AdMask.SetActive(false);
        m_AdTime.gameObject.SetActive(false);
        yield break;
    }

    /// <summary>
    /// 設定選中或非選中的GUI
    /// </summary>
    /// <param name="select">選中為true 否則給false.</param>
    public void SetSelect(bool select)
    {
        m_Bg.sprite = select ? m_SelectBg : m_UnselectBg;
        m_AdText1_Gradient.topColor = select ? TextColorTop[0] : TextColorTop[1];
        m_AdText1_Gradient.bottomColor = select ? TextColorBot[0] : TextColorBot[1];
        m_AdText2.color = select ? TextColorB[0] : TextColorB[1];
        m_AdText3.color = select ? TextColorA[0] : TextColorA[1];

        m_AdCoin_Gradient.topColor = select ? TextColorTop[0] : TextColorTop[1];
        m_AdCoin_Gradient.bottomColor = select ? TextColorBot[0] : TextColorBot[1];


        m_BuyText1_Gradient.topColor = select ? TextColorTop[0] : TextColorTop[1];
        m_BuyText1_Gradient.bottomColor = select ? TextColorBot[0] : TextColorBot[1];
        m_BuyCoin_Gradient.topColor = select ? TextColorTop[0] : TextColorTop[1];
        m_BuyCoin_Gradient.bottomColor = select ? TextColorBot[0] : TextColorBot[1];
        m_BuyBouns.color = select ? TextColorA[0] : TextColorA[1];
        m_BuyCurrency.color = select ? TextColorB[0] : TextColorB[1];
        m_BuyPrice.color = select ? TextColorB[0] : TextColorB[1];

        foreach (var img in m_Images)
        {
            img.color = select ? ImageColor[0] : ImageColor[1];
        }

        // The gradient colours set above take effect only once the gradient components are
        // re-applied, which LateUpdate triggers through RefreshGradient.
        NeedRefreshGradient = true;
    }

    //刷新漸層
    private IEnumerator RefreshGradient()
    {
        // Turning each gradient off for one frame and back on makes it apply again with the top
        // and bottom colours that SetSelect just assigned.
        m_AdText1_Gradient.enabled = false;
        m_AdCoin_Gradient.enabled = false;
        m_BuyText1_Gradient.enabled = false;
        m_BuyCoin_Gradient.enabled = false;
        
        yield return null;
        m_AdText1_Gradient.enabled = true;
        m_AdCoin_Gradient.enabled = true;
        m_BuyText1_Gradient.enabled = true;
        m_BuyCoin_Gradient.enabled = true;

        yield break;
    }

    /// <summary>
    /// UI按鈕選擇
    /// </summary>
    public void UI_SelectBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        if(GeneralWnd<BuyCoinWnd>.g_Self != null)
        {
            // Selection is handled by the window, which sets this card selected and every other
            // card unselected.
            GeneralWnd<BuyCoinWnd>.g_Self.SelectObj(StoreXml.id);
        }
    }
}
