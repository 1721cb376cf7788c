/*
 * Enumerates seven achievement ids: a kill count, survival waves and combo sizes.
 */
using UnityEngine;

public enum AchievementEnum
{
    Kills10k,
    Survivial3wave,
    Survivial10wave,
    Survivial20wave,
    x10combo,
    x50combo,
    x100combo,
}
