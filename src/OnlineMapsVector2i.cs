/*
 * Holds a serializable pair of integer coordinates, with a readable string form and component-wise
 * subtraction that builds a new vector and leaves both operands unchanged.
 */
using UnityEngine;

/// <summary>
/// Целочисленный 2D вектор
/// </summary>
[System.Serializable]
public class OnlineMapsVector2i
{
    public int x;
    public int y;

    public OnlineMapsVector2i(int X, int Y)
    {
        x = X;
        y = Y;
    }

    public override string ToString()
    {
        return string.Format("X: {0}, Y: {1}", x, y);
    }

    public static OnlineMapsVector2i operator -(OnlineMapsVector2i v1, OnlineMapsVector2i v2)
    {
        return new OnlineMapsVector2i(v1.x - v2.x, v1.y - v2.y);
    }
}
