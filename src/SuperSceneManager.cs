using UnityEngine;

/// <summary>
/// Base of a scene's manager: holds the scene's state.
/// </summary>
public class SuperSceneManager : MonoBehaviour
{
    public enum STATE { NORMAL, GAME_OVER, STAGE_CLEAR };

    protected STATE mState = STATE.NORMAL;
}
