using UnityEngine;

/// <summary>
/// Gravity turns a quarter each piece: BOT, LEFT, TOP, RIGHT and round again.
/// </summary>
public static class Gravity_
{
    public enum DIRECTION { BOT, LEFT, TOP, RIGHT }

    static readonly Vector2[] mNextPositions = { new Vector2(0, -1), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0) };

    public static DIRECTION NextGravity(DIRECTION _direction)
    {
        return (DIRECTION)NextGravity(_direction, 1);
    }

    /// <summary>
    /// The gravity _n turns ahead.
    /// </summary>
    public static int NextGravity(DIRECTION _direction, int _n)
    {
        return ((int)_direction + _n) % 4;
    }

    /// <summary>
    /// One cell toward gravity.
    /// </summary>
    public static Vector2 NextPosition(DIRECTION _direction)
    {
        return mNextPositions[(int)_direction];
    }
}
