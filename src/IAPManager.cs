/*
 * Routes a store purchase to the matching grant on CanvasShop. BuyPackage hands a product id to
 * the store with this object as the listener, and the store reports back through ProcessPurchase
 * or OnPurchaseFailed. ProcessPurchase checks the id against each product field in turn and calls
 * at most one grant method. An id that matches no field grants nothing but is still reported as
 * Complete. The single shared Instance is created when the class is first used.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Holds the store's product ids and asks the store to buy one. A paid purchase grants its goods
/// through CanvasShop's method for that product; an unpaid one grants nothing.
/// </summary>
public class IAPManager : IStoreListener
{
    public static IAPManager Instance = new IAPManager();

    /// <summary>
    /// The ids are compared with ==, which is an exact, case-sensitive match, so each value must
    /// equal the store's product id exactly.
    /// </summary>
    public string PRODUCT_NO_ADS = "no_ads";
    public string PRODUCT_BIG_BUNDLE = "big_bundle";
    public string PRODUCT_SUPPER_BUNDLE = "super_bundle";
    public string PRODUCT_HUGE_BUNDLE = "huge_bundle";
    public string PRODUCT_MEGA_BUNDLE = "mega_bundle";
    public string PRODUCT_ULTIMATE_BUNDLE = "ultimate_bundle";
    public string PRODUCT_240_GOLD = "gold_240";
    public string PRODUCT_720_GOLD = "gold_720";
    public string PRODUCT_1340_GOLD = "gold_1340";
    public string PRODUCT_2940_GOLD = "gold_2940";
    public string PRODUCT_6240_GOLD = "gold_6240";
    public string PRODUCT_13440_GOLD = "gold_13440";
    public string PRODUCT_28800_GOLD = "gold_28800";

    public void BuyPackage(string productId)
    {
        Store.InitiatePurchase(this, productId);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string id = e.purchasedProduct.id;
        CanvasShop shop = CanvasShop.Instance;
        if (id == PRODUCT_NO_ADS) shop.RemoveAds();
        else if (id == PRODUCT_BIG_BUNDLE) shop.BigBundle();
        else if (id == PRODUCT_SUPPER_BUNDLE) shop.SuperBundle();
        else if (id == PRODUCT_HUGE_BUNDLE) shop.HugeBundle();
        else if (id == PRODUCT_MEGA_BUNDLE) shop.MegaBundle();
        else if (id == PRODUCT_ULTIMATE_BUNDLE) shop.UltimetaBundle();
        else if (id == PRODUCT_240_GOLD) shop.Gold240();
        else if (id == PRODUCT_720_GOLD) shop.Gold720();
        else if (id == PRODUCT_1340_GOLD) shop.Gold1340();
        else if (id == PRODUCT_2940_GOLD) shop.Gold2940();
        else if (id == PRODUCT_6240_GOLD) shop.Gold6240();
        else if (id == PRODUCT_13440_GOLD) shop.Gold13440();
        else if (id == PRODUCT_28800_GOLD) shop.Gold28800();
        // Complete tells the store that the purchase is finished, so the store does not deliver it
        // again. It is returned even when no branch above matched.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("purchase failed: " + product.id + " " + reason);
    }
}
