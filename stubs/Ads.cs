// Stand-in for the ad services, Google Mobile Ads and StartApp (not their SDKs): a request makes an ad
// ready; showing one writes it to the log and uses it up.
using UnityEngine;

public static class GoogleMobileAdsScript
{
    public static InterstitialAd interstitial = new InterstitialAd();
    public static BannerView bannerView = new BannerView();

    public static void RequestInterstitial() => interstitial.loaded = true;
    public static void RequestBanner() => bannerView.isLoaded = true;
    public static void ShowInterstitial()
    {
        if (!interstitial.loaded) return;
        interstitial.loaded = false;
        Host.Log("ad: AdMob interstitial");
    }
}

public class InterstitialAd
{
    internal bool loaded;
    public bool IsLoaded() => loaded;
}

public class BannerView
{
    public bool isLoaded, isShowingBanner;
    public void Show()
    {
        if (!isLoaded || isShowingBanner) return;
        isShowingBanner = true;
        Host.Log("ad: AdMob banner");
    }
}

public class StartAppAds : MonoBehaviour
{
    bool loaded;
    public bool isShowingBanner;

    public void loadAd() => loaded = true;
    public bool isAdLoaded() => loaded;
    public void showAd()
    {
        if (!loaded) return;
        loaded = false;
        Host.Log("ad: StartApp interstitial");
    }
    public void addBanner()
    {
        if (isShowingBanner) return;
        isShowingBanner = true;
        Host.Log("ad: StartApp banner");
    }
}
