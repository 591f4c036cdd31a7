// Stand-in for Unity IAP, a billing service: it never charges. The store answers on the next frame
// with the products asked for, priced from the host's catalog, and declines every purchase; only
// a test's own call makes it pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public interface IExtensionProvider { }

    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product[] all { get { return products.ToArray(); } }

        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored and a fresh builder comes back, unlike Unity IAP, which sets
            // up its stores from them.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Not Unity: the store's catalog of prices, set by the host.</summary>
        public static readonly Dictionary<string, string> Catalog = new Dictionary<string, string>();

        static Store _store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (var definition in builder.products)
            {
                // A product missing from the catalog gets a null price string, where Unity IAP
                // takes the price from the store.
                Catalog.TryGetValue(definition.id, out var price);
                store.products.products.Add(new Product { definition = definition, metadata = new ProductMetadata { localizedPriceString = price } });
            }
            _store = store;
            Engine.Schedule(null, 0f, -1, () =>
            {
                System.Console.WriteLine("store: initialized with " + string.Join(", ", store.products.all.Select(p => p.definition.id + " " + p.metadata.localizedPriceString)));
                listener.OnInitialized(store, store);
            });
        }

        /// <summary>Not Unity, and for tests only: the store pays for the next purchase.</summary>
        public static void PayNextPurchaseForTest() { if (_store != null) _store.pays = true; }

        internal static void Reset()
        {
            Catalog.Clear();
            _store = null;
        }

        class Store : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            internal readonly ProductCollection products = new ProductCollection();
            internal bool pays;

            internal Store(IStoreListener listener) { this.listener = listener; }

            ProductCollection IStoreController.products { get { return products; } }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                if (product == null)
                {
                    System.Console.WriteLine("store: unknown product " + productId);
                    listener.OnPurchaseFailed(new Product { definition = new ProductDefinition(productId, ProductType.Consumable), metadata = new ProductMetadata() }, PurchaseFailureReason.ProductUnavailable);
                }
                else if (pays)
                {
                    pays = false;
                    System.Console.WriteLine("store: paid for " + productId);
                    // What ProcessPurchase returns is ignored, so Pending keeps nothing open here,
                    // unlike Unity IAP, which holds a pending transaction until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    System.Console.WriteLine("store: payment declined for " + productId);
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
