/*
 * Contract for a full-screen interstitial ad: create it for an ad unit, load a request, and show
 * or destroy it. IsLoaded reports whether it is ready, and events report loading, failure,
 * opening, closing and leaving the app.
 */
using System;
using UnityEngine;
namespace GoogleMobileAds.Common {
internal interface IInterstitialClient {
    event EventHandler<EventArgs> OnAdLoaded;
    event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
    event EventHandler<EventArgs> OnAdOpening;
    event EventHandler<EventArgs> OnAdClosed;
    event EventHandler<EventArgs> OnAdLeavingApplication;
    void CreateInterstitialAd(string adUnitId);
    void LoadAd(GoogleMobileAds.Api.AdRequest request);
    bool IsLoaded();
    void ShowInterstitial();
    void DestroyInterstitial();
}
}
