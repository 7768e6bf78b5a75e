using UnityEngine;
using UnityEngine.Purchasing;
using System;

namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        // The Unity Purchasing system.
        private static IStoreController m_StoreController;

        // The store-specific Purchasing subsystems.
        private static IExtensionProvider m_StoreExtensionProvider;
        
        public Action<string,string,string> m_BuySuccessEvent;

        public static string kProductIDConsumable =   "consumable";
        public static string kProductIDNonConsumable =   "nonconsumable";
        public static string kProductIDSubscription =  "subscription";
        private static string kProductNameAppleSubscription =  "com.jalbevo.dcm";
        private static string kProductNameGooglePlaySubscription =  "com.jalbevo.dcm";
        
        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        public void InitializePurchasing() 
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            

            // Only DIT and TIT entries of the store data are registered, all as consumables keyed
            // by numeric id.
            foreach (var xInfo in Jalbevo.XmlData<uint,Jalbevo._STORE_>.All)
            {
                if (xInfo.type == Jalbevo._STORE_.TYPE.Coin || xInfo.type == Jalbevo._STORE_.TYPE.Ticket)
                {
                    builder.AddProduct(xInfo.id.ToString(), ProductType.Consumable);
                }
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));//追加日志
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                   
                    m_StoreController.InitiatePurchase(product, GData.g_PlayerData.GetAccountData.aid.ToString());
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    TalvoviaTool.SendNote(Jalbevo.RESULT.SYSTEM_MAINTENANCE);
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
                // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
                TalvoviaTool.SendNote(Jalbevo.RESULT.SYSTEM_MAINTENANCE);
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer || 
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        // 
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        // 购买成功
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Arguments are product id, transaction id and receipt.
            if (null != m_BuySuccessEvent)
                m_BuySuccessEvent(args.purchasedProduct.definition.id, args.purchasedProduct.transactionID, args.purchasedProduct.receipt);
            // Pending keeps the transaction open until ConfirmPendingPurchase; unconfirmed
            // purchases are delivered again.
            return PurchaseProcessingResult.Pending;
        }

        public void ConfirmPendingPurchase(string transactionID)
        {
            // Throws if called before initialisation, because m_StoreController is still null.
            foreach (var p in m_StoreController.products.all)
            {
                if(p.transactionID == transactionID)
                {
                    m_StoreController.ConfirmPendingPurchase(p);
                    break;
                }
            }
        }

        // 购买失败    
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. This application should check the 
            // failureReason for the reason. Consider displaying a user message in this situation. 
            // An example: 'Card purchase declined'. Continue to allow the user to make purchases
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }

        /// <summary>
        /// Both lookups return 0 or an empty string when not initialised or when the id is unknown.
        /// </summary>
        public decimal GetLocalizedPrice(uint id)
        {
            if (m_StoreController == null)
                return 0.0M;
            var product = m_StoreController.products.WithID(id.ToString());
            if (product == null)
                return 0.0M;
            return product.metadata.localizedPrice;
        }
        public string GetCurrencyCode(uint id)
        {
            if (m_StoreController == null)
                return string.Empty;
            var product = m_StoreController.products.WithID(id.ToString());
            if (product == null)
                return string.Empty;
            return product.metadata.isoCurrencyCode;
        }
    }
}
