using UnityEngine;

/// <summary>
/// Waits the given seconds of GameSceneManager.GameTime, so it pauses with the game.
/// </summary>
public class GameSceneWaitForSeconds : CustomYieldInstruction
{
    protected float mEndTime;

    public GameSceneWaitForSeconds(float _seconds)
    {
        mEndTime = GameSceneManager.GameTime + _seconds;
    }

    public override bool keepWaiting
    {
        get { return GameSceneManager.GameTime < mEndTime; }
    }
}
