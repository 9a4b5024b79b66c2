/*
 * Sells gold and bundles. Each BuyProduct_ method only asks the IAPManager singleton to buy one
 * product id. Separate reward methods grant gold through Bonus and, for bundles, add the same
 * number of magnifier, hint and reset items, then refresh the three button counters. The static
 * Instance set in Awake gives other code a handle to this shop. ResetPlaneShop scrolls the item
 * plane back to its top, and RemoveAds records the ad-free purchase and rechecks the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasShop : MonoBehaviour {

    public GameObject controlMain;

    public GameObject ImagePlaneShop;
    public GameObject buttonMagnifier;
    public GameObject buttonHint;
    public GameObject buttonReset;

    public GameObject[] buttons;

    private ControlMain control;

    private RectTransform rect;

    private RectTransform planeRect;
 
    private ScrollRect scroll;

    public static CanvasShop Instance;

    private void Awake() {
        // Each Awake overwrites Instance, so it holds the shop that awoke most recently.
        Instance = this;
        scroll = gameObject.GetComponent<ScrollRect>();

        rect = gameObject.GetComponent<RectTransform>();
        planeRect = ImagePlaneShop.GetComponent<RectTransform>();

        // Every button gets a click-sound listener in addition to any handlers it already has.
        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].GetComponent<Button>().onClick.AddListener(() => {
                controlMain.GetComponent<ControlMain>().PlaySoundClick();
            });
        }
        control = controlMain.GetComponent<ControlMain>();
    }

    public void ResetPlaneShop() {
        scroll.StopMovement();
        
        // Lowers the plane by half its height difference with the viewport, so its top edge meets
        // the viewport's top.
        float positionY = -(planeRect.sizeDelta.y / 2 - rect.sizeDelta.y / 2);

        planeRect.anchoredPosition3D = new Vector3(0, positionY, 0) ;
    }

    public void RemoveAds() {
        // The purchase flag is set before CheckBanner so that the banner check sees it.
        control.SetIsBuyAds(true);
        control.CheckBanner();
    }

    #region bundle product
    public void BuyProduct_NoAds() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_NO_ADS);
    }
    /// <summary>
    /// Bundle rewards follow one pattern: a gold amount plus N of each item. Here it is 1340 gold
    /// and 2 of each. The counters are read back from the controller after setting, so they show
    /// the stored totals.
    /// </summary>
    public void BigBundle() {
        control.Bonus(1340);
        control.SetMagnifierCount(control.GetMagnifierCount() + 2);
        control.SetHintCount(control.GetHintCount() + 2);
        control.SetResetCount(control.GetResetCount() + 2);
        buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
        buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
        buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
    }
    public void BuyProduct_BigBundle() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_BIG_BUNDLE);
    }  
    /// <summary>
    /// 2940 gold and 5 of each item.
    /// </summary>
    public void SuperBundle() {
        control.Bonus(2940);

        control.SetMagnifierCount(control.GetMagnifierCount() + 5);
        control.SetHintCount(control.GetHintCount() + 5);
        control.SetResetCount(control.GetResetCount() + 5);
        buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
        buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
        buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
    }
    public void BuyProduct_SuperBundle() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_SUPPER_BUNDLE);
    }   
    /// <summary>
    /// 6240 gold and 11 of each item.
    /// </summary>
    public void HugeBundle() {
        control.Bonus(6240);

        control.SetMagnifierCount(control.GetMagnifierCount() + 11);
        control.SetHintCount(control.GetHintCount() + 11);
        control.SetResetCount(control.GetResetCount() + 11);
        buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
        buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
        buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
    }
    public void BuyProduct_HugeBundle() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_HUGE_BUNDLE);
    }    
    /// <summary>
    /// 13440 gold and 24 of each item.
    /// </summary>
    public void MegaBundle() {
        control.Bonus(13440);

        control.SetMagnifierCount(control.GetMagnifierCount() + 24);
        control.SetHintCount(control.GetHintCount() + 24);
        control.SetResetCount(control.GetResetCount() + 24);
        buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
        buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
        buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
    }
    public void BuyProduct_MegaBundle() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_MEGA_BUNDLE);
    }   
    /// <summary>
    /// 28800 gold and 50 of each item.
    /// </summary>
    public void UltimetaBundle() {
        control.Bonus(28800);

        control.SetMagnifierCount(control.GetMagnifierCount() + 50);
        control.SetHintCount(control.GetHintCount() + 50);
        control.SetResetCount(control.GetResetCount() + 50);
        buttonMagnifier.GetComponent<ButtonMagnifier>().SetCount(control.GetMagnifierCount());
        buttonHint.GetComponent<ButtonHint>().SetCount(control.GetHintCount());
        buttonReset.GetComponent<ButtonReset>().SetCount(control.GetResetCount());
    }
    public void BuyProduct_UltimetaBundle() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_ULTIMATE_BUNDLE);
    }
    #endregion
    #region GOLD product
    /// <summary>
    /// Gold products grant exactly the amount in the method name and no items. The amounts match
    /// the gold given by the bundles above.
    /// </summary>
    public void Gold240() {
        control.Bonus(240);
    }
    public void BuyProduct_Gold240() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_240_GOLD);
    }
    public void Gold720() {
        control.Bonus(720);
    }
    public void BuyProduct_Gold720() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_720_GOLD);
    }
    public void Gold1340() {
        control.Bonus(1340);
    }
    public void BuyProduct_Gold1340() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_1340_GOLD);
    }
    public void Gold2940() {
        control.Bonus(2940);
    }
    public void BuyProduct_Gold2940() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_2940_GOLD);
    }
    public void Gold6240() {
        control.Bonus(6240);
    }
    public void BuyProduct_Gold6240() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_6240_GOLD);
    }
    public void Gold13440() {
        control.Bonus(13440);
    }
    public void BuyProduct_Gold13440() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_13440_GOLD);
    }
    public void Gold28800() {
        control.Bonus(28800);
    }
    public void BuyProduct_Gold28800() {
        IAPManager.Instance.BuyPackage(IAPManager.Instance.PRODUCT_28800_GOLD);
    }
    #endregion
}
