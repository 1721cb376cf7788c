/*
 * Enumerates eleven achievement categories, such as special kills, pickups, waves, combos and
 * Test.
 */
using UnityEngine;

public enum AchievementType
{
    NuclearKill,
    FuryKill,
    FreezeKill,
    ShieldAbsorb,
    TrindunTeleport,
    BonusPickup,
    LotteryPlay,
    EnemyKill,
    SurvivalWave,
    ComboKill,
    Test,
}
