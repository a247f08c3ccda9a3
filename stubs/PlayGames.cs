// Stand-in for Google Play Games sign-in (GooglePlayGames, GooglePlayGames.BasicApi) and the
// engine's Social API that it serves: no server is reached. Each call prints what it was asked
// and calls back with false.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// In this stub, Activate only prints, whereas the real Activate also makes Play Games the
        /// platform behind Social.
        /// </summary>
        public static void Activate()
        {
            Console.WriteLine("[play games] activated");
        }

        public void SignOut()
        {
            Console.WriteLine("[play games] signed out");
        }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            Console.WriteLine("[play games] increment " + achievementId + " by " + steps);
            callback(false);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        /// <summary>
        /// Always calls back false here, so sign-in never succeeds.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("[play games] sign-in requested");
            callback(false);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[play games] report score " + score + " to " + board);
            callback(false);
        }

        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Console.WriteLine("[play games] report " + achievementId + " at " + progress);
            callback(false);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[play games] leaderboards shown");
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[play games] achievements shown");
        }
    }
}
