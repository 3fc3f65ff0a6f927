// Stand-in for the engine's Social API and the sign-in behind it: the player is signed in as a
// local player; reported scores and achievements are kept in memory and printed when a board is
// shown. No service is reached.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }

        public static ILocalUser localUser = new LocalUser();
        internal static Dictionary<string, long> scores = new Dictionary<string, long>();
        static Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("achievements:");
            foreach (KeyValuePair<string, double> a in achievements) Debug.Log("  " + a.Key + " " + a.Value + "%");
        }
    }
}
