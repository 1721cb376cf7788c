using UnityEngine;

/// <summary>
/// Enumerates rotation choices: None (0), Right (1) and Left (2).
/// </summary>
public enum RotateType
{
    None,
    Right,
    Left
}
