/*
 * Drives the ad and dialog controllers and compares the lines they print for the native side,
 * tagged [android]. A send command fakes a native answer by calling the named object's method.
 * Printed() returns the output since its previous call, so a bare call discards earlier lines.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void InitAdForwardsOneBannerAndEachCsjTypeOnceButNoAdmob()
    {
        // Only the first init of each ad type is forwarded, with the type's number first (1
        // banner, 2 interstitial, 4 full-screen, as the expected lines pair them). Admob types are
        // never forwarded, and a repeated type prints a duplicate message instead.
        var ad = new AdController();
        ad.InitAd(enSDKType.CSJ, enAdType.Banner, "app", "banner");
        ad.InitAd(enSDKType.admob, enAdType.Banner, "app", "banner2");
        ad.InitAd(enSDKType.CSJ, enAdType.Interstitial, "app", "inter");
        ad.InitAd(enSDKType.CSJ, enAdType.Interstitial, "app", "inter2");
        ad.InitAd(enSDKType.admob, enAdType.Rewarded, "app", "reward");
        ad.InitAd(enSDKType.admob, enAdType.Rewarded, "app", "reward2");
        ad.InitAd(enSDKType.CSJ, enAdType.FullScreenAd, "app", "full");
        string printed = Printed();
        Assert.Equal(new[] { "[android] InitAd(1, app, banner)", "[android] InitAd(2, app, inter)", "[android] InitAd(4, app, full)" }, Lines(printed, "[android]"));
        Assert.Contains("Banner被重复初始化", printed);
        Assert.Contains("重复初始化，sdkType=CSJ,adType=Interstitial", printed);
        Assert.Contains("重复初始化，sdkType=admob,adType=Rewarded", printed);
    }

    [Fact]
    public void ShowCallsReachTheAndroidBridge()
    {
        var ad = new AdController();
        // The native names differ from the C# ones: an interstitial calls ShowInteractionAd and a
        // rewarded video calls ShowRewardVideoAd. Null callbacks are accepted.
        ad.ShowInterstitialAd();
        ad.ShowFullScreenAd();
        ad.ShowRewardBasedVideoAd(null, null, null);
        ad.StopBanner();
        Assert.Equal(new[] { "[android] ShowInteractionAd()", "[android] ShowFullScreenVideoAd()", "[android] ShowRewardVideoAd()", "[android] StopBanner()" }, Lines(Printed(), "[android]"));
    }

    [Fact]
    public void RewardAnswersOfTheNativeSideRunTheLatestCallbacks()
    {
        var calls = new List<string>();
        // The second call replaces the stored callbacks, so old never runs when the native answers
        // arrive.
        AdController.adControllerInsta.ShowRewardBasedVideoAd(() => calls.Add("old"), null, null);
        AdController.adControllerInsta.ShowRewardBasedVideoAd(() => calls.Add("reward"), () => calls.Add("noReward"), () => calls.Add("noVideo"));
        Run("send CSJAdController DoRewardVerify", "send CSJAdController DoNotRewardVerify", "send CSJAdController DoNoRewardVideoAd");
        Assert.Equal(new[] { "reward", "noReward", "noVideo" }, calls);
    }

    [Fact]
    public void AdmobLoadsPerTypeAndItsHandlersRunTheRightCallback()
    {
        AdmobController admob = AdmobController.GetAdController();
        admob.InitAd(enAdType.Banner, "app", "banner");
        admob.InitAd(enAdType.Interstitial, "app", "inter");
        admob.InitAd(enAdType.Rewarded, "app", "reward");
        // Unlike AdController, which only prints a message, a second Admob banner init throws.
        Assert.Throws<ArgumentException>(() => admob.InitAd(enAdType.Banner, "app", "banner"));
        Assert.Contains("HandlerOnInterstitialAdFailedToLoad", Printed());
        // No ad has loaded here, so showing returns false, and the failed-load line appears again:
        // a show attempt starts another load.
        Assert.False(admob.ShowInterstitialAd());
        Assert.Contains("HandlerOnInterstitialAdFailedToLoad", Printed());
        var calls = new List<string>();
        Assert.False(admob.ShowRewardBasedVideoAd(() => calls.Add("reward"), () => calls.Add("noReward"), null));
        Assert.Contains("HandlerOnRewardBasedVideoAdFailedToLoad", Printed());

        // Starting a rewarded video sets Time.timeScale to 0. Closing it restores 1 and runs the
        // reward callback only if the Rewarded handler ran in between.
        admob.HandlerOnRewardBasedVideoAdStarted(null, EventArgs.Empty);
        Assert.Equal(0, Time.timeScale);
        admob.HandlerOnRewardBasedVideoAdRewarded(null, new Reward { Type = "tips" });
        admob.HandlerOnRewardBasedVideoAdClosed(null, EventArgs.Empty);
        Assert.Equal(new[] { "reward" }, calls);
        Assert.Equal(1, Time.timeScale);

        // The reward flag does not carry over: a second view closed without a Rewarded event runs
        // the no-reward callback.
        admob.HandlerOnRewardBasedVideoAdStarted(null, EventArgs.Empty);
        admob.HandlerOnRewardBasedVideoAdClosed(null, EventArgs.Empty);
        Assert.Equal(new[] { "reward", "noReward" }, calls);
    }

    [Fact]
    public void DialogAnswerRunsTheCallbackWithThePressedButton()
    {
        int pressed = -1;
        // The native answer carries the pressed button's index, here 1, and it reaches the
        // callback as it is.
        DialogController.ShowDialog("content", "", "ok", i => pressed = i);
        Assert.Contains("[android] ShowDialog(content, , ok)", Printed());
        Run("send DialogController DoDialogCallBack 1");
        Assert.Equal(1, pressed);
        // A null callback is accepted here and the later answer still has to go through.
        DialogController.ShowPingLun("id", null);
        Run("send DialogController DoDialogCallBack 0");
    }
}
