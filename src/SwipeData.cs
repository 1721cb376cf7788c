/*
 * Holds a swipe's start and end points and one of four directions.
 */
using UnityEngine;

public enum SwipeDirection
{
    Up,
    Down,
    Left,
    Right
}
public struct SwipeData
{
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public SwipeDirection Direction;
}
