using UnityEngine;

/// <summary>
/// Small geometry helpers for the units.
/// </summary>
public static class Utility
{
    /// <summary>
    /// The point of the collider's bounds nearest to the position; a position inside them is
    /// returned as it is.
    /// </summary>
    public static Vector2 ClosestPoint(Collider2D collider, Vector2 position)
    {
        Bounds bounds = collider.bounds;
        return new Vector2(Mathf.Clamp(position.x, bounds.min.x, bounds.max.x), Mathf.Clamp(position.y, bounds.min.y, bounds.max.y));
    }
}
