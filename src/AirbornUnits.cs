/*
 * Enumerates eight airborne unit kinds: four base kinds, then four Water variants.
 */
using UnityEngine;

public enum AirbornUnits
{
    Swordsman,
    TntMan,
    Pistoler,
    Rifleman,

    WaterTntMan,
    WaterPistoler,
    WaterSwordsman,
    WaterRifleman,
}
