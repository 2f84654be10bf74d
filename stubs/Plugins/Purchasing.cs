// Stands in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid. Every purchase fails,
// unless a test calls StandInStore.ApproveNextPurchase(), which lets the next one go through.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }

        public string id { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true here; the real store sets this from what the store reports.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        readonly List<Product> all = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition d in definitions) all.Add(new Product(d));
        }

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored; the builder only collects product ids.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store is always reachable: the listener gets a controller holding the configured products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The listener is called at once, before Initialize returns, where Unity IAP answers
            // later.
            listener.OnInitialized(new StandInStore(listener, builder.products), new StandInStore.Extensions());
        }
    }

    /// <summary>The store's controller. The host-side ApproveNextPurchase is for tests only.</summary>
    public class StandInStore : IStoreController
    {
        internal class Extensions : IExtensionProvider { }

        static bool approveNext;

        readonly IStoreListener listener;

        internal StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions);
        }

        public ProductCollection products { get; private set; }

        /// <summary>Lets the next InitiatePurchase succeed (one purchase only).</summary>
        public static void ApproveNextPurchase() { approveNext = true; }

        public void InitiatePurchase(Product product)
        {
            bool approved = approveNext;
            approveNext = false;
            Debug.Log("[Store] purchase " + product.definition.id + (approved ? ": paid" : ": not paid"));
            // What ProcessPurchase returns is ignored, so a Pending result changes nothing here.
            if (approved) listener.ProcessPurchase(new PurchaseEventArgs(product));
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
