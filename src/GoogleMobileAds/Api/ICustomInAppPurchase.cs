/*
 * Describes a purchase offer: its product identifier and a way to report how the purchase ended.
 */
using UnityEngine;
namespace GoogleMobileAds.Api {
public interface ICustomInAppPurchase {
    string ProductId {
      get;
    }
    void RecordResolution(GoogleMobileAds.Api.PurchaseResolutionType resolution);
}
}
