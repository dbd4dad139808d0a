using UnityEngine;

public static class Common
{
    /// <summary>
    /// x*100 + y of the rounded board-local position.
    /// </summary>
    public static int BlockPositionToKey(Vector3 _position)
    {
        return IntToKey(Mathf.RoundToInt(_position.x), Mathf.RoundToInt(_position.y));
    }

    public static void BlockKeyToPosition(int _key, out int _x, out int _y)
    {
        _x = _key / 100;
        _y = _key % 100;
    }

    public static int IntToKey(int _x, int _y)
    {
        return _x * 100 + _y;
    }

    public static int NextRotation(int _rotation)
    {
        return (_rotation + 1) % 4;
    }

    public static Vector3 Vector2To3(Vector2 _v2)
    {
        return new Vector3(_v2.x, _v2.y, 0);
    }
}
