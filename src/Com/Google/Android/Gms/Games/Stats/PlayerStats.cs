/*
 * Declares read-only player statistics: session counts and lengths, days since last play, purchase
 * count, and float percentiles and probabilities for churn and spending.
 */
namespace Com.Google.Android.Gms.Games.Stats {
public interface PlayerStats {
  float getAverageSessionLength();
  float getChurnProbability();
  int getDaysSinceLastPlayed();
  int getNumberOfPurchases();
  int getNumberOfSessions();
  float getSessionPercentile();
  float getSpendPercentile();
  float getSpendProbability();
  float getHighSpenderProbability();
  float getTotalSpendNext28Days();
}
}  // namespace Com.Google.Android.Gms.Games.Stats
