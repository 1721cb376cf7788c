// Stands in for 2D Toolkit (tk2d): tk2dCamera and its settings, kept as values (the engine's Camera is not driven from here).
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraSettings
{
    public float orthographicSize = 10f;
}

public class tk2dCamera : MonoBehaviour
{
    private tk2dCameraSettings cameraSettings = new tk2dCameraSettings();
    private float zoomFactor = 1f;

    public tk2dCameraSettings CameraSettings { get { return cameraSettings; } }

    /// <summary>The camera whose settings are used; with no inherited config that is this one.</summary>
    public tk2dCamera SettingsRoot { get { return this; } }

    public float ZoomFactor
    {
        get { return zoomFactor; }
        set { zoomFactor = Mathf.Max(0.01f, value); }
    }
}
