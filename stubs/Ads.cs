// Stand-ins for the ad networks, UnityEngine.Advertisements and GoogleMobileAds.Api. No ad network
// is reachable here: no ad is ever shown, and each call says so in the log.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized => false;
        public static bool isSupported => false;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads: no ad network, " + placementId + " not shown");
            options.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string appId { get; private set; }

        public static void Initialize(string appId)
        {
            MobileAds.appId = appId;
            Debug.Log("MobileAds: initialised " + appId);
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize LARGE_BANNER = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: banner " + adUnitId + " requested");
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad network" });
        }

        public void Show() => Debug.Log("AdMob: banner shown");
        public void Destroy() => Debug.Log("AdMob: banner destroyed");
    }
}
