using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;


//Banner
public class BannerViewAdMob : MonoBehaviour
{
    BannerView bannerView;
    public Text text;
    private static BannerViewAdMob inst;

    public void Start()
    {
        inst = this;
    }

    public static BannerViewAdMob Inst()
    {
        return inst;
    }

    void OnEnable()
    {

        if (!GameData.Inst().GetNoADS()) return;

        RequestBanner();


    }

    void RequestBanner()
    {
        #if UNITY_ANDROID

        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        #else

        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

        #endif


        // Create a large banner at the bottom of the screen, in place of any earlier one.
        StopViewBanner();
        bannerView = new BannerView(adUnitId, AdSize.LARGE_BANNER, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load the banner with the request.

        bannerView.LoadAd(createAdRequest());
        bannerView.Show();
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice(SystemInfo.deviceUniqueIdentifier)
                .Build();
    }

    public void StopViewBanner()
    {
        bannerView?.Destroy();
        bannerView = null;
    }


    public void HandleAdLoaded(object sender, EventArgs args)
    {

    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleAdOpened(object sender, EventArgs args)
    {

    }

    void HandleAdClosing(object sender, EventArgs args)
    {

    }

    public void HandleAdClosed(object sender, EventArgs args)
    {

    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {

    }
}
