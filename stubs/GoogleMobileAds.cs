// Stand-in for the ad SDK's missing GoogleMobileAds.Api classes. BannerView and InterstitialAd hand their
// work to the first commit's IBannerClient and IInterstitialClient, implemented here by one stand-in
// client that loads a blank ad and prints when the banner shows or hides and when an interstitial shows.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly IBannerClient client = new StandInAdClient();
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { client.CreateBannerView(adUnitId, adSize, position); }
        public void LoadAd(AdRequest request) => client.LoadAd(request);
        public void Show() => client.ShowBannerView();
        public void Hide() => client.HideBannerView();
    }

    public class InterstitialAd
    {
        readonly IInterstitialClient client = new StandInAdClient();
        public InterstitialAd(string adUnitId) { client.CreateInterstitialAd(adUnitId); }
        public void LoadAd(AdRequest request) => client.LoadAd(request);
        public bool IsLoaded() => client.IsLoaded();
        public void Show() => client.ShowInterstitial();
    }
}

namespace GoogleMobileAds.Common
{
    /// <summary>The stand-in ad network: every load gives a blank ad at once.</summary>
    internal class StandInAdClient : IBannerClient, IInterstitialClient
    {
        string unit;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position) => unit = adUnitId;
        public void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y) => unit = adUnitId;
        public void CreateInterstitialAd(string adUnitId) => unit = adUnitId;
        public void LoadAd(GoogleMobileAds.Api.AdRequest request) { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() => loaded;
        public void ShowBannerView() => Console.WriteLine($"[Ads] banner shown ({unit})");
        public void HideBannerView() => Console.WriteLine($"[Ads] banner hidden ({unit})");
        public void DestroyBannerView() => loaded = false;
        public void ShowInterstitial()
        {
            Console.WriteLine($"[Ads] interstitial shown ({unit})");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void DestroyInterstitial() => loaded = false;
    }
}
