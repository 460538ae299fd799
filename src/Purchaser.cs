/*
 * Runs in-app purchases through Unity IAP. Start maps each product id to a reward amount; if no
 * store controller exists yet, it registers the eight consumables and starts purchasing with this
 * object as listener. Purchases begin with BuyConsumable, and the store then calls
 * ProcessPurchase, which sorts the product into gold (type 1) or potions (type 2) and hands it to
 * PurchaseChecking. That method posts the receipt to a backend endpoint; on an HTTP 200 reply it
 * grants the reward, saves progress and confirms the pending purchase. The controller and
 * extension provider are static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These product ids serve both as store ids and as keys into dicKProduct.
    /// </summary>
    public static string kProductIDPileOfCoins = "com.norvevex.thelastguard.pileofcoins";
    public static string kProductIDBagOfCoins = "com.norvevex.thelastguard.bagofcoins";
    public static string kProductIDPotOfCoins = "com.norvevex.thelastguard.potofcoins";
    public static string kProductIDBriefCaseOfCoins = "com.norvevex.thelastguard.briefcaseofcoins";
    public static string kProductIDChestOfCoins = "com.norvevex.thelastguard.chestofcoins";

    
    public static string kProductID10Potions = "com.norvevex.thelastguard.10potions";
    public static string kProductID30Potions = "com.norvevex.thelastguard.30potions";
    public static string kProductID100Potions = "com.norvevex.thelastguard.100potions";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Static: set once by OnInitialized and shared by every Purchaser, which is why Start skips
    /// initialization when it is already set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private Product currentProduct;
    /// <summary>
    /// Maps a product id to its reward amount; it is filled in Start, so UpdatePurchase depends on
    /// Start having run.
    /// </summary>
    private Dictionary<string, int> dicKProduct;

    void Start()
    {
        dicKProduct = new Dictionary<string, int>();
        // Coin packs map to gold amounts and potion packs to potion counts; for example,
        // kProductID30Potions grants 30 potions.
        dicKProduct.Add(kProductIDPileOfCoins, 10000);
        dicKProduct.Add(kProductIDBagOfCoins, 50000);
        dicKProduct.Add(kProductIDPotOfCoins, 140000);
        dicKProduct.Add(kProductIDBriefCaseOfCoins, 400000);
        dicKProduct.Add(kProductIDChestOfCoins, 2000000);
        dicKProduct.Add(kProductID10Potions, 10);
        dicKProduct.Add(kProductID30Potions, 30);
        dicKProduct.Add(kProductID100Potions, 100);
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Guards against initializing again once the controller and the extensions are both set.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDPileOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDBagOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDPotOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDBriefCaseOfCoins, ProductType.Consumable);
        builder.AddProduct(kProductIDChestOfCoins, ProductType.Consumable);

        
        builder.AddProduct(kProductID10Potions, ProductType.Consumable);
        builder.AddProduct(kProductID30Potions, ProductType.Consumable);
        builder.AddProduct(kProductID100Potions, ProductType.Consumable);

        // Asynchronous: the result arrives in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Both references must be set; OnInitialized assigns them together.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable(string productID)
    {
        BuyProductID(productID);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // An unknown id gives null; both that case and a product not available to purchase are
            // refused with only a log.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Completion arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iOS and macOS players, through the Apple extension; other
        // platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback result only reports that the restore request ended; restored purchases,
            // if any, arrive through ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ids are compared ordinally; coin packs pass type 1 (gold) and potion packs pass type 2
        // (potions) to PurchaseChecking.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDPileOfCoins, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductIDPileOfCoins, 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBagOfCoins, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductIDBagOfCoins, 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDPotOfCoins, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductIDPotOfCoins, 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDBriefCaseOfCoins,
            StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductIDBriefCaseOfCoins, 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDChestOfCoins, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductIDChestOfCoins, 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID10Potions, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductID10Potions, 2);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID30Potions, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductID30Potions, 2);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID100Potions, StringComparison.Ordinal))
        {
            return PurchaseChecking(args, kProductID100Potions, 2);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'",
                args.purchasedProduct.definition.id));
        }

        // Unrecognized products are left pending.
        return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// Always answers Pending, so the store keeps the transaction open until ConfirmPendingPurchase
    /// runs inside an HTTP callback. Receipts from any other store are neither rewarded nor
    /// confirmed here.
    /// </summary>
    public PurchaseProcessingResult PurchaseChecking(PurchaseEventArgs args, string kProduct, int type)
    {
        currentProduct = args.purchasedProduct;
        // The receipt JSON is parsed into PurchaseReceipts, whose Store field picks the endpoint.
        PurchaseReceipts receipt = JsonUtility.FromJson<PurchaseReceipts>(args.purchasedProduct.receipt);

        // For GooglePlay, only the receipt's Payload is sent, as UTF-8 JSON, to /inapp/google
        // under the root URL.
        if (receipt.Store == "GooglePlay")
        {
            var uri = new Uri(URLConfig.ROOT_LOCAL_URL + "/inapp/google");
            HTTPRequest req = new HTTPRequest(uri, HTTPMethods.Post, (request, res) =>
            {
                // Only a 200 status grants the reward and confirms the purchase; any other reply
                // leaves it pending.
                if (res.StatusCode == 200)
                {
                    UpdatePurchase(kProduct, type);
                    m_StoreController.ConfirmPendingPurchase(args.purchasedProduct);
                }
            });
            req.SetHeader("Content-Type", "application/json; charset=UTF-8");
            req.RawData = System.Text.Encoding.UTF8.GetBytes(receipt.Payload);
            req.Send();
            return PurchaseProcessingResult.Pending;
        }
        else if (receipt.Store == "fake")
        {
            // Fake-store receipts go to the /inapp/editor endpoint with the whole receipt string
            // as the body, not just the payload.
            var uri = new Uri(URLConfig.ROOT_LOCAL_URL + "/inapp/editor");
            HTTPRequest req = new HTTPRequest(uri, HTTPMethods.Post, (request, res) =>
            {
                if (res.StatusCode == 200)
                {
                    UpdatePurchase(kProduct, type);
                    m_StoreController.ConfirmPendingPurchase(args.purchasedProduct);
                }
            });
            req.SetHeader("Content-Type", "application/json; charset=UTF-8");
            req.RawData = System.Text.Encoding.UTF8.GetBytes(args.purchasedProduct.receipt);
            req.Send();
            return PurchaseProcessingResult.Pending;
        }

        return PurchaseProcessingResult.Pending;
    }
    
    private void UpdatePurchase(string kProduct, int type)
    {
        // Type 1 adds gold and type 2 adds potions, each by dicKProduct's amount, and the callback
        // refreshes the left panel's text; any other type grants nothing but still saves.
        switch (type)
        {
            case 1:
                SingletonMono<DataController>.instance.AddGold(dicKProduct[kProduct], () =>
                {
                    SingletonMono<StartGameManager>.instance.left.UpdateGoldText();
                });
                break;
            case 2:
                SingletonMono<DataController>.instance.AddPotion(dicKProduct[kProduct], () =>
                {
                    SingletonMono<StartGameManager>.instance.left.UpdatePotionText();
                });
                break;
        }

        // After any purchase, the isWatchAds progress flag is cleared and progress is saved.
        SingletonMono<DataController>.instance.PlayerDataInstance.progress.isWatchAds = false;
        SingletonMono<DataController>.instance.SaveProgress();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Failures are only logged, with the store-specific id and the reason.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
