/*
 * Checks the menu scenes by finding live components by name and reading the screen and log text.
 * It covers the high score and version display, the banner request, the option toggles and their
 * icons, the stage select with stars, paging and Continue, the leaderboard, Rate and Quit buttons,
 * the continue popup's scale-in and the tutorial's eliminate animation.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Returns the first component of type T with the given name, and, when a parent name is given,
    /// that parent. It returns null if there is none.
    /// </summary>
    static T Find<T>(string name, string parent = null) where T : Component =>
        Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name && (parent == null || c.transform.parent.name == parent));

    static Sprite Icon(string button) => Find<Button>(button).GetComponent<Image>().sprite;

    [Fact]
    public void StartShowsHighScoreVersionAndAsksForBanner()
    {
        PlayerPrefs.SetInt("HighScore", 1234);
        Start();
        string s = Screen();
        Assert.Contains("HighScore: 1234", s);
        Assert.Contains("Version: " + Application.version, s);
        Assert.Contains("Ads: show banner", TakeLog());
    }

    [Fact]
    public void OptionsFlipSaveAndShowTheirIcons()
    {
        Start();
        Run("click Option");
        Assert.Same(AssetManager.Get.mMusicOn, Icon("Music"));
        Assert.Same(AssetManager.Get.mAutoRotationOn, Icon("AutoRotation"));
        Run("click Music", "click AutoRotation");
        // Each option flips to off and is stored as 0; the default of 1 shows a missing key would
        // read as on. Each icon switches to its off sprite.
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("IsAutoRotationOn", 1));
        Assert.Same(AssetManager.Get.mMusicOff, Icon("Music"));
        Assert.Same(AssetManager.Get.mAutoRotationOff, Icon("AutoRotation"));
        Run("click Close", "click Quit");
        Assert.DoesNotContain("no button", TakeLog());

        // Restarts through Player.Start directly, so the settings are read back from the prefs the
        // clicks saved.
        Player.Start(Prefs, 0, 1f / 60f);
        Assert.False(SuperScene.IsMusicOn);
        Assert.False(SuperScene.IsAutoRotationOn);
        Run("click Option");
        Assert.Same(AssetManager.Get.mMusicOff, Icon("Music"));
        Assert.Same(AssetManager.Get.mAutoRotationOff, Icon("AutoRotation"));
        Run("click Music");
        Assert.True(SuperScene.IsMusicOn);
        Assert.Same(AssetManager.Get.mMusicOn, Icon("Music"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StageSelectListsStagesWithStarsPagesAndContinue(bool saved)
    {
        PlayerPrefs.SetInt("IsThereSetGame", saved ? 1 : 0);
        // Stage 1 gets one star, stage 2 three, and stage 3 none.
        SuperScene.SaveStageResult(LvInfoManager.GetStageNameByIndex(0), SuperScene.STAGE_RESULT.CLEAR_1);
        SuperScene.SaveStageResult(LvInfoManager.GetStageNameByIndex(1), SuperScene.STAGE_RESULT.CLEAR_3);
        Start();
        // Stage labels exist only after Game opens the select screen. Each page button is tried in
        // turn and still shows exactly stages 1-1 to 1-3.
        Assert.DoesNotContain("Label: 1 - 1", Screen());
        foreach (string page in new[] { "NextPage", "PrevPage" })
        {
            Run("click Game", "click " + page);
            Assert.DoesNotContain("no button", TakeLog());
            string s = Screen();
            for (int i = 1; i <= 3; i++) Assert.Contains("Label: 1 - " + i, s);
            Assert.DoesNotContain("Label: 1 - 4", s);
        }

        // The last Image under each of the first three stage buttons is its star. A stage with no
        // result has it disabled and has no sprite.
        Image[] stars = SelectCanvsManager.Get.GetStageBtns.Take(3).Select(b => b.GetComponentsInChildren<Image>().Last()).ToArray();
        Assert.True(stars[0].enabled && stars[0].sprite.name == "Star1");
        Assert.True(stars[1].enabled && stars[1].sprite.name == "Star3");
        Assert.False(stars[2].enabled);
        Assert.Null(stars[2].sprite);
        // A Continue button is present on both canvases only when the saved-game flag is set.
        Assert.Equal(saved, Find<Button>("Continue", "StageSelectCanvas") != null);
        Assert.Equal(saved, Find<Button>("Continue", "MenuCanvas") != null);
    }

    [Fact]
    public void LeaderboardRateAndQuit()
    {
        PlayerPrefs.SetInt("HighScore", 4321);
        Start();
        TakeLog();
        Run("click Leaderboard");
        string log = TakeLog();
        // Leaderboard first reports the stored high score, then shows the board.
        Assert.Contains("report score 4321 to " + GPGSIds.leaderboard_high_score, log);
        Assert.Contains("show leaderboard " + GPGSIds.leaderboard_high_score, log);
        Run("click Rate");
        Assert.Matches(@"OpenURL: https://\S+", TakeLog());
        // Execute returns false for the Quit click. Afterwards the prefs JSON in the test's folder
        // holds HighScore 4321.
        Assert.False(Player.Execute("click Quit"));
        Assert.Contains("\"HighScore\":4321", File.ReadAllText(Path.Combine(Prefs, "PlayerPrefs.json")));
    }

    [Fact]
    public void TutorialEliminateFlagAndContinuePopup()
    {
        Start();
        Transform panel = Find<MainSceneContinueCanvas>("ContinueCanvas").transform.GetChild(0);
        MainSceneContinueCanvas.SetActive(true);
        Run("wait 0.05");
        // The popup panel scales in, between 1% and 99% at 0.05 s, and is at full size by 0.55 s.
        Assert.InRange(panel.localScale.x, 0.01f, 0.99f);
        Run("wait 0.5");
        Assert.Equal(Vector3.one, panel.localScale);

        Run("click Tutorial", "wait 0.5");
        TutorialAnimationManager anim = Find<TutorialAnimationManager>("TutorialAnimationManager");
        // The flag drives the animation. Blocks shrink below 0.1 scale within about a second and
        // return to scale one once the flag is cleared.
        anim.startEliminateAnimation = true;
        Run("wait 0.1");
        Assert.All(anim.eliminatableBlocks, b => Assert.InRange(b.transform.localScale.x, 0.01f, 0.99f));
        Run("wait 1");
        Assert.All(anim.eliminatableBlocks, b => Assert.True(b.transform.localScale.x < 0.1f));
        anim.startEliminateAnimation = false;
        Run("wait 0.1");
        Assert.All(anim.eliminatableBlocks, b => Assert.Equal(Vector3.one, b.transform.localScale));
    }
}
