using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games: signs in at start, posts scores and unlocks the score achievements.
/// </summary>
public class GPGS_Centriss : MonoBehaviour
{
    protected static GPGS_Centriss instance;

    private static readonly int[] mAchievementScores = { 1000, 3000, 5000, 8000, 10000 };
    private static readonly string[] mAchievementIds = { GPGSIds.achievement_1000, GPGSIds.achievement_3000,
        GPGSIds.achievement_5000, GPGSIds.achievement_8000, GPGSIds.achievement_10000 };

    public static GPGS_Centriss Get { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        PlayGamesPlatform.Instance.Authenticate();
    }

    public void ReportBestScore(int _score)
    {
        PlayGamesPlatform.Instance.ReportScore(_score, GPGSIds.leaderboard_high_score);

        for (int i = 0; i < mAchievementScores.Length; i++)
        {
            if (_score >= mAchievementScores[i])
                PlayGamesPlatform.Instance.UnlockAchievement(mAchievementIds[i]);
        }
    }

    public void HighScoreInShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ReportScore(SuperScene.GetHighScore(), GPGSIds.leaderboard_high_score);
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_high_score);
    }
}
