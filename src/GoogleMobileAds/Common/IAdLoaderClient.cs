/*
 * Contract for an ad loader: LoadAd takes a request, and the outcome is reported through a failure
 * event or a custom native template loaded event.
 */
using System;
using UnityEngine;
namespace GoogleMobileAds.Common {
internal interface IAdLoaderClient {
    event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
    event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
    void LoadAd(GoogleMobileAds.Api.AdRequest request);
}
}
