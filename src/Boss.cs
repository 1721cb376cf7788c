/*
 * Enumerates nine boss ids, with Tesla's second phase as its own member.
 */
using UnityEngine;

public enum Boss
{
    Biker,
    Sniper,
    Dino,
    MeteoriteBoss,
    Katyusha,
    Crab,
    Tesla,
    TeslaSecondPhase,
    PygmyGod,
}
