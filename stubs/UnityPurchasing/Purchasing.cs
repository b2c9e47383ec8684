// Stand-in for the Unity IAP store, with only the members Purchaser calls. It answers unpaid: a
// purchase fails and a restore finds nothing. Only a test's own call to TestMarkPaid makes a
// product paid, and only then is ProcessPurchase called.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        Product WithID(string id);
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// The product type is ignored in this stub, while Unity IAP stores it in the product
        /// definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public class UnityPurchasing : IStoreController, IExtensionProvider
    {
        private static UnityPurchasing store;
        private readonly IStoreListener listener;
        private readonly List<Product> products;
        private readonly HashSet<string> paid = new HashSet<string>();

        private UnityPurchasing(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = products;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new UnityPurchasing(listener, builder.products);
            // Calls OnInitialized at once, inside Initialize, while Unity IAP reports
            // initialisation later and asynchronously.
            listener.OnInitialized(store, store);
        }

        /// <summary>
        /// For tests only: the store now answers that the product is paid.
        /// </summary>
        public static void TestMarkPaid(string id)
        {
            store.paid.Add(id);
        }

        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }

        public void InitiatePurchase(Product product)
        {
            if (paid.Contains(product.definition.id))
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (Product product in products)
            {
                if (paid.Contains(product.definition.id))
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
            }
            callback(true);
        }
    }
}
