using UnityEngine;

/// <summary>
/// The shapes: four offsets around the pivot per rotation, and the block colours.
/// </summary>
public static class DefTetrimo
{
    public enum TETRIO { O, T, S, Z, L, J, Y, COUNT_OF }

    // [shape, rotation, block]
    public static Vector2[,,] tetrimo = new Vector2[(int)TETRIO.COUNT_OF, 4, 4];

    // Indexed by Block.COLOR.
    public static Color[] TetrimosColor =
    {
        new Color(1.0f, 0.85f, 0.1f),   // O
        new Color(0.6f, 0.2f, 0.8f),    // T
        new Color(0.2f, 0.8f, 0.2f),    // S
        new Color(1.0f, 0.5f, 0.0f),    // Z
        new Color(0.2f, 0.4f, 1.0f),    // L
        new Color(0.0f, 0.8f, 0.9f),    // J
        new Color(1.0f, 0.5f, 0.8f),    // Y
        Color.red,                      // Target
    };

    static DefTetrimo()
    {
        // Rotation 0 as x,y pairs; each holds the pivot (0,0).
        int[,] _shapes =
        {
            { 0, 0, 1, 0, 0, 1, 1, 1 },     // O
            { -1, 0, 0, 0, 1, 0, 0, 1 },    // T
            { -1, 0, 0, 0, 0, 1, 1, 1 },    // S
            { -1, 1, 0, 1, 0, 0, 1, 0 },    // Z
            { -1, 0, 0, 0, 1, 0, 1, 1 },    // L
            { -1, 1, -1, 0, 0, 0, 1, 0 },   // J
            { -1, 1, 1, 1, 0, 0, 0, -1 },   // Y
        };

        for (int s = 0; s < (int)TETRIO.COUNT_OF; s++)
        {
            for (int b = 0; b < 4; b++)
            {
                int _x = _shapes[s, b * 2];
                int _y = _shapes[s, b * 2 + 1];
                // Each rotation is a quarter turn the way gravity turns: (x,y) -> (y,-x).
                for (int r = 0; r < 4; r++)
                {
                    tetrimo[s, r, b] = new Vector2(_x, _y);
                    int _t = _x;
                    _x = _y;
                    _y = -_t;
                }
            }
        }
    }
}
