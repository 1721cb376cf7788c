using UnityEngine;

/// <summary>
/// Enumerates water states: None, then three levels, then angry and peaceful variants of two of
/// them.
/// </summary>
public enum WaterType
{
    None,
    Low,
    Middle,
    High,
    MiddleAngry,
    LowAngry,
    MiddlePeaseful,
    LowPeaseful
}
