/*
 * Receives ad events and sends the result to the free-coins canvas. Instance points to the most
 * recently awoken instance. RewardAdOnShow and RewardAdOnFinishWithRewarded set the isFinished
 * field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ControlAds : MonoBehaviour
{
    public GameObject controlMain;
    public GameObject canvasFreeCoins;

    private bool isFinished;
    private CanvasFreeCoins canvasFreeCoinsClass;
    private bool refresh;
    private int refreshCount;
    private ControlMain control;

    public static ControlAds Instance;
    private void Awake()
    {
        Instance = this;
        canvasFreeCoinsClass = canvasFreeCoins.GetComponent<CanvasFreeCoins>();
        
    }

    public void ShowInterstitial()
    {

    }

    public void ShowRewardVideo()
    {

    }

    public bool IsRewardLoaded()
    {
        return false;
    }
    
    #region "ハンドラ"
    public void RewardAdOnFinishWithRewarded(object sender, EventArgs e)
    {
        //コインを貰える
        this.isFinished = true;
    }

    public void RewardAdOnClosed(bool isFinished)
    {
        // This tests the parameter, which hides the field of the same name. True shows the claim
        // image and false sends the free-coins canvas back.
        if (isFinished)
        {
            canvasFreeCoinsClass.SetIsShowImageClaim();
        }
        else
        {
            canvasFreeCoinsClass.SetIsBack();
        }
    }

    public void InterstitialOnClosed(object sender, EventArgs e)
    {
        refresh = true;
    }

    public void RewardAdOnShow(object sender, EventArgs e)
    {
        this.isFinished = false;
    }

    private void OnDestroy()
    {
    }
    #endregion
}
