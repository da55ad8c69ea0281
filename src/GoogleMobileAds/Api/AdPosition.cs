/*
 * Lists the seven screen anchors for an ad: top and bottom edges, four corners, and center.
 */
namespace GoogleMobileAds.Api {
public enum AdPosition {
    Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
}
}
