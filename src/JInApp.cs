/*
 * Sells Google Play items through AndroidInAppPurchaseManager and records some purchases in
 * PlayerPrefs. init registers eight SKUs and the purchase, consume and setup listeners once, then
 * connects. Billing setup chains into a product-details request, and only a successful retrieval
 * sets isInited; until then the purchase methods call init instead of buying. Each successful
 * purchase of a registered SKU is consumed at once. The consume callback notifies JAllCalls and
 * JAdController and, for items 1 to 3, writes the PlayerPrefs flag.
 */
using UnityEngine;

public class JInApp : MonoBehaviour {

    /// <summary>
    /// PurchaseItem(int) and the PlayerPrefs flags map item numbers 1 to 8 onto _ITEM1 to _ITEM8.
    /// </summary>
    public const string COINS_ITEM = "small_coins_bag";
    public const string _ITEM1 = "noadspack";
    public const string _ITEM2 = "unlockalllevels";
    public const string _ITEM3 = "unlockallcars";
    public const string _ITEM4 = "coinspack1";
    public const string _ITEM5 = "coinspack2";
    public const string _ITEM6 = "coinspack3";
    public const string _ITEM7 = "coinspack4";
    public const string _ITEM8 = "coinspack5";
    public const string _ITEM9 = "vippack";

    public const string COINS_BOOST = "coins_bonus";
    private static bool _isInited;
    public static JInApp instance = null;

    /// <summary>
    /// The flag is the string "true" under a key built from the number, e.g. item 2 reads
    /// "IsProduct2Purchased"; any other value, or a missing key, counts as not purchased.
    /// </summary>
    public static bool IsProductPurchased(int _ItemNo) {
        if (PlayerPrefs.GetString("IsProduct" + _ItemNo + "Purchased") == "true") {
            return true;
        }
        return false;
    }
    public static void SetIsProductPurchased(int _ItemNo, string val) {
        PlayerPrefs.SetString("IsProduct" + _ItemNo + "Purchased", val);
    }

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Set only after the listeners are attached and Connect is called, so a second init returns
    /// before subscribing the handlers again.
    /// </summary>
    private static bool ListnersAdded;

    public static void init() {
        if (ListnersAdded) {
            return;
        }


        // Registers _ITEM1 to _ITEM8; _ITEM9, COINS_ITEM and COINS_BOOST are not added.
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM1);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM2);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM3);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM4);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM5);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM6);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM7);
        AndroidInAppPurchaseManager.Client.AddProduct(_ITEM8);

        //Listen for purchasing events
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        //Listen for consume event
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        //Listen for service connection event
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        //Connect to the service
        AndroidInAppPurchaseManager.Client.Connect();
        ListnersAdded = true;
    }

    /// <summary>
    /// Buys _ITEM1 when the store is ready; otherwise it only starts initialisation, and nothing is
    /// bought by this call.
    /// </summary>
    public void PurchaseProduct() {
        if (isInited) {
            purchase(_ITEM1);
        }
        else {
            init();
        }
    }
    public void PurchaseItem(int id) {
        if (isInited) {
            // The number 9 and any unlisted number buy nothing.
            switch (id) {
                case 1: purchase(_ITEM1);
                    break;
                case 2: purchase(_ITEM2);
                    break;
                case 3: purchase(_ITEM3);
                    break;
                case 4: purchase(_ITEM4);
                    break;
                case 5: purchase(_ITEM5);
                    break;
                case 6: purchase(_ITEM6);
                    break;
                case 7: purchase(_ITEM7);
                    break;
                case 8: purchase(_ITEM8);
                    break;
                case 9:
                    break;
            }
        }
        else {
            init();
        }
    }

    public void InitializeStore() {
        init();
    }

    /// <summary>
    /// Passes any SKU string straight to the store, not only the registered products.
    /// </summary>
    public void PurchaseItem(string id) {
        if (isInited) {
            purchase(id);
        }
        else {
            init();
        }
    }

    public static void purchase(string SKU) {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }

    public static void consume(string SKU) {
        AndroidInAppPurchaseManager.Client.Consume(SKU);

    }

    public static bool isInited {
        get {
            return _isInited;
        }
    }


    /// <summary>
    /// Each of _ITEM1 to _ITEM8 is consumed right after purchase, so the store does not keep it as
    /// owned; ownership is remembered only by the PlayerPrefs flag set in the consume handler.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {

            case _ITEM1: consume(_ITEM1); break;
            case _ITEM2: consume(_ITEM2); break;
            case _ITEM3: consume(_ITEM3); break;
            case _ITEM4: consume(_ITEM4); break;
            case _ITEM5: consume(_ITEM5); break;
            case _ITEM6: consume(_ITEM6); break;
            case _ITEM7: consume(_ITEM7); break;
            case _ITEM8: consume(_ITEM8); break;
            case _ITEM9: break;
            case COINS_BOOST:
                break;
        }
    }

    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        // Items 1 to 8 each report their number to JAllCalls and call NoAdsPurchasedSucc; only
        // items 1 to 3 also store the flag. For example, consuming "unlockallcars" calls
        // CallBackItemPurchased(3) and stores "true" under "IsProduct3Purchased".
        switch (purchase.SKU) {
            case COINS_ITEM:
                break;
            case _ITEM1:
                JAllCalls.instance.CallBackItemPurchased(1);
                JAdController.instance.NoAdsPurchasedSucc();
                SetIsProductPurchased(1, "true");
                break;
            case _ITEM2:
                JAllCalls.instance.CallBackItemPurchased(2);
                JAdController.instance.NoAdsPurchasedSucc();
                SetIsProductPurchased(2, "true"); ;
                break;
            case _ITEM3:
                JAllCalls.instance.CallBackItemPurchased(3);
                JAdController.instance.NoAdsPurchasedSucc();
                SetIsProductPurchased(3, "true"); ;
                break;
            case _ITEM4:
                JAllCalls.instance.CallBackItemPurchased(4);
                JAdController.instance.NoAdsPurchasedSucc();
                break;
            case _ITEM5:
                JAllCalls.instance.CallBackItemPurchased(5);
                JAdController.instance.NoAdsPurchasedSucc();
                break;
            case _ITEM6:
                JAllCalls.instance.CallBackItemPurchased(6);
                JAdController.instance.NoAdsPurchasedSucc();
                break;
            case _ITEM7:
                JAllCalls.instance.CallBackItemPurchased(7);
                JAdController.instance.NoAdsPurchasedSucc();
                break;
            case _ITEM8:
                JAllCalls.instance.CallBackItemPurchased(8);
                JAdController.instance.NoAdsPurchasedSucc();
                break;
            case _ITEM9:
                break;
        }
    }


    //Event Handlers

    private static void OnProductPurchased(BillingResult result) {
        if (result.IsSuccess) {
            OnProcessingPurchasedProduct(result.Purchase);
        }
        else {
        }
    }

    private static void OnProductConsumed(BillingResult result) {
        if (result.IsSuccess) {
            OnProcessingConsumeProduct(result.Purchase);
        }
        else {
        }
    }

    private static void OnBillingConnected(BillingResult result) {
        // Unsubscribed first, so a later setup result does not start a second product retrieval.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.IsSuccess) {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
    }

    private static void OnRetrieveProductsFinised(BillingResult result) {
        // Same one-shot unsubscribe; isInited turns true only after a successful retrieval.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.IsSuccess) {
            UpdateStoreData();
            _isInited = true;
        }
        else {
        }
    }

    private static void UpdateStoreData() {

        foreach (GoogleProductTemplate tpl in AndroidInAppPurchaseManager.Client.Inventory.Products) {
        }

        // Consumes a COINS_ITEM purchase left in the inventory; its consume case does nothing
        // further.
        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(COINS_ITEM)) {
            consume(COINS_ITEM);
        }

        // COINS_BOOST ownership is read from the store inventory on each successful retrieval, not
        // from PlayerPrefs.
        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(COINS_BOOST)) {
            GameDataExample.EnableCoinsBoost();
        }
    }
}
