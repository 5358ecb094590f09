/*
 * Per-scene game manager that also runs one-time startup. Awake publishes the instance, keeps the
 * screen on and sets the canvas match from the aspect ratio. Guarded by the static isInit, it also
 * loads saved records, starts the ad timer, registers CSJ ads, counts the launch, may ask for a
 * rating and starts Umeng analytics. Sound and vibration settings default to on, and ShowAd spaces
 * interstitials at least 10 seconds apart.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Umeng;

public class MainGameManager : MonoBehaviour
{
    public CanvasScaler canvasScaler;

    public AudioSource audioSource;

    public AudioClip buttonAudioClip;//按钮音效



    public static MainGameManager gameManagerInsta;

    private const string SoundKey = "SoundKey";

    private const string ZhenDongKey = "ZhenDongKey";//使用移动端开启关闭震动

    private static float lastShowAdTime = float.MinValue;

    private static bool isInit = false;

    private const string IsRemoveAdKey = "IsRemoveAdKey";

    private void Awake()
    {

        gameManagerInsta = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Compares width/height with 1080/1920. A 1920x1080 screen is wider, so match is 1
        // (height); a 1080x2400 screen gives 2073600 > 2592000, which is false, so match is 0
        // (width).
        if (Screen.width * 1920 > 1080 * Screen.height)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }

        // isInit and lastShowAdTime are static, so reloading the scene reruns Awake without
        // repeating this block.
        if (!isInit)
        {
            MainCommonDefine.InitData();


            if (lastShowAdTime == float.MinValue)
            {
                lastShowAdTime = Time.time;
            }

            //初始化广告
            InitAd();

            // The count is raised before the check, so the first launch reads 1 and shows nothing.
            // From the second launch on, the prompt appears until its callback marks the rating as
            // done.
            MainCommonDefine.AddQiDongCiShu();
            if (!MainCommonDefine.GetIsPingLun() && MainCommonDefine.GetQiDongCiShu() >= 2)
            {
                DialogController.ShowPingLun(MainCommonDefine.AppId, (int p) => { MainCommonDefine.SetIsPingLun(); });
            }

            //友盟
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", MainCommonDefine.channelId.ToString());//初始化友盟

            isInit = true;
        }

    }


    // Start is called before the first frame update
    void Start()
    {
        RefreshAudioSource();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitAd()
    {
        AdController.adControllerInsta.InitAd(enSDKType.CSJ, enAdType.Banner, "YOUR_CSJ_APP_ID", "YOUR_CSJ_BANNER_AD_ID");
        AdController.adControllerInsta.InitAd(enSDKType.CSJ, enAdType.Interstitial, "YOUR_CSJ_APP_ID", "YOUR_CSJ_INTERSTITIAL_AD_ID");
    }

    public void RefreshAudioSource()
    {
        audioSource.volume = GetSound() ? 1 : 0;
    }

    public void PlayButtonAudio()
    {
        audioSource.PlayOneShot(buttonAudioClip);
    }


    public static bool GetSound()
    {
        // An absent key counts as on.
        return !PlayerPrefs.HasKey(SoundKey) || PlayerPrefs.GetInt(SoundKey) == 1;
    }

    public static void SaveSound(bool isOpenSound)
    {
        PlayerPrefs.SetInt(SoundKey, isOpenSound ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool IsOpenVibrate()
    {
        return !PlayerPrefs.HasKey(ZhenDongKey) || PlayerPrefs.GetInt(ZhenDongKey) == 1;
    }

    public static void SaveVibrate(bool isOpenVibrate)
    {
        PlayerPrefs.SetInt(ZhenDongKey, isOpenVibrate ? 1 : 0);
        PlayerPrefs.Save();
    }


    public static void ShowAd()
    {
        // Example: with lastShowAdTime at 5, a call at 12 does nothing; a call at 15 shows an
        // interstitial and moves the timer to 15.
        if (IsShowAd() && Time.time - lastShowAdTime >= 10)
        {
            AdController.adControllerInsta.ShowInterstitialAd();
            lastShowAdTime = Time.time;
        }
    }

    public static void SetRemoveAd()
    {
        PlayerPrefs.SetString(IsRemoveAdKey, string.Empty);
    }

    public static bool IsShowAd()
    {
        return !PlayerPrefs.HasKey(IsRemoveAdKey);
    }









}
