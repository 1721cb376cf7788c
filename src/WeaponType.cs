using UnityEngine;

/// <summary>
/// Enumerates weapon kinds; None is 0, then Mace through Clock.
/// </summary>
public enum WeaponType
{
    None,
    Mace,
    Brush,
    Globe,
    Nuclear,
    Clock,
}
