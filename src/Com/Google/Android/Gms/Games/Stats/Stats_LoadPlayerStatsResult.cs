/*
 * Result of loading player statistics: adds getPlayerStats to the Status every Result carries.
 */
namespace Com.Google.Android.Gms.Games.Stats {
public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
PlayerStats getPlayerStats();
}
}
