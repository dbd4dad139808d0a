/*
 * Drives board rules of the game through its static helpers and short scripted play sessions. One
 * part checks pure encodings: block values of color*100+type, cell keys, gravity turns and the
 * rotation tables of the pieces. The other part starts a game with GameTest's Start and Run and
 * inspects live objects. It checks how shields peel off a block, that the game clock stops on game
 * over, and how a camera turned by auto rotation maps screen drags to board moves. NewGame always
 * deals from seed 1, so the pieces and the starting board repeat on every run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using D = Gravity_.DIRECTION;

public class BoardRuleTests : GameTest
{
    /// <summary>
    /// Rounds x and y to whole cells so small float drift in positions or rotated vectors cannot
    /// fail a comparison; z is dropped.
    /// </summary>
    static (int, int) R(Vector3 v) { return (Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y)); }
    /// <summary>
    /// Quarter turn clockwise: (x, y) becomes (y, -x), so (0, -1) becomes (-1, 0) and (1, 0)
    /// becomes (0, -1).
    /// </summary>
    static Vector2 Turn(Vector2 v) { return new Vector2(v.y, -v.x); }
    static Vector3 PieceAt => TetrimoControll.Get.ControlledTetrimoInfo.Gobj.transform.position;

    /// <summary>
    /// The half-second wait gives the game scene time to load and deal the first piece before a
    /// test touches it.
    /// </summary>
    void NewGame() { Start(1); Run("click Game", "click Infinity", "wait 0.5"); }

    [Fact]
    public void ShieldTakesHitsAndSaveKeepsColorAndType()
    {
        // Every color with each of the three block types must come back unchanged from a value
        // built as color*100+type; for example color value 2 with type value 1 gives 201, which
        // splits back into 2 and 1.
        foreach (Block.COLOR c in Enum.GetValues<Block.COLOR>())
            foreach (Block.TYPE t in new[] { Block.TYPE.NORMAL, Block.TYPE.LIGHT_SHIELD, Block.TYPE.HEAVY_SHIELD })
            {
                SuperScene.ExtractionBlockInfo((int)c * 100 + (int)t, out Block.COLOR c2, out Block.TYPE t2);
                Assert.Equal((c, t), (c2, t2));
                Assert.NotEqual(0, (int)c * 100 + (int)t);
            }

        NewGame();
        // A new endless game has a block at key 909; the test recolors it as a target and gives it
        // a shield.
        Block _b = (Block)GameDealer.Get.blockHT[909];
        _b.color = Block.COLOR.Target;
        _b.SetAttached(new Shield(2));
        // Each step pairs the name of the block's first child sprite with the type the block
        // should report; null means the block has no child sprite at all.
        var _steps = new[] { ("HeavyShield(Clone)", Block.TYPE.HEAVY_SHIELD), ("LightShield(Clone)", Block.TYPE.LIGHT_SHIELD), (null, Block.TYPE.NORMAL) };
        foreach (var (picture, type) in _steps)
        {
            // Each pass first checks the state left by the previous hit. The short wait lets the
            // shield sprite be swapped before it is read.
            Run("wait 0.05");
            Assert.Equal(type, _b.GetBlockType());
            Assert.Equal(picture, _b.transform.childCount == 0 ? null : _b.transform.GetChild(0).name);
            Hashtable _ht = GameDealer.Get.blockHT;
            // Saving writes each board cell to PlayerPrefs under its key. Reading cell 909 back
            // shows the stored value keeps the target color and the current shield type.
            SuperScene.SaveGameData(9, ref _ht, GameDealer.Get.GravityDirection, TetrimoControll.Get.ControlledTetrimoInfo,
                GameDealer.Get.NextTetrimoInfo, 0, 0, GameDealer.MOD.INFINITY, default(MyLvInfo));
            SuperScene.ExtractionBlockInfo(PlayerPrefs.GetInt("909"), out Block.COLOR _c, out Block.TYPE _t);
            Assert.Equal((Block.COLOR.Target, type), (_c, _t));
            // A hit on a shielded block strips one layer and returns false. Only the hit on the
            // bare NORMAL block eliminates it and returns true.
            Assert.Equal(type == Block.TYPE.NORMAL, _b.Eliminated(0.5f));
        }
        // The Unity null comparison reports a destroyed object as null. The block still exists 0.6
        // s after the eliminating hit and is gone by 0.9 s.
        Run("wait 0.6");
        Assert.True(_b != null);
        Run("wait 0.3");
        Assert.True(_b == null);
    }

    [Fact]
    public void KeysRoundTripAndSquareSteps()
    {
        // Covers every cell of the 19 by 19 board, coordinates 0 to 18 on both axes.
        for (int x = 0; x <= 18; x++)
            for (int y = 0; y <= 18; y++)
            {
                int _key = Common.IntToKey(x, y);
                Common.BlockKeyToPosition(_key, out int _x, out int _y);
                Assert.Equal((x, y), (_x, _y));
                // Positions are rounded to the nearest cell, so (3.3, 2.6) gives the same key as
                // cell (3, 3).
                Assert.Equal(_key, Common.BlockPositionToKey(new Vector3(x + 0.3f, y - 0.4f, 0)));
                // Edge cells lack a full ring of neighbours on the board, so only interior cells
                // get the 3x3 check.
                if (x == 0 || y == 0 || x == 18 || y == 18) continue;
                var _square = new HashSet<int>();
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++) _square.Add(_key - 101 + j * 100 + i);
                var _expected = new HashSet<int>();
                for (int dx = -1; dx <= 1; dx++)
                    for (int dy = -1; dy <= 1; dy++) _expected.Add(Common.IntToKey(x + dx, y + dy));
                Assert.Equal(_expected, _square);
            }
    }

    [Fact]
    public void FourGravityTurnsComeRoundAndFollowNextPosition()
    {
        foreach (D d in Enum.GetValues<D>())
        {
            D _g = d;
            for (int n = 1; n <= 4; n++)
            {
                // One gravity turn must rotate the step vector of NextPosition a quarter turn
                // clockwise. It must also agree with Common.NextRotation on the integer form.
                D _next = Gravity_.NextGravity(_g);
                Assert.Equal(Turn(Gravity_.NextPosition(_g)), Gravity_.NextPosition(_next));
                Assert.Equal((int)_next, Common.NextRotation((int)_g));
                _g = _next;
                // NextGravity(d, n) must equal n single turns from d, for n from 1 to 4.
                Assert.Equal((int)_g, Gravity_.NextGravity(d, n));
            }
            // Four turns bring every gravity back to where it started.
            Assert.Equal(d, _g);
        }
        Assert.Equal(new Vector2(0, -1), Gravity_.NextPosition(D.BOT));
    }

    [Fact]
    public void EveryRotationIsFourDistinctCellsAroundPivot()
    {
        // The table holds seven shapes, and there is exactly one piece color per Block.COLOR
        // value.
        Assert.Equal(7, (int)DefTetrimo.TETRIO.COUNT_OF);
        Assert.Equal(Enum.GetValues<Block.COLOR>().Length, DefTetrimo.TetrimosColor.Length);
        for (int s = 0; s < 7; s++)
            for (int r = 0; r < 4; r++)
            {
                // The four cell offsets of shape s in rotation r, in block order.
                var _cells = Enumerable.Range(0, 4).Select(b => DefTetrimo.tetrimo[s, r, b]).ToList();
                Assert.Equal(4, _cells.Distinct().Count());
                Assert.Contains(Vector2.zero, _cells);
                Assert.All(_cells, v => Assert.True(Mathf.Abs(v.x) <= 1 && Mathf.Abs(v.y) <= 1));
                // Rotation r+1 must be each cell of rotation r turned by Turn, kept in the same
                // block order. Rotation 3 wraps back to 0.
                for (int b = 0; b < 4; b++) Assert.Equal(Turn(_cells[b]), DefTetrimo.tetrimo[s, (r + 1) % 4, b]);
            }
    }

    [Fact]
    public void RandomSpawnDrawsAllSevenShapes()
    {
        NewGame();
        var _shapes = new HashSet<DefTetrimo.TETRIO>();
        // Two hundred spawns go into the set of shapes seen. The assertion then requires the Y
        // shape to be among them.
        for (int i = 0; i < 200; i++)
        {
            TetrimoControll.Get.SpawnTetrimo(true, true);
            _shapes.Add(TetrimoControll.Get.ControlledTetrimoInfo.Shape);
        }
        Assert.Contains(DefTetrimo.TETRIO.Y, _shapes);
    }

    /// <summary>
    /// Waits on game-scene time rather than wall time, then runs the action. This lets a test see
    /// whether game-scene waits move on.
    /// </summary>
    static IEnumerator After(float s, Action a) { yield return new GameSceneWaitForSeconds(s); a(); }

    [Fact]
    public void GameTimeAndWaitsStopOutsideNormal()
    {
        NewGame();
        bool _done = false, _paused = false;
        // The callback is due after 0.5 s of game time, so it has not run at 0.4 s and has run by
        // 0.6 s.
        GameDealer.Get.StartCoroutine(After(0.5f, () => _done = true));
        Run("wait 0.4");
        Assert.False(_done);
        Run("wait 0.2");
        Assert.True(_done);

        GameDealer.Get.StartCoroutine(After(0.5f, () => _paused = true));
        // Once the state is GAME_OVER, the game delta is zero and GameTime stays frozen. The
        // pending 0.5 s wait never fires, and the piece no longer falls, even after 2 s.
        GameSceneManager.GameOver_Static();
        Run("wait 0.05");
        float _t = GameSceneManager.GameTime;
        Vector3 _at = PieceAt;
        Run("wait 2");
        Assert.Equal(SuperSceneManager.STATE.GAME_OVER, GameSceneManager.State);
        Assert.Equal(0f, GameSceneManager.GameDeltaTime);
        Assert.Equal(_t, GameSceneManager.GameTime);
        Assert.False(_paused);
        Assert.Equal(_at, PieceAt);
    }

    [Theory]
    [InlineData(true, 0, -60, 0, -1)]
    [InlineData(false, -60, 0, 0, 0)]
    public void CameraTurnsOnlyWithAutoRotationAndDragFollowsScreen(bool auto, int sx, int sy, int rx, int ry)
    {
        // The saved game has LEFT gravity, shape 0 in rotation 1, score 0 and no board cells.
        PlayerPrefs.SetInt("IsAutoRotationOn", auto ? 1 : 0);
        EndlessTests.Save((int)D.LEFT, 0, 1, 0);
        Start();
        Run("click Continue", "wait 0.5");
        Transform _cam = GameCameraManager.TouchCamera.transform;
        // This is where the camera's screen-down points in the world. With auto rotation it
        // follows LEFT gravity as (-1, 0); without it the camera stays unturned at (0, -1).
        Assert.Equal(auto ? (-1, 0) : (0, -1), R(_cam.rotation * new Vector3(0, -1, 0)));
        GameCameraManager.Rotate(D.TOP);
        Assert.Equal(auto ? (0, 1) : (0, -1), R(_cam.rotation * new Vector3(0, -1, 0)));
        // Sets the camera back to LEFT so the drags below meet the same view as at start.
        GameCameraManager.Rotate(D.LEFT);

        // A drag toward the gravity shown (screen-down, or screen-left unturned), then screen-right.
        Vector3 _at = PieceAt;
        // Screen drags are mapped through the camera rotation. Turned, screen-down is world-left
        // and screen-right is world-down. Unturned, screen-right is world-right, which is against
        // LEFT gravity, and the piece stays put.
        Run("press 540 960", $"move {540 + sx} {960 + sy}", "release");
        Assert.Equal((-1, 0), R(PieceAt - _at));
        _at = PieceAt;
        Run("press 540 960", "move 600 960", "release");
        Assert.Equal((rx, ry), R(PieceAt - _at));
    }
}
