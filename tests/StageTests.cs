/*
 * Plays stage mode from the menu and checks how scenes and PlayerPrefs move between Main, Game and
 * Tutorial. It covers clearing stage 1-1 for three stars, stepping Next through all three stages
 * back to the menu, the tutorial's first-play interception with its returns, Retry and Main from a
 * cleared stage, and the stage maker's layout and reapply. GameDealer.StageClear forces a clear
 * where playing the stage would take too long.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// True when the named scene is currently loaded.
    /// </summary>
    static bool Loaded(string s) { return SceneManager.GetSceneByName(s).isLoaded; }
    static Hashtable Board() { return GameDealer.Get.blockHT; }

    // Seed 1 deals a T; a tap stands it on its stem, which drops into the gap at (0,1).
    void ClearStage1()
    {
        Start(1);
        Run("click Game", "click 1 - 1", "wait 0.1");
        Run("press 540 960", "release", "wait 14");
    }

    [Fact]
    public void StageClearSavesStarsAndNextWalksTheLedger()
    {
        Start(1);
        Run("click Game", "click 1 - 1", "wait 0.1");
        // Stage 1-1 starts with eight blocks, a target at key 909, one goal and a limit of two
        // turns.
        Assert.Equal(8, Board().Count);
        Assert.Equal(Block.COLOR.Target, ((Block)Board()[909]).color);
        string s = Screen();
        Assert.Contains("Main: 1", s);
        Assert.Contains("Mod: RED BLOCKS", s);
        Assert.Contains("TurnLimit: 2", s);
        Assert.DoesNotContain("Words:", s);

        // The single tap and the fall clear the stage. It is stored as three stars, and the
        // saved-game flag is cleared.
        Run("press 540 960", "release", "wait 14");
        s = Screen();
        Assert.Contains("Words: 1 - 1 CLEAR", s);
        Assert.Contains("Main: 0", s);
        Assert.Equal(3, PlayerPrefs.GetInt("Stage_Lv_1"));
        Assert.False(SuperScene.IsThereSavedGame());

        Run("click Next", "wait 0.5");
        s = Screen();
        Assert.Contains("Sub: 1 - 2", s);
        Assert.DoesNotContain("Words:", s);
        // Stage 1-2 has a heavy-shielded block at key 808.
        Assert.Equal(Block.TYPE.HEAVY_SHIELD, ((Block)Board()[808]).GetBlockType());

        GameDealer.Get.StageClear();
        Run("click Next", "wait 0.5");
        Assert.Contains("Sub: 1 - 3", Screen());
        GameDealer.Get.StageClear();
        Run("click Next", "wait 0.5");
        // After the last of the three stages, Next returns to the main menu and unloads the Game
        // scene.
        Assert.Contains("HighScore:", Screen());
        Assert.False(Loaded("Game"));
    }

    [Fact]
    public void TutorialOnceWalksStepsAndReturnsWhereItCameFrom()
    {
        // firstPlay true leaves StageFirstPlay unset, so entering a stage goes through the
        // tutorial first.
        Start(0, firstPlay: true);
        Run("click Tutorial", "wait 0.1");
        Assert.Contains("Title: MOVE", Screen());
        Run("click Prev", "wait 0.1");
        Assert.Contains("HighScore:", Screen());
        Assert.False(Loaded("Tutorial"));

        // The first stage entry shows the tutorial in place of the Game scene and stores
        // StageFirstPlay as 0.
        Run("click Game", "click 1 - 2", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("StageFirstPlay", 1));
        Assert.False(Loaded("Game"));
        Assert.Contains("Title: MOVE", Screen());
        foreach (string t in new[] { "ROTATE", "3x3 ELIMINATE", "ELIMINATE ALL RED BLOCKS!" })
        {
            Run("click Next");
            Assert.Contains("Title: " + t, Screen());
        }
        Run("click Prev");
        Assert.Contains("Title: 3x3 ELIMINATE", Screen());
        Run("click Next");
        // The animator's trigger record shows each Next and Prev step firing its transition in
        // order.
        Assert.Equal(new[] { "Move2Rotate", "Rotate2Eliminate", "Eliminate2RedBlocks", "RedBlocks2Eliminate", "Eliminate2RedBlocks" },
            UnityEngine.Object.FindObjectsOfType<Animator>()[0].Triggers);

        // Next on the last step starts the stage the player picked, 1-2.
        Run("click Next", "wait 0.5");
        Assert.False(Loaded("Tutorial"));
        Assert.Contains("Sub: 1 - 2", Screen());
        Assert.Equal(8, Board().Count);
        DefTetrimo.TETRIO shape = TetrimoControll.Get.ControlledTetrimoInfo.Shape;

        Run("click Tutorial", "wait 0.1");
        Assert.Contains("Title: MOVE", Screen());
        Assert.False(Loaded("Game"));
        // Prev from a tutorial opened in a game returns to the same game with the same board and
        // piece.
        Run("click Prev", "wait 0.5");
        Assert.Contains("Sub: 1 - 2", Screen());
        Assert.Equal(8, Board().Count);
        Assert.Equal(shape, TetrimoControll.Get.ControlledTetrimoInfo.Shape);

        GameDealer.Get.StageClear();
        // With StageFirstPlay now 0, entering 1-1 skips the tutorial.
        Run("click Main", "wait 0.1", "click Game", "click 1 - 1", "wait 0.5");
        Assert.False(Loaded("Tutorial"));
        Assert.Contains("Sub: 1 - 1", Screen());
    }

    [Fact]
    public void RetryMainAndTutorialFromTheGame()
    {
        ClearStage1();
        // After the clear the board holds three blocks, including key 912. Retry restores the
        // original eight, drops 912, and resets the goal count and message.
        Assert.Equal(3, Board().Count);
        Assert.NotNull(Board()[912]);
        Run("click Retry", "wait 0.5");
        Assert.Equal(8, Board().Count);
        Assert.Null(Board()[912]);
        string s = Screen();
        Assert.Contains("Main: 1", s);
        Assert.Contains("Sub: 1 - 1", s);
        Assert.DoesNotContain("Words:", s);

        Run("click Tutorial", "wait 0.1");
        Assert.Contains("Title: MOVE", Screen());
        Assert.False(Loaded("Game"));
        Run("click Prev", "wait 0.5");
        GameDealer.Get.StageClear();
        Run("click Main", "wait 0.1");
        Assert.Contains("HighScore:", Screen());
        Assert.False(Loaded("Game"));
    }

    [Fact]
    public void StageMakerLaysOutTargetsAndShields()
    {
        Start();
        TakeLog();
        Run("stagemaker Lv_2");
        // Stage maker prints one line for each of Lv_2's eight settings. Targets are drawn at 0.7
        // scale turned 45 degrees, other blocks at full scale. Each line ends with the setting
        // read back.
        string[] lines = TakeLog().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        Assert.Equal(8, lines.Length);
        Assert.Contains("Target_LIGHT_SHIELD 0/0 at (0.0, 0.0, 0.0) scale (0.7, 0.7, 0.7) rotation 45 shield LightShield(Clone) -> Target LIGHT_SHIELD 0/0", lines);
        Assert.Contains("L_HEAVY_SHIELD -1/-1 at (-1.0, -1.0, 0.0) scale (1.0, 1.0, 1.0) rotation 0 shield HeavyShield(Clone) -> L HEAVY_SHIELD -1/-1", lines);
        Assert.Contains("L_NORMAL 1/1 at (1.0, 1.0, 0.0) scale (1.0, 1.0, 1.0) rotation 0 shield none -> L NORMAL 1/1", lines);
    }

    [Fact]
    public void StageMakerReapplyReplacesTheShield()
    {
        Start();
        Run("stagemaker Lv_2");
        StageMakerManager maker = UnityEngine.Object.FindObjectsOfType<StageMakerManager>()[0];
        LvSetting t = maker.lvsRoot.GetComponentsInChildren<LvSetting>().First(l => l.Get.GetBlockColor == Block.COLOR.Target);
        // Reapplying a heavy shield at (2, 3) moves the block and leaves exactly one shield
        // sprite. Changing it to NORMAL removes the attached sprite and every shield child.
        t.Set(new LvS(new[] { 2, 3 }, Block.COLOR.Target, Block.TYPE.HEAVY_SHIELD));
        maker.ApplyLvSetting(t);
        Assert.Equal("HeavyShield(Clone)", t.attachted_sr.name);
        Assert.Single(t.GetComponentsInChildren<SpriteRenderer>(), r => r.name.EndsWith("Shield(Clone)"));
        Assert.Equal(new Vector3(2, 3, 0), t.transform.localPosition);
        t.Set(new LvS(new[] { 2, 3 }, Block.COLOR.L, Block.TYPE.NORMAL));
        maker.ApplyLvSetting(t);
        Assert.Null(t.attachted_sr);
        Assert.DoesNotContain(t.GetComponentsInChildren<SpriteRenderer>(), r => r.name.EndsWith("Shield(Clone)"));
    }
}
