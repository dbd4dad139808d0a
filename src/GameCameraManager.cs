using UnityEngine;

/// <summary>
/// The game camera; turns about z so that gravity points down on screen.
/// </summary>
public class GameCameraManager : MonoBehaviour
{
    protected static GameCameraManager instance;

    // Camera angle per gravity: BOT, LEFT, TOP, RIGHT.
    protected static readonly float[] mAngles = { 0, -90, 180, 90 };

    protected Camera mCamera;

    public static Camera TouchCamera { get { return instance.mCamera; } }

    void Awake()
    {
        instance = this;
        mCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// Does nothing when auto rotation is off.
    /// </summary>
    public static void Rotate(Gravity_.DIRECTION _direction)
    {
        if (SuperScene.IsAutoRotationOn == false)
            return;

        instance.transform.rotation = Quaternion.Euler(0, 0, mAngles[(int)_direction]);
    }
}
