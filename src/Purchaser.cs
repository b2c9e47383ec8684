/*
 * Registers one non-consumable product with Unity's purchasing service on Start and keeps the
 * controller and extensions it receives in OnInitialized; until then, buying and restoring only
 * log. Every completed purchase passes through ProcessPurchase. For the noads product it sets the
 * saved flag that AppodealManager checks before showing its banner, and hides the banner at once.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityServises
{
    /// <summary>
    /// Sells the non-consumable "noads" product; a completed purchase, bought or restored, is
    /// remembered and hides the banner.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Set in Awake so that other components can reach the purchaser without a reference.
        /// </summary>
        public static Purchaser Instance;
        /// <summary>
        /// Used both as the store product id and as the PlayerPrefs key that AppodealManager reads.
        /// </summary>
        public const string NoAds = "noads";
        private IStoreController storeController;
        private IExtensionProvider storeExtensions;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            UnityPurchasing.Initialize(this, new ConfigurationBuilder().AddProduct(NoAds, ProductType.NonConsumable));
        }

        public void BuyProductID(string productId)
        {
            // Null until OnInitialized runs, and it stays null if initialization fails.
            if (storeController == null)
            {
                Debug.Log("BuyProductID: the store is not initialized");
                return;
            }
            Product product = storeController.WithID(productId);
            // WithID returns null for an id that was not registered in Start.
            if (product == null || !product.availableToPurchase)
            {
                Debug.Log("BuyProductID: " + productId + " is not available for purchase");
                return;
            }
            storeController.InitiatePurchase(product);
        }

        public void RestorePurchases()
        {
            if (storeController == null)
            {
                Debug.Log("RestorePurchases: the store is not initialized");
                return;
            }
            // The callback receives only a success flag, which is logged.
            storeExtensions.RestoreTransactions(result => Debug.Log("RestorePurchases: " + result));
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            storeController = controller;
            storeExtensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Store initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            if (args.purchasedProduct.definition.id == NoAds)
            {
                PlayerPrefs.SetInt(NoAds, 1);
                // Relies on AppodealManager.Instance, which that component's Awake sets; in the
                // built scene both sit on the same object.
                AppodealManager.Instance.HideBanner();
            }
            // Complete is returned for every product, so the store treats each delivery as
            // finished and does not resend it.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchase failed: " + product.definition.id + ", " + failureReason);
        }
    }
}
