// Stands in for the haptics plugin's static class (Vibration): logs each request, vibrates nothing.
using UnityEngine;

public static class Vibration
{
    /// <summary>The game pushes its vibration setting here; while false, requests are logged as off.</summary>
    public static bool VibrationOn = true;

    public static void Vibrate(long milliseconds)
    {
        Debug.Log("Vibration.Vibrate(" + milliseconds + ")" + (VibrationOn ? "" : " (off)"));
    }
}
