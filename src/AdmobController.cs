/*
 * Drives Google Mobile Ads banner, interstitial and rewarded-video ads. InitAd stores the ad unit
 * id for a type and loads that type at once, so it must run before the matching Show call.
 * Interstitials are rebuilt and reloaded after every close, and after a Show that finds nothing
 * loaded. For rewarded video, ShowRewardBasedVideoAd stores the caller's callbacks. The Started
 * handler pauses time and clears isVedioFinish, the Rewarded handler sets it and runs
 * doUserReward, and the Closed handler restores time, runs doNoUserReward only when no reward
 * came, and loads the next video.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine;

public class AdmobController
{
    /// <summary>
    /// One unit id per ad type, filled by InitAd and read by each load method. Calling InitAd twice
    /// for the same type throws, because Dictionary.Add rejects a repeated key.
    /// </summary>
    private Dictionary<enAdType, string> adUnitIds = new Dictionary<enAdType, string>();

    InterstitialAd interstitialAd;
    RewardBasedVideoAd rewardBasedVideoAd;
    BannerView bannerView;




    /// <summary>
    /// False from video start until a reward event; the Closed handler reads it to tell an
    /// unfinished view from a rewarded one.
    /// </summary>
    bool isVedioFinish;
    /// <summary>
    /// Callbacks from the most recent ShowRewardBasedVideoAd call; each call overwrites all three,
    /// even when no video is shown.
    /// </summary>
    AdCallBack doUserReward;
    AdCallBack doNoUserReward;
    AdCallBack doNoRewardVedioAd;

    /// <summary>
    /// Created eagerly; the rewarded-video handlers in InitAd subscribe on this instance.
    /// </summary>
    private static AdmobController admobControllerInsta = new AdmobController();

    public static AdmobController GetAdController()
    {
        return admobControllerInsta;
    }

    private void LoadBannerAd()
    {
        // Builds an adaptive banner as wide as the screen in the current orientation and anchors
        // it at the bottom; a Banner unit id must already be stored.
        AdSize adSize = AdSize.GetCurrentOrientationAnchoredAdaptiveBannerAdSizeWithWidth(AdSize.FullWidth);
        bannerView = new BannerView(adUnitIds[enAdType.Banner], adSize, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    private void LoadinterstitialAd()
    {
        // A new InterstitialAd is built for every load once the old one is destroyed, and handlers
        // are attached before LoadAd so load events are not missed.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        interstitialAd = new InterstitialAd(adUnitIds[enAdType.Interstitial]);
        interstitialAd.OnAdFailedToLoad += HandlerOnInterstitialAdFailedToLoad;
        interstitialAd.OnAdOpening += HandlerOnInterstitialAdOpening;
        interstitialAd.OnAdLoaded += HandlerOnInterstitialAdLoaded;
        interstitialAd.OnAdClosed += HandlerOnInterstitialAdClosed;

        interstitialAd.LoadAd(new AdRequest.Builder().Build());
    }

    private void LoadRewardBasedVideoAd()
    {
        // Needs rewardBasedVideoAd set by InitAd(Rewarded) and a stored Rewarded unit id; the
        // shared video object is reloaded in place rather than rebuilt.
        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitIds[enAdType.Rewarded]);
    }

    public void InitAd(enAdType adType,string appId, string adUnitId)
    {
        adUnitIds.Add(adType, adUnitId);

        switch (adType)
        {
            case enAdType.Banner:
                LoadBannerAd();
                break;
            case enAdType.Interstitial:
                LoadinterstitialAd();
                break;
            case enAdType.Rewarded:

                // RewardBasedVideoAd.Instance is one shared object, so the handlers attached here
                // stay in place for every later load and show.
                rewardBasedVideoAd = RewardBasedVideoAd.Instance;
                rewardBasedVideoAd.OnAdLoaded += admobControllerInsta.HandlerOnRewardBasedVideoAdLoaded;
                rewardBasedVideoAd.OnAdFailedToLoad += admobControllerInsta.HandlerOnRewardBasedVideoAdFailedToLoad;
                rewardBasedVideoAd.OnAdOpening += admobControllerInsta.HandlerOnRewardBasedVideoAdOpening;
                rewardBasedVideoAd.OnAdStarted += admobControllerInsta.HandlerOnRewardBasedVideoAdStarted;
                rewardBasedVideoAd.OnAdClosed += admobControllerInsta.HandlerOnRewardBasedVideoAdClosed;
                rewardBasedVideoAd.OnAdRewarded += admobControllerInsta.HandlerOnRewardBasedVideoAdRewarded;
                rewardBasedVideoAd.OnAdLeavingApplication += admobControllerInsta.HandlerOnRewardBasedVideoAdLeavingApplication;
                rewardBasedVideoAd.OnAdCompleted += admobControllerInsta.HandlerOnRewardBasedVideoAdCompleted;
                LoadRewardBasedVideoAd();
                break;
            // Other types only record their unit id; nothing is loaded for them.
            default:
                break;
        }
    }

    public bool ShowInterstitialAd()
    {
        // Needs InitAd(Interstitial) to have run. A miss starts a new load and returns false.
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
        else
        {
            Debug.Log("没有可显示的广告");
            LoadinterstitialAd();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true when a loaded video was shown; otherwise it starts a load and returns false,
    /// leaving the caller to react.
    /// </summary>
    public bool ShowRewardBasedVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVedioAd = doNoRewardVedioAd;


        if (rewardBasedVideoAd.IsLoaded())
        {
            rewardBasedVideoAd.Show();
        }
        else
        {
            LoadRewardBasedVideoAd();
            return false;
        }
        return true;
    }



    #region 横幅广告

    public void StopBanner()
    {

    }

    #endregion
    #region 弹出式广告
    public void HandlerOnInterstitialAdOpening(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnInterstitialAdAdOpening");
    }

    public void HandlerOnInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("-----------------HandlerOnInterstitialAdFailedToLoad");
    }

    public void HandlerOnInterstitialAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnInterstitialAdLoaded");
    }

    public void HandlerOnInterstitialAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnInterstitialAdClosed");
        // Loads the next interstitial as soon as this one closes, so the next ShowInterstitialAd
        // can find one ready.
        LoadinterstitialAd();
    }


    #endregion

    #region 激励广告 RewardBasedVideoAd
    public void HandlerOnRewardBasedVideoAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnRewardBasedVideoAdLoaded");
    }

    public void HandlerOnRewardBasedVideoAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("-----------------HandlerOnRewardBasedVideoAdFailedToLoad");
    }

    public void HandlerOnRewardBasedVideoAdOpening(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnRewardBasedVideoAdOpening");
    }

    public void HandlerOnRewardBasedVideoAdStarted(object sender, System.EventArgs args)
    {
        // Freezes scaled game time while the video plays; the Closed handler sets it back to 1.
        Time.timeScale = 0;
        isVedioFinish = false;

        Debug.Log("-----------------HandlerOnRewardBasedVideoAdStarted");
    }

    public void HandlerOnRewardBasedVideoAdClosed(object sender, System.EventArgs args)
    {
        Time.timeScale = 1;

        // Example: the player closes the video before any Rewarded event, so isVedioFinish is
        // still false and doNoUserReward runs. After a reward the flag is true and only
        // doUserReward has run.
        if (isVedioFinish == false && doNoUserReward != null)
        {
            doNoUserReward();
        }
        Debug.Log("-----------------HandlerOnRewardBasedVideoAdClosed");
        // Reloads so the shared video object has content for the next show.
        LoadRewardBasedVideoAd();
    }

    //观看完视频
    public void HandlerOnRewardBasedVideoAdRewarded(object sender, Reward args)
    {

        // Marks the view as rewarded so the Closed handler skips doNoUserReward.
        isVedioFinish = true;

        Debug.Log("-----------------HandlerOnRewardBasedVideoAdRewarded: " + args.Type);

        if (doUserReward != null)
        {
            doUserReward();
        }
    }

    public void HandlerOnRewardBasedVideoAdLeavingApplication(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnRewardBasedVideoAdLeavingApplication");
    }

    //看完视频
    public void HandlerOnRewardBasedVideoAdCompleted(object sender, System.EventArgs args)
    {
        Debug.Log("-----------------HandlerOnRewardBasedVideoAdCompleted");
    }



    #endregion


}
