using UnityEngine;

/// <summary>
/// Enumerates three special offers, each in a small and a big variant.
/// </summary>
public enum SpecialOffer
{
    specialOneSmall,
    specialOneBig,
    specialTwoSmall,
    specialTwoBig,
    specialThreeSmall,
    specialThreeBig
}
