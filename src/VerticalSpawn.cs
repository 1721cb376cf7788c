using UnityEngine;

/// <summary>
/// Enumerates vertical spawn choices; Random is 0, then Up and Bottom.
/// </summary>
public enum VerticalSpawn
{
    Random,
    Up,
    Bottom
}
