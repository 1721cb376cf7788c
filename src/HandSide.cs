using UnityEngine;

/// <summary>
/// Enumerates hand sides: None (0), Front (1) and Back (2).
/// </summary>
public enum HandSide
{
    None,
    Front,
    Back
}
