/*
 * Plays the endless Infinity mode with scripted touches and with saved games written straight into
 * PlayerPrefs. It covers moving and rotating the piece, timed falls, landing followed by a gravity
 * turn, wall kicks, 3x3 clears with shields, falling off the board and the game-over chain. Save
 * writes a complete saved game before Start, and the menu's Continue button loads it. Snapshot
 * turns the board, the piece, the queue and the score into one string, so a game can be compared
 * before and after an engine restart.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using D = Gravity_.DIRECTION;

public class EndlessTests : GameTest
{
    static TetrimoInfo Piece => TetrimoControll.Get.ControlledTetrimoInfo;
    static Vector3 At => Piece.Gobj.transform.position;
    static GameDealer Dealer => GameDealer.Get;

    void NewGame(int seed = 1) { Start(seed); Run("click Game", "click Infinity", "wait 0.5"); }

    /// <summary>Press at the centre, then n moves of (dx, dy) pixels a frame, then release.</summary>
    void Drag(int dx, int dy, int n)
    {
        // Each move is offset i steps from the press point rather than from the previous move.
        // Drag(0, -60, 3) therefore visits y 900, 840 and 780.
        var c = new List<string> { "press 540 960" };
        for (int i = 1; i <= n; i++) c.Add($"move {540 + dx * i} {960 + dy * i}");
        c.Add("release");
        Run(c.ToArray());
    }

    /// <summary>A saved endless game (cells centre-relative, value color*100+type), continued from the menu.</summary>
    internal static void Save(int gravity, int shape, int rotation, int score, params (int x, int y, int v)[] cells)
    {
        // This flag makes Continue available. Cell coordinates are centre-relative, so (0, -9) is
        // stored under the key of cell (9, 0).
        PlayerPrefs.SetInt("IsThereSetGame", 1);
        foreach (var c in cells) PlayerPrefs.SetInt(Common.IntToKey(c.x + 9, c.y + 9).ToString(), c.v);
        PlayerPrefs.SetInt("GravityDirection", gravity);
        PlayerPrefs.SetInt("CurTetrimoShape", shape);
        PlayerPrefs.SetInt("CurTetrimoRotation", rotation);
        PlayerPrefs.SetInt("Score", score);
        PlayerPrefs.SetInt("Mod", 0);
    }

    [Fact]
    public void DragTapFallAndLand()
    {
        NewGame();
        Vector3 _at = At;
        int _rot = Piece.Rotation;
        // A 60-pixel drag moves the piece one cell: here once screen-left and once screen-down.
        Drag(-60, 0, 1);
        Drag(0, -60, 1);
        Assert.Equal(_at + new Vector3(-1, -1, 0), At);
        // Dragging up, against BOT gravity, neither moves nor rotates the piece.
        Drag(0, 60, 3);
        Assert.Equal(_at + new Vector3(-1, -1, 0), At);
        Assert.Equal(_rot, Piece.Rotation);
        // Gravity pulls the piece one row by 1.3 s and a second row by 1.5 s.
        Run("wait 1.3");
        Assert.Equal(_at.y - 1, At.y);
        Run("wait 0.2");
        Assert.Equal(_at.y - 2, At.y);

        // A quick tap rotates the piece one step. A press held for 0.3 s before release does not.
        Run("press 540 960", "release");
        Assert.Equal((_rot + 1) % 4, Piece.Rotation);
        Run("press 540 960", "wait 0.3", "release");
        Assert.Equal((_rot + 1) % 4, Piece.Rotation);

        // References to the queue are kept so the test can check that the queue shifts by exactly
        // one piece after landing.
        TetrimoInfo _next = Dealer.NextTetrimoInfo, _next2 = _next.Next;
        Drag(0, -60, 20);
        // The dropped piece lands, and gravity is still BOT at 1.6 s. It turns to LEFT by 2.1 s.
        Run("wait 1.6");
        Assert.Equal(D.BOT, Dealer.GravityDirection);
        Run("wait 0.5");
        Assert.Equal(D.LEFT, Dealer.GravityDirection);
        // The board now holds six blocks, and the next piece becomes the controlled one in the new
        // gravity's rotation. The piece that was second in the queue moves to the front, and the
        // third queued piece has rotation BOT.
        Assert.Equal(6, Dealer.blockHT.Count);
        Assert.Equal(_next.Shape, Piece.Shape);
        Assert.Equal((int)D.LEFT, Piece.Rotation);
        Assert.Same(_next2, Dealer.NextTetrimoInfo);
        Assert.Equal((int)D.BOT, Dealer.NextTetrimoInfo.Next.Next.Rotation);
    }

    [Fact]
    public void KickedRotationPastABlockStaysOnBoard()
    {
        // T, flat side up at the top edge; turning it needs a kick down, which the unturned T
        // could not take past the block under its right end.
        Save(0, 1, 2, 0, (1, 8, 1));
        Start();
        // One tap turns rotation 2 into 3, and the kicked piece ends at the centre column, eight
        // rows up, still inside the ±9 board range.
        Run("click Continue", "wait 0.1", "press 540 960", "release");
        Assert.Equal(3, Piece.Rotation);
        Assert.Equal(Dealer.Center + new Vector3(0, 8, 0), At);
    }

    [Fact]
    public void FullSquareClearsScoresAndSparesShield()
    {
        // O piece over a 3x3 at the bottom missing (0,-7) and (1,-7); its centre is heavy-shielded.
        Save(0, 0, 0, 0, (-1, -9, 1), (0, -9, 1), (1, -9, 1), (-1, -8, 1), (0, -8, 3), (1, -8, 701), (-1, -7, 1));
        Start();
        Run("click Continue", "wait 0.5");
        // A long drag down drops the O piece to complete the 3x3. The clear gains 10 points and
        // raises the stored HighScore to 10.
        Drag(0, -60, 20);
        Run("wait 2.5");
        string _screen = Screen();
        Assert.Contains("Gain: +10", _screen);
        Assert.Contains("Main: 10", _screen);
        Assert.Equal(10, PlayerPrefs.GetInt("HighScore"));
        Run("wait 1.5");
        // Afterwards three keys remain. The shielded centre, key 901, survives with one layer
        // fewer, as LIGHT_SHIELD, and gravity has turned to LEFT.
        Assert.Equal(new[] { 901, 903, 1003 }.OrderBy(k => k), Dealer.blockHT.Keys.Cast<int>().OrderBy(k => k));
        Assert.Equal(Block.TYPE.LIGHT_SHIELD, ((Block)Dealer.blockHT[901]).GetBlockType());
        Assert.Equal(D.LEFT, Dealer.GravityDirection);
    }

    [Fact]
    public void FallOffShieldsAndWarnsThenEndsGame()
    {
        NewGame();
        // Screen-left three cells clears the two starting blocks, then down off the board.
        Drag(-60, 0, 3);
        Drag(0, -60, 20);
        Run("wait 2");
        Assert.Equal(D.LEFT, Dealer.GravityDirection);
        // Both starting blocks are gone. The piece's four blocks are all heavy-shielded, four
        // warning markers are shown, and the game is not over yet.
        Assert.Equal(2, Dealer.blockHT.Count);
        for (int i = 0; i < 4; i++) Assert.Equal(Block.TYPE.HEAVY_SHIELD, Piece.GetBlockType(i));
        Assert.Equal(4, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Warning(Clone)"));
        Assert.DoesNotContain("GAME OVER", Screen());

        Drag(-60, 0, 3);
        Drag(0, -60, 20);
        TakeLog();
        int _frames = 0;
        while (!Screen().Contains("Words: GAME OVER") && _frames++ < 300) Run("wait 0.05");
        Assert.InRange(_frames, 1, 299);
        string _log = TakeLog();
        // Game over reports score 0 to the leaderboard and clears the saved-game flag. The
        // interstitial appears between 0.9 s and 1.1 s later.
        Assert.Contains("PlayGames: report score 0 to " + GPGSIds.leaderboard_high_score, _log);
        Assert.Equal(0, PlayerPrefs.GetInt("IsThereSetGame"));
        Run("wait 0.9");
        Assert.DoesNotContain("Ads: show interstitial", TakeLog());
        Run("wait 0.2");
        Assert.Contains("Ads: show interstitial", TakeLog());
    }

    [Fact]
    public void ContinuedEndlessGameOverAStageSaveIsReseededWhenEmptied()
    {
        // An endless save left over a stage save's level; the O piece completes the bottom 3x3.
        Save(0, 0, 0, 0, (-1, -9, 1), (0, -9, 1), (1, -9, 1), (-1, -8, 1), (-1, -7, 1));
        PlayerPrefs.SetString("LvInfo_Name", LvInfoManager.GetStageNameByIndex(0));
        Start();
        Run("click Continue", "wait 0.5");
        // The game is continued once, saved, and the engine reset, then continued again, so the
        // second load reads an endless save that sits next to a stage name.
        PlayerPrefs.Save();
        Engine.Reset();
        Start();
        Run("click Continue", "wait 0.5");
        Drag(0, -60, 20);
        Run("wait 4");
        // Once the clear empties the board, only the cells (8, 8) and (9, 9) are left on it.
        Assert.Equal(new[] { Common.IntToKey(8, 8), Common.IntToKey(9, 9) }, Dealer.blockHT.Keys.Cast<int>().OrderBy(k => k));
    }

    /// <summary>
    /// Lists blocks in key order as key:color:type, then gravity, the piece's shape, rotation and
    /// position, and the whole queue down to null. It ends with the piece's four block types and
    /// the screen's Main: line. First throws if that line is missing.
    /// </summary>
    static string Snapshot()
    {
        var _s = Dealer.blockHT.Keys.Cast<int>().OrderBy(k => k)
            .Select(k => { Block b = (Block)Dealer.blockHT[k]; return $"{k}:{b.color}:{b.GetBlockType()}"; }).ToList();
        _s.Add($"{Dealer.GravityDirection} {Piece.Shape}/{Piece.Rotation} at {At}");
        for (TetrimoInfo n = Dealer.NextTetrimoInfo; n != null; n = n.Next) _s.Add($"next {n.Shape}/{n.Rotation}");
        for (int i = 0; i < 4; i++) _s.Add(Piece.GetBlockType(i).ToString());
        return string.Join("\n", _s) + "\n" + Screen().Split('\n').First(l => l.StartsWith("Main:"));
    }

    [Fact]
    public void ContinuedGameHasSameBoardPieceGravityScore()
    {
        // Gravity TOP: a T turned twice rises into a 3x3 missing its bottom row; score 40.
        Save(2, 1, 2, 40, (-1, 1, 101), (0, 1, 703), (1, 1, 101), (-1, 2, 101), (0, 2, 101), (1, 2, 101));
        Start();
        Run("click Continue", "wait 0.5");
        Drag(0, -60, 20);
        Run("wait 4");
        // After landing and clearing, gravity TOP has turned to RIGHT and the score is 50, that is
        // 40 + 10. Cell (0, 1), key 910, kept its color and lost one shield layer.
        Assert.Equal(D.RIGHT, Dealer.GravityDirection);
        string _left = Snapshot();
        Assert.Contains("Main: 50", _left);
        Assert.Contains("910:Target:LIGHT_SHIELD", _left);

        // The save is forced to disk and the engine reset before continuing, so the second
        // snapshot comes only from what was saved.
        PlayerPrefs.Save();
        Engine.Reset();
        Start();
        Run("click Continue", "wait 0.5");
        Assert.Equal(_left, Snapshot());
    }
}
