/*
 * Enumerates four directions, Up through Right at 0 to 3, with None set to -1.
 */
using UnityEngine;

public enum DirectionType
{
    None = -1,
    Up,
    Down,
    Left,
    Right
}
