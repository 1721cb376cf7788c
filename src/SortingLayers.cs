/// <summary>
/// Depth (z) values for popups. Callers offset from it, e.g. BoosterNotificationLayers - 0.001f
/// puts text just in front of its window, as the other popups do from 0.
/// </summary>
public static class SortingLayers
{
    public const float BoosterNotificationLayers = 0f;
}
