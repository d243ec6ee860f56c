// Stands in for the Unity engine: UnityEngine.Purchasing (Unity IAP). No store is reachable from
// this player, so billing answers unpaid: UnityPurchasing.Initialize reports
// InitializationFailureReason.PurchasingUnavailable and nothing is ever bought. Only a test's own
// call may change that, by setting UnityPurchasing.TestStore (see TestStore below).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        /// <summary>
        /// storeSpecificId always equals the plain id here, since this stub's AddProduct has no
        /// overload that takes per-store ids as Unity's does.
        /// </summary>
        internal ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    /// <summary>What a store says of a product; the test store knows no prices or texts.</summary>
    public class ProductMetadata
    {
        internal ProductMetadata() { }
        public string localizedPriceString { get; internal set; } = string.Empty;
        public string localizedTitle { get; internal set; } = string.Empty;
        public string localizedDescription { get; internal set; } = string.Empty;
        public string isoCurrencyCode { get; internal set; } = string.Empty;
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition; this.metadata = metadata;
        }
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly HashSet<Product> m_Set = new HashSet<Product>();
        private readonly Dictionary<string, Product> m_ById = new Dictionary<string, Product>();

        internal ProductCollection(IEnumerable<Product> products)
        {
            foreach (var p in products)
            {
                m_Set.Add(p);
                m_ById[p.definition.id] = p;
            }
        }

        public HashSet<Product> set { get { return m_Set; } }
        public Product WithID(string id)
        {
            Product p;
            return id != null && m_ById.TryGetValue(id, out p) ? p : null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension { }

    public interface IUnityChannelExtensions : IStoreExtension
    {
        void ValidateReceipt(string transactionId, Action<bool, string, string> callback);
        string GetLastPurchaseError();
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule s_Instance;
        private StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance()
        {
            if (s_Instance == null) s_Instance = new StandardPurchasingModule();
            return s_Instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder(IPurchasingModule module) { }

        /// <summary>
        /// The modules passed in are ignored here, unlike Unity, which uses them to pick the store;
        /// which store answers depends only on UnityPurchasing.TestStore.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder(first);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The store a test puts in place by its own call; null (no store) in the game, so that
        /// initialization fails and nothing is ever bought.
        /// </summary>
        public static TestStore TestStore;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) return;
            TestStore store = TestStore;
            if (store == null)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            store.Connect(listener, builder);
        }
    }

    /// <summary>
    /// A store that only a test creates and sets as UnityPurchasing.TestStore. It lists the
    /// products the game asked for; every purchase the game starts fails with DeclineReason. Only
    /// the test's own call to Approve delivers a product.
    /// </summary>
    public sealed class TestStore : IStoreController, IExtensionProvider, IAppleExtensions, IUnityChannelExtensions
    {
        private IStoreListener m_Listener;
        private ProductCollection m_Products = new ProductCollection(new Product[0]);

        public PurchaseFailureReason DeclineReason = PurchaseFailureReason.PaymentDeclined;
        public bool ValidReceipts;

        internal void Connect(IStoreListener listener, ConfigurationBuilder builder)
        {
            m_Listener = listener;
            var list = new List<Product>();
            foreach (var d in builder.definitions) list.Add(new Product(d, new ProductMetadata()) { availableToPurchase = true });
            m_Products = new ProductCollection(list);
            listener.OnInitialized(this, this);
        }

        public ProductCollection products { get { return m_Products; } }

        public void InitiatePurchase(string productId)
        {
            Product p = m_Products.WithID(productId);
            m_Listener.OnPurchaseFailed(p, p == null ? PurchaseFailureReason.ProductUnavailable : DeclineReason);
        }

        /// <summary>The test's own call: delivers productId to the game as bought.</summary>
        public PurchaseProcessingResult Approve(string productId, string transactionId, string receipt)
        {
            Product p = m_Products.WithID(productId);
            p.transactionID = transactionId;
            p.receipt = receipt;
            return m_Listener.ProcessPurchase(new PurchaseEventArgs(p));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        /// <summary>
        /// Always returns an empty string here, unlike Unity's extension, which reports the store's
        /// last purchase error.
        /// </summary>
        public string GetLastPurchaseError() { return string.Empty; }

        /// <summary>
        /// Calls back at once with ValidReceipts and two empty strings and never contacts a server,
        /// unlike Unity's extension, which has the store check the receipt.
        /// </summary>
        public void ValidateReceipt(string transactionId, Action<bool, string, string> callback)
        {
            if (callback != null) callback(ValidReceipts, string.Empty, string.Empty);
        }
    }

    [Serializable]
    public class UnifiedReceipt
    {
        public string Payload;
        public string Store;
        public string TransactionID;
    }

    [Serializable]
    public class UnityChannelPurchaseReceipt
    {
        public string storeSpecificId;
        public string transactionId;
        public string orderQueryToken;
    }
}
