using UnityEngine;

namespace DefaultNamespace
{
    /// <summary>
    /// The game's own wrapper for its attribution analytics: each event is logged by name with the
    /// level it happened on.
    /// </summary>
    public static class Adjust
    {
        public static void TrackEvent(string eventName, int level)
        {
            Debug.Log("Adjust event: " + eventName + " level " + level);
        }
    }
}
