/// <summary>
/// Holds string constants used as identifiers for one leaderboard and five achievements, so other
/// code refers to them by name instead of repeating the literal strings.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_hunter_cup = "YOUR_LEADERBOARD_HUNTER_CUP_ID";
    public const string achievement_master = "YOUR_ACHIEVEMENT_MASTER_ID";
    public const string achievement_pro = "YOUR_ACHIEVEMENT_PRO_ID";
    public const string achievement_expert = "YOUR_ACHIEVEMENT_EXPERT_ID";
    public const string achievement_rookie = "YOUR_ACHIEVEMENT_ROOKIE_ID";
    public const string achievement_amateur = "YOUR_ACHIEVEMENT_AMATEUR_ID";
}
