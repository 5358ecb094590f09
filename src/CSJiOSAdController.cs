/*
 * Bridges ad calls to native iOS functions linked into the app and found through
 * DllImport("__Internal"). GetAdController lazily creates a GameObject named CSJiOSAdController
 * with this component. Init, interstitial and rewarded calls reach native code, while full-screen
 * ads and StopBanner make no native call. ShowRewardVideoAd stores three callbacks, and the three
 * Do methods each run the matching one when it is set.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class CSJiOSAdController : MonoBehaviour
{
    /// <summary>
    /// Native entry point; its int adType codes run from 0 to 2, unlike the string codes 1 to 4
    /// used on Android.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "InitAd")]
    public extern static void InitAd(int adType, string appId, string adId);

    [DllImport("__Internal", EntryPoint = "ShowInterstitialAd")]
    public extern static void ShowInterstitialAd();

    [DllImport("__Internal", EntryPoint = "ShowRewarded")]
    public extern static void ShowRewarded();



    public AdCallBack doUserReward;
    public AdCallBack doNoUserReward;
    public AdCallBack doNoRewardVedioAd;

    private static CSJiOSAdController CSJiOSAdControllerInsta;
    public static CSJiOSAdController GetAdController()
    {
        if (CSJiOSAdControllerInsta == null)
        {
            GameObject go = new GameObject();
            go.name = "CSJiOSAdController";
            CSJiOSAdControllerInsta = go.AddComponent<CSJiOSAdController>();
        }
        return CSJiOSAdControllerInsta;
    }


    public void InitAd(enAdType adType, string appId, string adUnitId)
    {
        switch (adType)
        {
            case enAdType.Banner:
                // The int argument makes the compiler pick the static extern InitAd, not this
                // method. Literal 0 could also convert to the enum, but int is the exact match.
                InitAd(0, appId, adUnitId);
                break;
            case enAdType.Interstitial:
                InitAd(1, appId, adUnitId);
                break;
            case enAdType.Rewarded:
                InitAd(2, appId, adUnitId);
                break;
            case enAdType.FullScreenAd:
                break;
            default:
                break;
        }
    }


    public void ShowRewardVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {
        // Callbacks are stored before the native call so they are in place when a result comes
        // back.
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVedioAd = doNoRewardVedioAd;
        ShowRewarded();
    }

    public void ShowInteractionAd()
    {
        ShowInterstitialAd();
    }

    public void ShowFullScreenAd()
    {
       
    }

    public void StopBanner()
    {

    }



    public void DoRewardVerify()
    {
        if (doUserReward != null)
        {
            doUserReward();
        }

    }

    public void DoNotRewardVerify()
    {
        if (doNoUserReward != null)
        {
            doNoUserReward();
        }
    }

    public void DoNoRewardVideoAd()
    {
        if (doNoRewardVedioAd != null)
        {
            doNoRewardVedioAd();
        }

    }








}
