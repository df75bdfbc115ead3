// Stand-in for the Unity in-app billing service: there is no store here. Initialize answers OnInitialized with the
// configured products, none owned, a price each; every purchase answers OnPurchaseFailed. It never pays.
// A test may stand for a paid store with its own code only: implement IStoreController (or subclass
// StandInStoreController and override InitiatePurchase), subclass Product to give it a receipt, and hand them to
// the listener's OnInitialized / ProcessPurchase itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        /// <summary>
        /// Only one reason here; Unity IAP also has others, such as UserCancelled.
        /// </summary>
        PurchasingUnavailable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // Both module arguments are ignored here; in Unity IAP the modules decide which store
            // is used.
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is dropped here, though Unity IAP keeps it in the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // Each product gets its own price: 0.99, 1.99, 2.99, ... in the order added.
            string price = "$" + products.Count + ".99";
            products.Add(new Product(new ProductDefinition(id), new ProductMetadata(price, "USD")));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
        /// <summary>
        /// Always the plain id here; Unity IAP can give a product a different id for each store.
        /// </summary>
        public string storeSpecificId { get { return id; } }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString, string isoCurrencyCode)
        {
            this.localizedPriceString = localizedPriceString;
            this.isoCurrencyCode = isoCurrencyCode;
        }

        public string localizedPriceString { get; }
        public string isoCurrencyCode { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Fixed at true here; in Unity IAP it follows what the store reports.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        // Nothing is ever owned here.
        public virtual bool hasReceipt { get { return false; } }
    }

    public class ProductCollection
    {
        readonly Product[] products;

        public ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all { get { return products; } }

        public Product WithID(string id)
        {
            return Array.Find(products, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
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
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RefreshAppReceipt(Action<string> successCallback, Action errorCallback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandInStoreController : IStoreController
    {
        protected readonly IStoreListener listener;

        public StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public virtual void InitiatePurchase(Product product)
        {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        }
    }

    public class StandInExtensionProvider : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T extension)
            {
                return extension;
            }
            return default(T);
        }

        // Nothing was bought, so nothing comes back.
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }

        public void RefreshAppReceipt(Action<string> successCallback, Action errorCallback)
        {
            errorCallback();
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new ProductCollection(builder.products.ToArray());
            // The listener hears back before Initialize returns; Unity IAP answers later, once the
            // store replies.
            listener.OnInitialized(new StandInStoreController(listener, products), new StandInExtensionProvider());
        }
    }
}
