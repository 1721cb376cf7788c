using UnityEngine;

/// <summary>
/// Enumerates hand choices: None (0), Left (1) and Right (2).
/// </summary>
public enum Hand
{
    None,
    Left,
    Right
}
