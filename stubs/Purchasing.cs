// Stand-in for the in-app store (UnityEngine.Purchasing). No payment can be taken here: the store
// declines every purchase, unless a test's own call has set approveNextPurchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only the store members the game calls are kept here: each enum holds a single value, where
    /// Unity IAP's have more, such as Consumable and Pending.
    /// </summary>
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseFailureReason
    {
        UserCancelled
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance() => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static bool approveNextPurchase;

        /// <summary>
        /// OnInitialized runs at once, inside Initialize, and always succeeds, whereas Unity IAP
        /// initialises asynchronously and may call OnInitializeFailed instead.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) => listener.OnInitialized(new Store(listener, builder.products));

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            readonly List<Product> products;

            public Store(IStoreListener listener, List<Product> products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.Find(p => p.definition.id == productId);
                Debug.Log("Store: " + productId + (approveNextPurchase ? " bought" : " declined"));
                if (approveNextPurchase)
                {
                    approveNextPurchase = false;
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                }
            }
        }
    }
}
