// Stand-in for Unity IAP (UnityEngine.Purchasing): initialising gives the configured products,
// priced as the store console would list them: the price_eng and currency_eng of the product's
// row in the shipped setting/store table. Nothing can be paid for here, so every purchase is
// answered as failed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get { return id; } }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; } = string.Empty;
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> m_Products = new List<Product>();
        public Product WithID(string id) { return m_Products.FirstOrDefault(p => p.definition.id == id); }
        public Product[] all { get { return m_Products.ToArray(); } }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule { }

    public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection m_Products = new ProductCollection();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.m_Products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener m_Listener;
        public ProductCollection products { get; internal set; }
        public void InitiatePurchase(Product product, string payload) { m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable); }
        public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId), null); }
        public void ConfirmPendingPurchase(Product product) { }
        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { m_Listener = listener, products = builder.m_Products };
            var rows = XElement.Parse(Resources.Load<TextAsset>("setting/store").text).Elements();
            foreach (var product in store.products.m_Products)
            {
                var row = rows.FirstOrDefault(r => (string)r.Attribute("id") == product.definition.id);
                if (row == null) continue;
                product.metadata.localizedPrice = decimal.Parse((string)row.Attribute("price_eng") ?? "0", CultureInfo.InvariantCulture);
                product.metadata.isoCurrencyCode = (string)row.Attribute("currency_eng") ?? string.Empty;
            }
            listener.OnInitialized(store, store);
        }
    }
}
