using UnityEngine;

/// <summary>
/// Enumerates lottery ticket prizes: coins, energy, lottery and health, plus each booster in both a
/// grant form and an Unlock form.
/// </summary>
public enum WinTicketType
{
    coins,
    Immortal,
    Fury,
    nuclear,
    freez,
    armor,
    teleport,
    agro,
    BoostersChanceUp,
    ImmortalUnlock,
    FuryUnlock,
    nuclearUnlock,
    freezUnlock,
    armorUnlock,
    teleportUnlock,
    agroUnlock,
    BoostersChanceUpUnlock,
    energy,
    lottery,
    goopaloHealth,
}
