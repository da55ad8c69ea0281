/*
 * Contract for a banner ad. A banner view is created for an ad unit at either a preset AdPosition
 * or explicit x, y coordinates. Requests are loaded into it, and the view can be shown, hidden or
 * destroyed. Events report loading, failure, opening, closing and leaving the application.
 */
using System;
using UnityEngine;
namespace GoogleMobileAds.Common {
internal interface IBannerClient {
    event EventHandler<EventArgs> OnAdLoaded;
    event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
    event EventHandler<EventArgs> OnAdOpening;
    event EventHandler<EventArgs> OnAdClosed;
    event EventHandler<EventArgs> OnAdLeavingApplication;
    void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position);
    void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y);
    void LoadAd(GoogleMobileAds.Api.AdRequest request);
    void ShowBannerView();
    void HideBannerView();
    void DestroyBannerView();
}
}
