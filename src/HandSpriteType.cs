using UnityEngine;

/// <summary>
/// Enumerates hand sprite states: None (0), Open (1) and Close (2).
/// </summary>
public enum HandSpriteType
{
    None,
    Open,
    Close
}
