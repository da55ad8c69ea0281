/*
 * Enumerates gender values; Unknown is the first member and so the default value.
 */
namespace GoogleMobileAds.Api {
public enum Gender {
    Unknown, Male, Female
}
}
