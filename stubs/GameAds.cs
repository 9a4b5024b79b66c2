// Stand-in for the ad service. A rewarded video is always loaded; a shown one finishes on a
// following frame (never inside the call). Placement 1 (free coins) is reported through
// ControlAds.RewardAdOnClosed; placement 2 (the in-game watch button) raises OnWatchVideoGiftEvent,
// then OnWatchVideoGiftCloseEvent. Interstitial and native ads only print that they were asked.
using System;
using UnityEngine;

public class GameAds : MonoBehaviour
{
    public static GameAds Instance;
    public static event Action OnWatchVideoGiftEvent;
    public static event Action OnWatchVideoGiftCloseEvent;

    private int showing;

    private void Awake()
    {
        Instance = this;
        OnWatchVideoGiftEvent = null;
        OnWatchVideoGiftCloseEvent = null;
    }

    private void Update()
    {
        int placement = showing;
        showing = 0;
        if (placement == 1)
        {
            ControlAds.Instance.RewardAdOnClosed(true);
        }
        else if (placement == 2)
        {
            OnWatchVideoGiftEvent?.Invoke();
            OnWatchVideoGiftCloseEvent?.Invoke();
        }
    }

    public bool GetReloadedRewarded()
    {
        return true;
    }

    public void Show_RewardedVideo(int placement)
    {
        Console.WriteLine("ads: rewarded video " + placement);
        showing = placement;
    }

    public void MainAds_ShowInterstitial()
    {
        Console.WriteLine("ads: interstitial asked");
    }

    public void DestroyNativeFan()
    {
        Console.WriteLine("ads: native ad closed");
    }
}
