using UnityEngine;

/// <summary>
/// Enumerates seven speaker ids for dialogue lines, starting with Trindoon.
/// </summary>
public enum Speaker
{
    Trindoon,
    Chernorot,
    Premudra,
    ZeleniyOstap,
    Goopalo,
    PremudraCorova,
    AlienSwordsman
}
