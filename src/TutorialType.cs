using UnityEngine;

/// <summary>
/// Enumerates tutorial kinds: None (0), Tap (1) and Swipe (2).
/// </summary>
public enum TutorialType
{
    None,
    Tap,
    Swipe,
}
