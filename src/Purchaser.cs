using System;
using System.Collections;
using UnityEngine;
using SmartLocalization;
using UnityEngine.Purchasing;


public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    //BUNDLES
    public static string kProductIDConsumable =     "consumable";
    public static string kProductIDlevelBundle1 =   "iap.levelbundle1";
    public static string kProductIDlevelBundleAll = "iap.levelbundleall";
    public static string kProductIDitem1 =          "iap.item1"; // 10 items
    public static string kProductIDitem2 =          "iap.item2"; // 25 items
    public static string kProductIDitem3 =          "iap.item3"; // 5 lives max
    public static string kProductIDitem4 =          "iap.item4"; // lives restore faster
    public static string kProductIDitem5 =          "iap.item5"; // unlimited lives
    public static string kProductIDSubscription =   "subscription";
    public static int bundle1qty = 10;
    public static int bundle2qty = 20;
  
    //UNIT SUBSCRIPTION LINK

    private static string kProductNameAppleSubscription =		"com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

	GameController gc;

    ConfigurationBuilder confBuilder;
  
	void Start()
	{ 
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
	}

    void Awake()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();

    }

    string GetFullBundle(string b)
    {
        b = gc.gameClient.GetBundleMapping(b);
        return gc.gameClient.GetAndroidPublisherId()+gc.gameClient.GetPromoBundleCode()+"."+b;
    }


    string GetItemIdFromFullBundle(string fullBundle)
    {
        string bundleReplace = fullBundle.Replace(gc.gameClient.GetAndroidPublisherId()+gc.gameClient.GetPromoBundleCode()+".", string.Empty);
        Hashtable ht = gc.gameClient.GetBundleMappings();

        foreach (DictionaryEntry me in ht)
        {
            string b = (string)me.Value;
            string p = (string)me.Key;

            if (b == bundleReplace)
            {
                return ((string)me.Key).Replace("iap.item",string.Empty);
            }
        }
        return string.Empty;

    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        confBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
		//PRODUCT BUNDLES
        confBuilder.AddProduct(GetFullBundle(kProductIDlevelBundle1), ProductType.NonConsumable);
        confBuilder.AddProduct(GetFullBundle(kProductIDitem1), ProductType.Consumable);
        confBuilder.AddProduct(GetFullBundle(kProductIDitem2), ProductType.Consumable);

        if (gc.forceAndroidIAPFlushHack) {
            confBuilder.AddProduct(GetFullBundle(kProductIDlevelBundleAll), ProductType.Consumable);
            confBuilder.AddProduct(GetFullBundle(kProductIDitem3), ProductType.Consumable);
            confBuilder.AddProduct(GetFullBundle(kProductIDitem4), ProductType.Consumable);
            confBuilder.AddProduct(GetFullBundle(kProductIDitem5), ProductType.Consumable);
        } else {
            confBuilder.AddProduct(GetFullBundle(kProductIDlevelBundleAll), ProductType.NonConsumable);
            confBuilder.AddProduct(GetFullBundle(kProductIDitem3), ProductType.NonConsumable);
            confBuilder.AddProduct(GetFullBundle(kProductIDitem4), ProductType.NonConsumable);
            confBuilder.AddProduct(GetFullBundle(kProductIDitem5), ProductType.NonConsumable);
        }

        // Kick off the remaining asynchronous initialization, divert to OnInitialized.
        UnityPurchasing.Initialize(this, confBuilder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return (m_StoreController != null && m_StoreExtensionProvider != null);
    }


    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }


    public void BuyLevelBundle1()
    {
        // Buy the product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDlevelBundle1);
    }


    public void BuyLevelBundleAll()
    {
        // Buy the product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        gc.net.SendData("BuyLevelBundleAll");
        gc.quietPurchase = true;
        BuyProductID(kProductIDlevelBundleAll);
    }

    public void PreBuyProductID(string productId)
    {
        if (!gc.IsInputBlocked())
        {
            gc.ShowBackPause();
            gc.OnShowBackPauseParam = productId;
            gc.OnShowBackPause = new ShowBackPauseEndCallback(BuyProductID);
        }
    }


    public void BuyProductID(string productId)
    {
        productId = GetFullBundle(productId);
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                gc.HideBackPause();
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            gc.HideBackPause();
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {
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

    private void OnRefreshReceiptFailed()
    {
        gc.net.SendData("REFRESH failed.");
        Debug.Log("Refresh failed.");
        gc.HideBackPause();
    }

    //REESTORE PURCHASES - IOS ONLY
    public void RefreshReceiptAndRestore()
    {
        MonoBehaviour.print("restore refresh receipt only in ios!");
    }

    private void RefreshReceipt(string dummy)
    {
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RefreshAppReceipt(
                result => OnReceiptRefreshed(),
                OnRefreshReceiptFailed
        );
    }

    private void OnReceiptRefreshed()
    {
        gc.HideBackPause();
    }


    //
    // --- IStoreListener
    //


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        gc.net.SendData("On initialized!");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;




        bool b3 = IsPurchased(GetFullBundle(kProductIDitem3));
        if (b3)
        {
            gc.BuyMaxLivesSuccess(5, true);
        }
        else
        {
            gc.ClearIAPMaxLives();
        }

        bool b4 = IsPurchased(GetFullBundle(kProductIDitem4));
        if (b4)
        {
            gc.BuyRestoreTimeSuccess(120, true);
        }
        else
        {
            gc.ClearIAPRestoreTime();
        }


        bool b5 = IsPurchased(GetFullBundle(kProductIDitem5));
        if (b5)
        {
            gc.BuyUnlimitedLivesSuccess(true);
        }
        else
        {
            gc.ClearIAPUnlimitedLives();
        }

        
        foreach (var product in m_StoreController.products.all)
        {
            string pid = GetItemIdFromFullBundle(product.definition.id);
            if (!gc.pricesStr.ContainsKey(pid))
            {

                gc.pricesStr.Add(pid, product.metadata.isoCurrencyCode + " " + product.metadata.localizedPriceString);
            }
        }
    }

    bool IsPurchased(string iapId)
    {
        Product product = m_StoreController.products.WithID(iapId);

        if(product.hasReceipt)
        {

            return true;
        }
        else
        {
            return false;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        gc.HideIAPWorldIcon();
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDlevelBundle1), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The non-consumable item has been successfully purchased, grant this item to the player.
            gc.AddPurchasedLevels(bundle1qty);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDlevelBundleAll), StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The item has been successfully purchased, grant this item to the player.
            gc.net.SendData("process purchase!!");
            gc.net.SendData(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            gc.BuyUnlimitedLivesSuccess(true);
            gc.HideBackPause();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDitem1), StringComparison.Ordinal))
        {
            gc.BuySunsSuccess(10);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDitem2), StringComparison.Ordinal))
        {
            gc.BuySunsSuccess(25);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDitem3), StringComparison.Ordinal))
        {
            gc.BuyMaxLivesSuccess(5, false);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDitem4), StringComparison.Ordinal))
        {
            gc.BuyRestoreTimeSuccess(120, false);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, GetFullBundle(kProductIDitem5), StringComparison.Ordinal))
        {
            gc.BuyUnlimitedLivesSuccess(false);
        }
        else
        {
            gc.HideBackPause();
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
     // this reason with the user.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        gc.net.SendData(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        gc.HideBackPause();
    }
}
