using UnityEngine;

/// <summary>
/// None is last (8), so default(HitReactionType) is BottomLeftBig, not None.
/// </summary>
public enum HitReactionType
{
    BottomLeftBig,
    BottomLeftSmall,
    BottomRightBig,
    BottomRightSmall,
    UpperLeftBig,
    UpperLeftSmall,
    UpperRightBig,
    UpperRightSmall,
    None
}
