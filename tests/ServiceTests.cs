/*
 * Checks the outside-service calls through their log lines: achievements unlocked at score
 * thresholds with a leaderboard report, an interstitial shown only after its delay and followed by
 * an ad load, and background music muted and faded by the music option.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Thresholds are 1000, 3000, 5000, 8000 and 10000; 9999 reaches the first four.
    /// </summary>
    [Theory]
    [InlineData(999, 0)]
    [InlineData(1000, 1)]
    [InlineData(9999, 4)]
    [InlineData(10000, 5)]
    public void ScoreUnlocksAchievementsItReaches(int score, int count)
    {
        Start();
        TakeLog();
        GPGS_Centriss.Get.ReportBestScore(score);
        string log = TakeLog();
        string[] ids = { GPGSIds.achievement_1000, GPGSIds.achievement_3000, GPGSIds.achievement_5000, GPGSIds.achievement_8000, GPGSIds.achievement_10000 };
        // Unlocked IDs are parsed from the log and compared without regard to order.
        string[] got = Regex.Matches(log, @"unlock achievement (\S+)").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(ids.Take(count).OrderBy(x => x), got.OrderBy(x => x));
        Assert.Contains("report score " + score + " to " + GPGSIds.leaderboard_high_score, log);
    }

    [Fact]
    public void InterstitialShowsOnlyAfterItsDelay()
    {
        Start();
        TakeLog();
        GoogleAdmob.Get.ShowInterstitialAd(1);
        Run("wait 0.9");
        Assert.DoesNotContain("show interstitial", TakeLog());
        Run("wait 0.2");
        string log = TakeLog();
        Assert.Contains("show interstitial", log);
        // Only the log text after the show line is searched, so "load ad" must follow the show.
        Assert.Contains("load ad", log.Substring(log.IndexOf("show interstitial")));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MusicOptionMutesAndFadesBackgroundMusic(bool savedOn)
    {
        PlayerPrefs.SetInt("IsMusicOn", savedOn ? 1 : 0);
        Start();
        AudioSource music = Object.FindObjectsOfType<AudioSource>().Single();
        Assert.True(music.isPlaying);
        Assert.Equal(!savedOn, music.mute);
        Run("click Option", "click Music");
        // The music keeps playing either way. Turning it off mutes at once. Turning it on unmutes
        // at half volume or less and fades to 1 within 0.6 s.
        if (savedOn)
        {
            Assert.True(music.mute);
            return;
        }
        Assert.False(music.mute);
        Assert.InRange(music.volume, 0f, 0.5f);
        Run("wait 0.6");
        Assert.Equal(1f, music.volume);
        Run("click Music");
        Assert.True(music.mute);
    }
}
