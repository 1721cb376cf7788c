using UnityEngine;

/// <summary>
/// Enumerates vertical sides: None (0), Up (1) and Down (2).
/// </summary>
public enum SideType
{
    None,
    Up,
    Down
}
