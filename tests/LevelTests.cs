/*
 * Reads the level ledger and level files through LvInfoManager's static methods without starting
 * the game. The ledger lists three stages, Lv_1 to Lv_3, under zero-based indexes. Indexes and
 * names outside it give "", -1 or null instead of throwing. The playability checks run MyLvInfo
 * through turn counts at and past the star limits.
 */
using System.Linq;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LedgerMapsIndexAndNameBothWaysAndEnds()
    {
        // The LvList section holds three keys, so index i maps to Lv_(i+1) both ways.
        Assert.Equal(3, LvInfoManager.LedgerReader.CountSectionHasKey("LvList"));
        for (int i = 0; i < 3; i++)
        {
            string n = "Lv_" + (i + 1);
            Assert.Equal(n, LvInfoManager.GetStageNameByIndex(i));
            Assert.Equal(i, LvInfoManager.GetStageIndexByName(n));
            Assert.True(LvInfoManager.ContainsStageIndex(i));
            Assert.Equal(n, LvInfoManager.LoadFromStageIndex(i).GetName);
        }
        Assert.False(LvInfoManager.ContainsStageIndex(3));
        Assert.False(LvInfoManager.ContainsStageIndex(-1));
        // Index 3 is just past the end: an empty name, -1 for an unknown name, and no level.
        Assert.Equal("", LvInfoManager.GetStageNameByIndex(3));
        Assert.Equal(-1, LvInfoManager.GetStageIndexByName("Lv_9"));
        Assert.Null(LvInfoManager.LoadFromStageIndex(3));
    }

    [Theory]
    [InlineData("")]
    [InlineData(null)]
    [InlineData("Lv_9")]
    public void UnknownLevelIsNull(string name)
    {
        // Empty, null and unknown names all load as null.
        Assert.Null(LvInfoManager.LoadFromIniFile(name));
    }

    [Fact]
    public void ShieldLevelLoadsAsWritten()
    {
        LvInfo lv = LvInfoManager.LoadFromIniFile("Lv_2");
        Assert.Equal((6, 12), (lv.GetStar3, lv.GetStar2));
        // Entries come back in file order as (color, type, x, y); entry 3 is not checked.
        var s = lv.GetLvSetting.Select(b => (b.GetBlockColor, b.GetBlockType, b.GetPosX, b.GetPosY)).ToArray();
        Assert.Equal(8, s.Length);
        Assert.Equal((Block.COLOR.L, Block.TYPE.HEAVY_SHIELD, -1, -1), s[0]);
        Assert.Equal((Block.COLOR.L, Block.TYPE.NORMAL, 0, -1), s[1]);
        Assert.Equal((Block.COLOR.L, Block.TYPE.LIGHT_SHIELD, 1, -1), s[2]);
        Assert.Equal((Block.COLOR.Target, Block.TYPE.LIGHT_SHIELD, 0, 0), s[4]);
    }

    // Star3 must be the smaller limit (MyLvInfo checks it first); cells distinct and on the board.
    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    public void EveryLevelIsPlayable(int index, int targets)
    {
        LvInfo lv = LvInfoManager.LoadFromStageIndex(index);
        LvS[] s = lv.GetLvSetting;
        // Positions are centre-relative and must lie within -9..9. No two entries may share a
        // cell, and none may have type NON.
        Assert.All(s, b => Assert.InRange(b.GetPosX, -9, 9));
        Assert.All(s, b => Assert.InRange(b.GetPosY, -9, 9));
        Assert.Equal(s.Length, s.Select(b => (b.GetPosX, b.GetPosY)).Distinct().Count());
        Assert.All(s, b => Assert.NotEqual(Block.TYPE.NON, b.GetBlockType));

        MyLvInfo my = new MyLvInfo(lv);
        // The goal count equals the number of target blocks in the level.
        Assert.Equal(targets, my.GetGoalPoint);
        Assert.InRange(lv.GetStar3, 1, lv.GetStar2 - 1);
        // Turn counts run up through the limits. At exactly Star3 the result is three stars, one
        // turn more gives two, and Star2+1 gives one. For Lv_2 (6, 12) that is 6, 7 and 13 turns.
        my.AddTurn(lv.GetStar3);
        Assert.Equal(SuperScene.STAGE_RESULT.CLEAR_3, my.GetStageResult);
        my.AddTurn(1);
        Assert.Equal(SuperScene.STAGE_RESULT.CLEAR_2, my.GetStageResult);
        my.AddTurn(lv.GetStar2 - lv.GetStar3);
        Assert.Equal(SuperScene.STAGE_RESULT.CLEAR_1, my.GetStageResult);
    }
}
