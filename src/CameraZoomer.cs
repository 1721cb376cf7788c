/*
 * Each frame, copies the public zoomValue into the tk2dCamera's orthographic size when the two
 * differ, so edits apply live.
 */
using UnityEngine;

public class CameraZoomer : MonoBehaviour
{
    private tk2dCamera tk2dCam;

    public float zoomValue = 7;


    private void Awake()
    {
        tk2dCam = GetComponent<tk2dCamera>();
    }

    private void Update()
    {
        if (tk2dCam.CameraSettings.orthographicSize != zoomValue)
        {
            tk2dCam.CameraSettings.orthographicSize = zoomValue;
        }
    }
}
