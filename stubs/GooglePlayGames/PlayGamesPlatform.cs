// Stand-in for the Google Play Games sign-in and leaderboard service: signs in, logs each call.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        /// <summary>
        /// Takes no callback and never fails, whereas the real sign-in is asynchronous and can
        /// fail.
        /// </summary>
        public void Authenticate()
        {
            Debug.Log("PlayGames: signed in local player");
        }

        public void ReportScore(long score, string board)
        {
            Debug.Log("PlayGames: report score " + score + " to " + board);
        }

        public void UnlockAchievement(string achievementId)
        {
            Debug.Log("PlayGames: unlock achievement " + achievementId);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("PlayGames: show leaderboard " + leaderboardId);
        }
    }
}
