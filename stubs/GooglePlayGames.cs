// Stand-in for Google Play Games: activation does nothing more, and the leaderboard prints the
// scores reported to it through Social. No service is reached.
namespace GooglePlayGames
{
    using UnityEngine;

    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public static void Activate() { }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Social.scores.TryGetValue(leaderboardId, out long score);
            Debug.Log("leaderboard " + leaderboardId + ": " + score);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // A type the scripts only declare a field of.
    public class PlayGamesClientConfiguration { }
}

// Named in a script's using line; nothing of it is called.
namespace GooglePlayGames.BasicApi.SavedGame { }
