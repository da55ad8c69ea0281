/*
 * Enumerates how a purchase can end: failure, success, cancellation or an invalid product.
 */
namespace GoogleMobileAds.Api {
public enum PurchaseResolutionType {
    Failure, Success, Cancelled, InvalidProduct
}
}
