/*
 * Registers the single remove-ads product with SimpleIAP, loads the store's products and turns ads
 * off when that product is purchased. Initialize can be called repeatedly: the purchase event is
 * hooked once, and products are loaded only while not yet loaded.
 */
using UnityEngine;

public class IAPHandler
{
    public const string ANDROID_BASE64_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY";

    public static IAPProduct IAP_REMOVE_ADS = new IAPProduct("com.norritro.hoppyhoop.iap.removeads", IAPProductType.NonConsumable);

    /// <summary>
    /// Guards the event subscription, because Initialize runs on every GameHandler Awake.
    /// </summary>
    private static bool _eventsInitialized = false;



    public static void Initialize()
    {
        SetupEventsIfNeeded();

        if (!SimpleIAP.IsProductsLoaded)
        {
            SimpleIAP.Initialize(ANDROID_BASE64_PUBLIC_KEY, new IAPProduct[] {
                IAP_REMOVE_ADS
            });
            SimpleIAP.LoadProducts();
        }
    }

    public static void PurchaseRemoveAds()
    {
        // If products are not loaded yet, this starts loading and returns without buying, so the
        // purchase must be requested again.
        if (!SimpleIAP.IsProductsLoaded)
        {
            Initialize();
            return;
        }


        SimpleIAP.PurchaseProduct(IAP_REMOVE_ADS);
    }

    public static void RestorePurchases()
    {
        SimpleIAP.RestorePurchases();
    }

    static void SetupEventsIfNeeded()
    {
        if (_eventsInitialized)
        {
            return;
        }


        SimpleIAP.productPurchased += ProductPurchased;

        _eventsInitialized = true;
    }

    static void ProductPurchased(IAPProduct product)
    {
        // A purchase of any other product leaves ads unchanged.
        if (product == IAP_REMOVE_ADS)
        {
            AdsHelper.IsAdsEnabled = false;
        }
    }
}
