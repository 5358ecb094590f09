// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api, GoogleMobileAds.Common):
// the types AdmobController and ResponseInfo name. There is no ad network here, so every LoadAd
// raises OnAdFailedToLoad and IsLoaded is false.
using System;

namespace GoogleMobileAds.Common
{
    public interface IResponseInfoClient
    {
        string GetMediationAdapterClassName();
        string GetResponseId();
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
    }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public const int FullWidth = -1;
        /// <summary>
        /// The width is ignored and an empty AdSize is returned, while the plug-in computes an
        /// adaptive banner size.
        /// </summary>
        public static AdSize GetCurrentOrientationAnchoredAdaptiveBannerAdSizeWithWidth(int width) { return new AdSize(); }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// The failure is raised at once inside LoadAd, while the plug-in reports load results
        /// later.
        /// </summary>
        public void LoadAd(AdRequest request) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad network" }); }
        public bool IsLoaded() { return false; }
        public void Show() { }
        public void Destroy() { OnAdLoaded = OnAdOpening = OnAdClosed = null; OnAdFailedToLoad = null; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication, OnAdCompleted;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad network" }); }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }
}
