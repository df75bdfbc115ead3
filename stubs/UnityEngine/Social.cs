// Stand-in for the engine's social platform (sign-in, leaderboards, achievements): the local user signs in at
// once; reported scores are kept, the best per board, and progress per achievement; the UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                signedIn = true;
                callback(true);
            }
        }

        internal static bool signedIn;
        static readonly LocalUser user = new LocalUser();
        static readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>();
        static readonly SortedDictionary<string, double> achievements = new SortedDictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            // A lower or equal score leaves the stored best unchanged, yet the callback still gets
            // true; Unity instead hands the score to the active social platform, whose answer
            // decides the result.
            if (!scores.TryGetValue(board, out best) || score > best)
            {
                scores[board] = score;
            }
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards:" + (scores.Count == 0 ? " none" : ""));
            foreach (var s in scores)
            {
                Debug.Log("  " + s.Key + ": " + s.Value);
            }
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements:" + (achievements.Count == 0 ? " none" : ""));
            foreach (var p in achievements)
            {
                Debug.Log("  " + p.Key + ": " + p.Value + "%");
            }
        }
    }
}
