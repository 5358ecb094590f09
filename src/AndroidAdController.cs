/*
 * Bridges ad calls to Java methods on the current Android activity. GetAdController lazily creates
 * a GameObject named CSJAdController that carries this component. Unity runs Awake during
 * AddComponent, so the activity handle is cached before any forwarded call. InitAd, the show
 * methods and StopBanner call activity methods by name. ShowRewardVideoAd also stores three
 * callbacks, and DoRewardVerify, DoNotRewardVerify and DoNoRewardVideoAd each run the matching one
 * when it is set.
 */
using UnityEngine;

public class AndroidAdController : MonoBehaviour
{

    /// <summary>
    /// Shared handles for com.unity3d.player.UnityPlayer and its currentActivity; every Call below
    /// needs Awake to have run first.
    /// </summary>
    static AndroidJavaClass mJc = null;
    static AndroidJavaObject mJo = null;

    public AdCallBack doUserReward;
    public AdCallBack doNoUserReward;
    public AdCallBack doNoRewardVedioAd;

    private static AndroidAdController csjAdControllerInsta;
    public static AndroidAdController GetAdController()
    {
        // A destroyed component compares equal to null in Unity, so a scene change that removes
        // this GameObject leads to a fresh one being made here.
        if (csjAdControllerInsta == null)
        {
            GameObject go = new GameObject();
            go.name = "CSJAdController";
            csjAdControllerInsta = go.AddComponent<AndroidAdController>();
        }
        return csjAdControllerInsta;
    }


    private void Awake()
    {
        mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Passes the ad type to Java as a string code: Banner "1", Interstitial "2", Rewarded "3",
    /// FullScreenAd "4"; any other value makes no call.
    /// </summary>
    public void InitAd(enAdType adType, string appId, string adUnitId)
    {
        switch (adType)
        {
            case enAdType.Banner:
                mJo.Call("InitAd", new object[] { "1", appId, adUnitId });
                break;
            case enAdType.Interstitial:
                mJo.Call("InitAd", new object[] { "2", appId, adUnitId });
                break;
            case enAdType.Rewarded:
                mJo.Call("InitAd", new object[] { "3", appId, adUnitId });
                break;
            case enAdType.FullScreenAd:
                mJo.Call("InitAd", new object[] { "4", appId, adUnitId });
                break;
            default:
                break;
        }
    }

    public void ShowRewardVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVedioAd)
    {
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVedioAd = doNoRewardVedioAd;
        mJo.Call("ShowRewardVideoAd");
    }

    public void ShowInteractionAd()
    {
        mJo.Call("ShowInteractionAd");
    }

    public void ShowFullScreenAd()
    {
        mJo.Call("ShowFullScreenVideoAd");
    }

    public void StopBanner()
    {
        mJo.Call("StopBanner");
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
