using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {


        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        // Product identifiers for all products capable of being purchased.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store.
        public static string world_2_Purchase = "lostroninunlockworld2";
        public static string world_3_Purchase = "lostroninunlockworld3";
        public static string world_4_Purchase = "lostroninunlockworld4";
        public static string world_5_Purchase = "lostroninunlockworld5";
        public static string world_6_Purchase = "lostroninunlockworld6";

        public static string allWorldPurchase = "lostroninunlockallworlds";

        
        private MenuController menu;

        void Awake()
        {
            menu = FindObjectOfType<MenuController>().GetComponent<MenuController>();
        }

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }


        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                Debug.Log("Purchase initialized already!");
                return;
            }
            
            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier.
             builder.AddProduct(world_2_Purchase, ProductType.NonConsumable);
             builder.AddProduct(world_3_Purchase, ProductType.NonConsumable);
             builder.AddProduct(world_4_Purchase, ProductType.NonConsumable);
             builder.AddProduct(world_5_Purchase, ProductType.NonConsumable);
             builder.AddProduct(world_6_Purchase, ProductType.NonConsumable);
             builder.AddProduct(allWorldPurchase, ProductType.NonConsumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.

            UnityPurchasing.Initialize(this, builder);
            Debug.Log("Purchase initialized");
        }

        

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }



        public void PurchaseWorld_2()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Purchase World Button", 2);

            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(world_2_Purchase);
        }

        public void PurchaseWorld_3()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Purchase World Button", 3);

            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(world_3_Purchase);
        }

        public void PurchaseWorld_4()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Purchase World Button", 4);

            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(world_4_Purchase);

        }

        public void PurchaseWorld_5()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Purchase World Button", 5);

            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(world_5_Purchase);
        }

        public void PurchaseWorld_6()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Purchase World Button", 6);

            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(world_6_Purchase);
        }

        public void PurchaseWorld_ALL()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Purchase All World Button", 0);

            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(allWorldPurchase);
        }



        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {

            GoogleAnalyticsManager.instance.googleAnalytics.LogEvent ("Button Click", "Button Clicked", "Restore Purchase Button", 0);

            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }



        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");
            
            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            LevelProgress levelProgressStorage = FindObjectOfType<SingletonGameManager>().levelProgressInstance;
            LevelProgress.LevelProperties updateLevelProp = new LevelProgress.LevelProperties();

            // A non-consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, world_2_Purchase, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                updateLevelProp.isUnlocked = true;
                levelProgressStorage.levelProgressStorage[4] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[5] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[6] = updateLevelProp;

                menu.EnableLevelSelectorOfSelectedWorld(menu.currentWorld);

            }
            // Or ... a non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, world_3_Purchase, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                updateLevelProp.isUnlocked = true;
                levelProgressStorage.levelProgressStorage[7] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[8] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[9] = updateLevelProp;

                menu.EnableLevelSelectorOfSelectedWorld(menu.currentWorld);
            }

            else if (String.Equals(args.purchasedProduct.definition.id, world_4_Purchase, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                updateLevelProp.isUnlocked = true;
                levelProgressStorage.levelProgressStorage[10] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[11] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[12] = updateLevelProp;

                menu.EnableLevelSelectorOfSelectedWorld(menu.currentWorld);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, world_5_Purchase, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                updateLevelProp.isUnlocked = true;
                levelProgressStorage.levelProgressStorage[13] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[14] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[15] = updateLevelProp;

                menu.EnableLevelSelectorOfSelectedWorld(menu.currentWorld);

            }
            else if (String.Equals(args.purchasedProduct.definition.id, world_6_Purchase, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                updateLevelProp.isUnlocked = true;
                levelProgressStorage.levelProgressStorage[16] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[17] = updateLevelProp;
                levelProgressStorage.levelProgressStorage[18] = updateLevelProp;

                menu.EnableLevelSelectorOfSelectedWorld(menu.currentWorld);

            }
            else if (String.Equals(args.purchasedProduct.definition.id, allWorldPurchase, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                updateLevelProp.isUnlocked = true;
                for (int i = 4; i <= 18; i++)
                {
                    if(levelProgressStorage.levelProgressStorage[i].isUnlocked == false) {
                        levelProgressStorage.levelProgressStorage[i] = updateLevelProp;
                    }

                }

                menu.EnableLevelSelectorOfSelectedWorld(menu.currentWorld);

            }
            // Otherwise ... an unknown product has somehow been purchased by this user. Fail gracefully.
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating wither this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when 
            // that save is delayed.
            return PurchaseProcessingResult.Complete;
        }

        static void OnPurchaseComplete()
        {
            PurchaseProcessingResult result = PurchaseProcessingResult.Pending;

        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }
    }
}
