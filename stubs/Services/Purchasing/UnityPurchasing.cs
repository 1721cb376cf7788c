// Stands in for the store billing SDK (Unity IAP, UnityEngine.Purchasing): products are known, no payment is made.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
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
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    /// <summary>The game's side: told when the store is ready, when a purchase is paid and when it failed.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return Module;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        /// <summary>
        /// The modules passed in are ignored in this stub, while Unity's
        /// ConfigurationBuilder.Instance uses them to set up the stores it will talk to.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>
    /// Initialize answers at once: the store is ready with the products the builder names. Every
    /// purchase fails as declined (nobody pays here) and the listener's OnPurchaseFailed is called
    /// before InitiatePurchase returns; only a test that sets <see cref="PaymentsApproved"/> gets
    /// ProcessPurchase instead. A product the builder did not name fails as unavailable.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>Test switch: true makes purchases of known products succeed.</summary>
        public static bool PaymentsApproved;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("UnityPurchasing.Initialize: " + builder.Products.Count + " products");
            // Here the listener hears OnInitialized before Initialize returns, and
            // OnInitializeFailed is never called, whereas Unity IAP finishes initializing later
            // and can fail.
            listener.OnInitialized(new Controller(listener, builder.Products), new Extensions());
        }

        private class Extensions : IExtensionProvider
        {
        }

        private class Controller : IStoreController
        {
            private readonly IStoreListener _listener;
            private readonly List<ProductDefinition> _products;

            public Controller(IStoreListener listener, List<ProductDefinition> products)
            {
                _listener = listener;
                _products = products;
            }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition definition = _products.Find(p => p.id == productId);
                Product product = new Product(definition ?? new ProductDefinition(productId, ProductType.Consumable));
                if (definition == null)
                {
                    Debug.Log("UnityPurchasing: " + productId + " is not a product");
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!PaymentsApproved)
                {
                    Debug.Log("UnityPurchasing: " + productId + " not paid");
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    Debug.Log("UnityPurchasing: " + productId + " paid");
                    // The value ProcessPurchase returns is ignored here, while Unity IAP keeps a
                    // purchase answered with Pending and delivers it again until it is confirmed.
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
        }
    }
}
