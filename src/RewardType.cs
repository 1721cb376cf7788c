using UnityEngine;

/// <summary>
/// Enumerates four reward kinds: coins, energy, supers and boosters.
/// </summary>
public enum RewardType
{
    Coins,
    Energy,
    Supers,
    Boosters
}
