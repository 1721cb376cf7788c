using UnityEngine;

/// <summary>
/// Enumerates horizontal spawn choices; Random is 0, then Left and Right.
/// </summary>
public enum HorizontalSpawn
{
    Random,
    Left,
    Right,
}
