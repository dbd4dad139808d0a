/*
 * Tracks one level's progress. The goal is the number of Target-colored blocks in the level setup,
 * and points and turns are added during play. The turn count is then graded against the level's
 * star thresholds. OpenPoint and ClosePoint bracket a turn so that thisTurnPoint counts only the
 * points added in between.
 */
using UnityEngine;


public struct MyLvInfo
{
    LvInfo lvInfo;
    int curPoint;
    int goalPoint;
    int turn;
    
    bool isOpenPoint;
    int thisTurnPoint;
    public MyLvInfo(LvInfo _lvInfo)
    {
        lvInfo = _lvInfo;
        curPoint = 0;
        goalPoint = 0;
        turn = 0;
        isOpenPoint = false;
        thisTurnPoint = 0;

        // With a null level the goal stays 0, so IsGoal is true from the start.
        if (lvInfo != null)
        {
            foreach (LvS i in lvInfo.GetLvSetting)
                if (i.GetBlockColor == Block.COLOR.Target)
                    ++goalPoint;
        }
        
    }

    public LvInfo GetLvInfo { get { return lvInfo; } }
    public int GetCurPoint { get { return curPoint; } }
    public int ExtraPoint { get { return goalPoint - curPoint; } }
    public int GetGoalPoint { get { return goalPoint; } }
    public bool IsGoal { get { return goalPoint == curPoint; } }
	public int GetTurn { get { return turn; } }
    public int GetThisTurnPoint { get { return thisTurnPoint; } }

    public SuperScene.STAGE_RESULT GetStageResult
    {
        get
        {
            // Fewer turns is better. With Star3 = 10 and Star2 = 15, 8 turns gives three stars, 12
            // gives two and 20 gives one.
            if (turn <= lvInfo.GetStar3) return SuperScene.STAGE_RESULT.CLEAR_3;
            else if (turn <= lvInfo.GetStar2) return SuperScene.STAGE_RESULT.CLEAR_2;
            else return SuperScene.STAGE_RESULT.CLEAR_1;
        }
    }

    public void OpenPoint()
    {
        isOpenPoint = true;
        thisTurnPoint = 0;
    }
    public void ClosePoint()
    {
        isOpenPoint = false;
    }

    public int AddPoint(int _add = 1)
    {
        curPoint += _add;

        if (isOpenPoint)
            thisTurnPoint += _add;
        
        return curPoint;
    }
    public int AddTurn(int _add = 1)
    {
        return turn += _add;
    }

    public void GetStarTurn(out SuperScene.STAGE_RESULT _result, out int _starTun, out float _value)
    {
        _result = GetStageResult;
        switch (_result)
        {
            case SuperScene.STAGE_RESULT.CLEAR_2:
                _starTun = GetLvInfo.GetStar2;
                // This case is reached only when Star3 < turn <= Star2, so the divisor is positive
                // and the value lands in (0, 1]. With Star3 10, Star2 15 and turn 12, it is 0.4.
                _value = (turn - (float)GetLvInfo.GetStar3) / (_starTun - GetLvInfo.GetStar3);
                break;
            case SuperScene.STAGE_RESULT.CLEAR_3:
                _starTun = GetLvInfo.GetStar3;
                _value = turn / (float)_starTun;
                break;
            default:
                _result = SuperScene.STAGE_RESULT.CLEAR_1;
                _starTun = -1;
                _value = 0.0f;
                break;
        }
    }
}
