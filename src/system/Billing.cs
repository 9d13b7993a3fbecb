/*
 * Connects server-defined payment offers to Unity IAP. A lazily created singleton wraps each
 * server billing entry in a store item, registers each store id as a consumable product, and
 * starts Unity purchasing with a listener. Once the store initializes, the listener attaches
 * matching store products to those items, which lets them become available. On each purchase the
 * listener asks the server to process it, confirms it with the store only when the server accepts
 * it, and refreshes the server billing data. Init must run before Purchase, and a repeat Init call
 * is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using api;
using system.stat;
using ui.managers;
using UnityEngine;
using UnityEngine.Purchasing;
using utils.lang;
using Object = System.Object;

namespace system
{
    public class Billing
    {

        /// <summary>
        /// Static, so its presence marks initialization for the whole process and blocks repeat
        /// Init calls.
        /// </summary>
        private static PaymentListener _listener;
        public readonly List<StoreBillingItem> StoreBillingItems = new List<StoreBillingItem>();
        
        private static Billing _instance;

        private Billing()
        {
        }

        public static Billing Instance
        {
            // Creates the single instance on first access, and the private constructor prevents
            // other instances.
            get { return _instance ?? (_instance = new Billing()); }
            private set { }
        }

        public void Init(List<R.ServerBilling> serverBillingItems)
        {
            if (_listener != null)
            {
                Debug.Log("Already inited");
                
                return;
            }

            // The item list is rebuilt from the server entries before the store is set up, so
            // OnInitialized can find items by store id.
            StoreBillingItems.Clear();
            serverBillingItems.ForEach(serverBilling => StoreBillingItems.Add(new StoreBillingItem(serverBilling)));
            _listener = new PaymentListener();
            
            var module = StandardPurchasingModule.Instance();
            var builder = ConfigurationBuilder.Instance(module);

            foreach (var billing in serverBillingItems)
            {
                // Each product's store id is also mapped to the same id for Google Play.
                builder.AddProduct(billing.StoreId, ProductType.Consumable, new IDs() {{billing.StoreId, GooglePlay.Name}});
            }

            // Selects the standard-user dialog mode for Unity's fake store.
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            
            // Initialization finishes asynchronously through the listener's OnInitialized or
            // OnInitializeFailed.
            UnityPurchasing.Initialize(_listener, builder);

        }

        public void UpdateStoreBillings(List<R.ServerBilling> billings)
        {
            // Update ServerBillings for existing StoreBillingItems
            foreach (var billing in billings)
            {

                // Entries are matched by server id, and entries with no existing item are ignored
                // rather than added.
                var storeBillingItem = StoreBillingItems.Find(a => a.Id == billing.Id);
                if (storeBillingItem != null)
                {
                    storeBillingItem.UpdateServerBilling(billing);
                }
            }
        }

        public List<StoreBillingItem> GetAvailableBillings()
        {
            // Returns only items that have a store product attached, are marked to show by the
            // server, and are purchasable in the store.
            return StreamUtils.Filter(StoreBillingItems, b => b.Available).ToList();
        }

        public void Purchase(string lotId)
        {
            if (_listener != null)
            {
                _listener.InitiatePurchase(lotId);
            }
            else
            {
                Debug.Log("Not inited");
            }
        }
    }

    public class PaymentListener : IStoreListener
    {
        private IStoreController _controller;
        private IExtensionProvider _extensions;

        public PaymentListener()
        {

        }

        public void InitiatePurchase(string productId)
        {
            _controller.InitiatePurchase(productId);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("PaymentListener: OnInitializeFailed");
        }

        /// <summary>
        /// Returns Pending so the store keeps the transaction open until the server result arrives
        /// and ConfirmPendingPurchase is called; a server rejection leaves it unconfirmed.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            
            string storeId = e.purchasedProduct.definition.id;
            
            Debug.Log("PaymentListener: ProcessPurchase / " + storeId + " / " + e.purchasedProduct.transactionID);
            
            R.ProcessPayment(e.purchasedProduct,
                res =>
                {
                    if (res.Result)
                    {
                        
                        _controller.ConfirmPendingPurchase(e.purchasedProduct);
                        
                        MWindow.Pop();

                        StoreBillingItem sbi = Billing.Instance.StoreBillingItems.Find(billing => billing.StoreId == storeId);
                        
                        // The price stays 0 when no item matches the purchased store id, and the
                        // stat event is sent either way.
                        double price = 0;
                        if (sbi != null)
                        {
                            price = sbi.ServerBilling.Price;
                            MWindow.RubiesPurchased(sbi);
                        }
                        StatEvents.Complete.Payment(storeId, price);

                        foreach (var rewardItem in res.Rewards)
                        {
                            Debug.Log("Purchased reward: " + rewardItem.TypeId + "[" + rewardItem.Amount + "]");
                        }
                    }
                },
                err =>
                {
                });
            
            // Requested immediately, alongside the payment call rather than after its result.
            R.GetBillings( 
                r =>
                {
                    Billing.Instance.UpdateStoreBillings(r.ServerBillings);
                }, 
                err => 
                {
                });
            
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("PaymentListener: OnPurchaseFailed");
            MWindow.Notify(
                system.localization.L.Notify.Billing.Title,
                system.localization.L.Notify.Billing.Unsuccessful
            );
        }

        /// <summary>
        /// Keeps the controller for later purchases and marks each known billing item that has a
        /// matching store product as ready.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            _extensions = extensions;
            
            if (controller != null && controller.products != null)
            {
                var allBillings = Billing.Instance.StoreBillingItems;
                foreach (var product in controller.products.all)
                {
                    StoreBillingItem billingItem = allBillings.Find(a => a.StoreId == product.definition.id);
                    if (billingItem != null)
                    {
                        billingItem.AttachStoreProduct(product);
                    }
                }
            }
        }

    }

    public class StoreBillingItem
    {
        public StoreBillingItem(R.ServerBilling serverBilling)
        {
            // Starts not ready, and becomes ready only when a store product is attached.
            Ready = false;
            ServerBilling = serverBilling;
        }
        
        public bool Ready { get; private set; }
        public R.ServerBilling ServerBilling;
        public Product StoreProduct;

        public int Id
        {
            get { return ServerBilling.Id; }
        }

        public string StoreId
        {
            get { return ServerBilling.StoreId; }
        }

        public bool Available
        {
            get
            {
                // Ready is checked first, so StoreProduct is read only after one has been
                // attached.
                return Ready && ServerBilling.Show && StoreProduct.availableToPurchase;
            }
        }

        /// <summary>
        /// Replaces only the server data; the attached store product and Ready stay as they were.
        /// </summary>
        public void UpdateServerBilling(R.ServerBilling serverBilling)
        {
            ServerBilling = serverBilling;
        }

        public void AttachStoreProduct(Product product)
        {
            StoreProduct = product;
            Ready = true;
        }
    }
}
