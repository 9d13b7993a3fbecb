// Stand-in for Unity IAP (UnityEngine.Purchasing) as a device without a store would answer:
// initialising succeeds at once with the products added to the builder, and every purchase
// answers unpaid (OnPurchaseFailed, PaymentDeclined) unless a test has called
// UnityPurchasing.SetPaidForTests(true); then it answers ProcessPurchase with a fresh
// transaction. Answers arrive synchronously, inside the call. Confirmed purchases are recorded
// in UnityPurchasing.ConfirmedPurchases.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum FakeStoreUIMode
    {
        StandardUser
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable
    }

    /// <summary>
    /// The stand-in never fails to initialise; the game only takes this as a parameter type.
    /// </summary>
    public enum InitializationFailureReason
    {
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Shared = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return Shared;
        }

        /// <summary>
        /// Kept only; the stand-in shows no store UI.
        /// </summary>
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>
    /// A product's id in each store, filled by a collection initializer: {{id, store, ...}}.
    /// </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _idByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
            {
                _idByStore[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _idByStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    /// <summary>
    /// A listed product has no transaction; a purchase answers a new Product carrying its own
    /// transactionID and receipt.
    /// </summary>
    public class Product
    {
        internal Product(ProductDefinition definition, string transactionID, string receipt)
        {
            this.definition = definition;
            this.transactionID = transactionID;
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; }
        public string transactionID { get; }
        public string receipt { get; }
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        private static bool _paid;
        private static int _transactions;

        /// <summary>
        /// Every product confirmed through ConfirmPendingPurchase, in order.
        /// </summary>
        public static readonly List<Product> ConfirmedPurchases = new List<Product>();

        /// <summary>
        /// For tests: true makes every later purchase answer paid; false (the start) unpaid.
        /// </summary>
        public static void SetPaidForTests(bool paid)
        {
            _paid = paid;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.Products.Select(definition => new Product(definition, null, null)).ToArray();
            var store = new Store(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }

        private sealed class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                var listed = products.all.FirstOrDefault(p => p.definition.id == productId);
                if (listed == null)
                {
                    _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!_paid)
                {
                    _listener.OnPurchaseFailed(listed, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    var transactionID = "test-transaction-" + ++_transactions;
                    var receipt = "{\"Store\":\"test\",\"TransactionID\":\"" + transactionID + "\",\"Payload\":\"paid-for-tests\"}";
                    _listener.ProcessPurchase(new PurchaseEventArgs(new Product(listed.definition, transactionID, receipt)));
                }
            }

            public void ConfirmPendingPurchase(Product product)
            {
                ConfirmedPurchases.Add(product);
            }
        }
    }
}
