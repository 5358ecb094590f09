/*
 * Routes ad setup and display from game code to the Android bridge returned by
 * AndroidAdController.GetAdController. InitAd records in adDatas which ad types each SDK type has
 * asked for. It refuses a second Banner under any SDK type and any repeated SDK/type pair, and
 * forwards every other request except admob ones. The show and stop methods forward with no check
 * of that record.
 */
using System.Collections.Generic;
using UnityEngine;


public class AdController
{
    /// <summary>
    /// Per SDK type, the ad types already passed to InitAd. A type is added here before the admob
    /// check, so an admob request also counts as registered.
    /// </summary>
    private Dictionary<enSDKType, List<enAdType>> adDatas = new Dictionary<enSDKType, List<enAdType>>();

    public void InitAd(enSDKType sdkType, enAdType adType, string appId, string adUnitId)
    {
        // Only one Banner may exist across all SDK types: if CSJ already holds Banner, a later
        // admob Banner request is refused here.
        if (adType == enAdType.Banner)
        {
            foreach (var item in adDatas)
            {
                if (item.Value.Contains(enAdType.Banner))
                {
                    Debug.LogError("Banner被重复初始化，只能选择一种Banner");
                    return;
                }
            }
        }

        if (adDatas.ContainsKey(sdkType))
        {
            if (adDatas[sdkType].Contains(adType))
            {
                Debug.LogError("重复初始化，sdkType=" + sdkType + ",adType=" + adType);
                return;
            }
            else
            {               
                adDatas[sdkType].Add(adType);
            }
        }
        else
        {
            adDatas.Add(sdkType, new List<enAdType>() { adType });
        }

        if (sdkType == enSDKType.admob)
        {
            Debug.LogError("安卓端只支持穿山甲，不支持admob");
            return;
        }
        else
        {            
            AndroidAdController.GetAdController().InitAd(adType, appId, adUnitId);
        }
    }


    public void ShowInterstitialAd()
    {        
        AndroidAdController.GetAdController().ShowInteractionAd();        
    }

    public void ShowFullScreenAd()
    {
        AndroidAdController.GetAdController().ShowFullScreenAd();
    }

    public void ShowRewardBasedVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {   
        AndroidAdController.GetAdController().ShowRewardVideoAd(doUserReward, doNoUserReward, doNoRewardVedioAd);        
    }

    public void StopBanner()
    {
        AndroidAdController.GetAdController().StopBanner();
    }





    public static AdController adControllerInsta = new AdController();//广告管理

}
