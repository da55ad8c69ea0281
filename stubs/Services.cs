// Stand-ins for outside services that are not on these machines:
// - UnityEngine.Advertisements (Unity Ads): Show plays no video and calls the result callback on a
//   later frame, Finished unless the user typed `video skip`.
// - UnityEngine.Social (Play Games): a local board that keeps the best score per leaderboard and the
//   unlocked achievements, and prints them when shown.
// - NativeShare: prints what would reach the system share sheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Set by the start's `video skip`: the next video is skipped.</summary>
        public static bool skipNext;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = skipNext ? ShowResult.Skipped : ShowResult.Finished;
            skipNext = false;
            Console.WriteLine($"[Unity Ads] rewarded video ({placementId ?? "default"}): {result}");
            Engine.Later(() => options?.resultCallback?.Invoke(result));
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, long> best = new Dictionary<string, long>();
        static readonly List<string> unlocked = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best.TryGetValue(board, out long old) || score > old) best[board] = score;
            Console.WriteLine($"[Play Games] score {score} reported to {board}");
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !unlocked.Contains(achievementId))
            {
                unlocked.Add(achievementId);
                Console.WriteLine($"[Play Games] achievement unlocked: {achievementId}");
            }
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI() =>
            Console.WriteLine("[Play Games] leaderboards: " + (best.Count == 0 ? "none" : string.Join(", ", best.Select(b => b.Key + " " + b.Value))));

        public static void ShowAchievementsUI() =>
            Console.WriteLine("[Play Games] achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));

        internal static void Clear() { best.Clear(); unlocked.Clear(); }
    }
}

public static class NativeShare
{
    public static void Share(string path, string subject, string text, bool gallery, string authority)
    {
        string file = path != null && File.Exists(path) ? $"{path} ({new FileInfo(path).Length} bytes)" : "no file";
        Console.WriteLine($"[Share sheet] {file} | subject={subject} | text={text}");
    }
}
