using UnityEngine;

/// <summary>
/// Enumerates Trindun attack styles: None, Melee, Shooter and HeavyShooter.
/// </summary>
public enum TrindunAttackType
{
    None,
    Melee,
    Shooter,
    HeavyShooter
}
