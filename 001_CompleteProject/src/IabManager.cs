/*
 * Handles in-app purchases. IabManager holds three string callbacks and no-op Buy and
 * ConfirmPendingPurchase methods, which two platform classes override. The Android class drives a
 * Java helper through AndroidJavaObject and receives results as string messages in its callback
 * methods. The iOS class uses Unity Purchasing with static store references. It allows one
 * purchase at a time and shows a loading window until the store answers. Successful iOS purchases
 * are left Pending, so the game must later pass the transaction id to ConfirmPendingPurchase.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 内购管理器
/// </summary>
public class IabManager : GeneralWnd<IabManager> 
{
    public delegate void IabFunc(string obj);
    public IabFunc m_BuyFailEvent;            // 内购失败
    public IabFunc m_BuySuccessEvent;         // 内购成功
    public IabFunc m_ConsumeCallBackEvent;    // 消耗型物品消费成功

    public virtual void Buy(uint uXid) { }
    public virtual void ConfirmPendingPurchase(string token) { }
}

/// <summary>
/// 安卓内购管理
/// </summary>
public class IabManagerAndroid : IabManager
{
    /// <summary>
    /// purchase and consume check this helper for null and do nothing while it is unset.
    /// </summary>
    private AndroidJavaObject mIABHelperObj;
    // 谷歌平台公钥
    private const string g_pPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Holds the setup message so Consume can parse it.
    /// </summary>
    private string m_p = string.Empty;

    protected override void Ini()
    {
        init(g_pPublicKey);
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="uXid"></param>
    public override void Buy(uint uXid)
    {
        purchase(uXid.ToString());
    }

    /// <summary>
    /// 重新初始化
    /// </summary>
    public void ReIni()
    {
        init(g_pPublicKey);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void init(string base64EncodedPublicKey)
    {
        // Releases any current Java helper: it calls the helper's own dispose method first, then
        // frees the JNI reference.
        dispose();
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void dispose()
    {
        if (mIABHelperObj != null)
        {
            mIABHelperObj.Call("dispose");
            mIABHelperObj.Dispose();
            mIABHelperObj = null;
        }
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="strSKU"></param>
    public void purchase(string strSKU)
    {
        if (mIABHelperObj != null)
        {
            // The Java method receives the SKU twice and the account id as its third argument.
            mIABHelperObj.Call("OpenPurchaseActivity", new object[] { strSKU, strSKU, GData.g_PlayerData.GetAccountData.aid.ToString() });
        }
    }

    /// <summary>
    /// 消耗物品
    /// </summary>
    /// <param name="pProductId"></param>
    /// <param name="pToken"></param>
    public void consume(string pProductId, string pToken)
    {
        if (mIABHelperObj != null)
        {
            mIABHelperObj.Call("consume", new object[] { pProductId, pToken });
        }
    }

    #region Java事件回传
    public void StartIABSetupFail(string msg)
    {

    }

    public void StartIABSetupSuccess(string msg)
    {
        m_p = msg;
        Consume();
    }

    public void Consume()
    {
        // The message is a comma-separated list of productId/token entries. For example,
        // "a/t1,b/t2,a/t3" yields a to t1 and b to t2, and the duplicate a is dropped.
        string[] pTemp = m_p.Split(new char[] { ',' });

        Dictionary<string, string> data = new Dictionary<string,string>();
        foreach(var strTemp in pTemp)
        {
            string[] strMessageTemp = strTemp.Split(new char[]{'/'});
            // Entries without a '/' are skipped, parts after the second are ignored, and the first
            // token seen for a product wins.
            if (strMessageTemp.Length < 2 || data.ContainsKey(strMessageTemp[0]))
                continue;
            data.Add(strMessageTemp[0], strMessageTemp[1]);
        }

        // An empty message splits into one empty entry that is skipped, so consume is not called.
        // Keys and Values enumerate in matching order, giving joined lists like "a,b" and "t1,t2"
        // that line up.
        if (data.Count > 0)
        {
            string productId = string.Join(",", data.Keys.ToArray());
            string token = string.Join(",", data.Values.ToArray());
            consume(productId, token);
        }
    }

    public void ConsumeCallBack(string msg)
    {
        if (m_ConsumeCallBackEvent != null)
            m_ConsumeCallBackEvent(msg);
    }

    public void BuySuccess(string msg)
    {
        if (m_BuySuccessEvent != null)
            m_BuySuccessEvent(msg);
    }

    public void BuyFail(string msg)
    {
        if (m_BuyFailEvent != null)
            m_BuyFailEvent(msg);
    }

    public void JavaMsg(string msg)
    {
        
    }
    #endregion
}

/// <summary>
/// IOS内购管理
/// </summary>
public class IabManagerIOS : IabManager, IStoreListener
{
    /// <summary>
    /// These statics outlive any one instance, so a recreated manager's Ini returns early once the
    /// store is connected.
    /// </summary>
    static IStoreController g_Controller = null;

    static IAppleExtensions g_AppleExtensions;
    static bool g_PurchaseInProgress;
    
    private void Awake()
    {
        g_Self = this;
    }

    protected override void Ini()
    {
        if( null != g_Controller && null != g_AppleExtensions)
            return;
        var module = StandardPurchasingModule.Instance();
        // This mode only affects the fake store that Unity Purchasing uses outside real devices.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        var builder = ConfigurationBuilder.Instance(module);
        // 初始化,并监听内购投放调用
        UnityPurchasing.Initialize(this, builder);

        // Loading界面添加至顶层Camera,并尽可能置于顶层
        if (null == GeneralWnd<LoadingWnd>.g_Self)
            GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        // If the loading window's z is not below this manager's, it moves to one unit less. For
        // example, a manager at z 0 puts the window at z -1, in front of the manager.
        if (GeneralWnd<LoadingWnd>.g_Self.transform.position.z >= transform.position.z)
            GeneralWnd<LoadingWnd>.g_Self.transform.position = new Vector3(GeneralWnd<LoadingWnd>.g_Self.transform.position.x,
                GeneralWnd<LoadingWnd>.g_Self.transform.position.y, transform.position.z - 1);
        // The window stays up until OnInitialized or OnInitializeFailed destroys it.
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
    }
	
    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
        g_Controller = controller;
        g_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
		
        if (GeneralWnd<LoadingWnd>.g_Self != null) GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
	}
	
	public override void Buy(uint uXid)
	{
        // Repeat taps are dropped until ProcessPurchase or OnPurchaseFailed clears the flag.
        if (g_PurchaseInProgress)
            return;

        // The store product id is the numeric id written as a decimal string.
        g_Controller.InitiatePurchase(uXid.ToString());
        g_PurchaseInProgress = true;

        // Loading界面添加至顶层Camera,并尽可能置于顶层
        if (null == GeneralWnd<LoadingWnd>.g_Self)
            GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        if (GeneralWnd<LoadingWnd>.g_Self.transform.position.z >= transform.position.z)
            GeneralWnd<LoadingWnd>.g_Self.transform.position = new Vector3(GeneralWnd<LoadingWnd>.g_Self.transform.position.x,
                GeneralWnd<LoadingWnd>.g_Self.transform.position.y, transform.position.z - 1);
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
	}
	
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id + "\n" + e.purchasedProduct.receipt);
        if (m_BuySuccessEvent != null)
            m_BuySuccessEvent(e.purchasedProduct.definition.id + "/" + e.purchasedProduct.receipt);
        g_PurchaseInProgress = false;

        if (GeneralWnd<LoadingWnd>.g_Self != null) GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
        // Pending leaves the transaction open, and Unity Purchasing delivers it again until
        // ConfirmPendingPurchase finishes it.
        return PurchaseProcessingResult.Pending;
	}

    /// <summary>
    /// 确认待购提交（不再发送该购买）
    /// </summary>
    /// <param name="token"></param>
    public override void ConfirmPendingPurchase(string token)
    {
        // Does a linear search by transaction id; a token with no match does nothing.
        foreach (var p in g_Controller.products.all)
        {
            if (p.transactionID == token)
            {
                g_Controller.ConfirmPendingPurchase(p);
                break;
            }
        }
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
        Debug.Log("Purchase failed: " + item.definition.id + "\n" + r);
        g_PurchaseInProgress = false;

        if (GeneralWnd<LoadingWnd>.g_Self != null) GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
	}

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");
        // Other failure reasons get only the generic log line above.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ignore
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Ignore
                Debug.Log("No products available for purchase!");
                break;
        }

        // The loading window shown by Ini is closed on failure as well.
        if (GeneralWnd<LoadingWnd>.g_Self != null) GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
    }
}
