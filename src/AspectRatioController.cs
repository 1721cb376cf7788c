using UnityEngine;


public class AspectRatioController : MonoBehaviour {

    tk2dCamera gameCamera;

    /// <summary>
    /// The setter updates the camera and _lastZoom, so the camera is only written when the
    /// requested zoom differs from the last one applied.
    /// </summary>
    public float ChangeZoom
    {
        get
        {
            return _lastZoom;
        }

        set
        {
            if(value == _lastZoom)
            {
                return;
            }
            
            gameCamera.ZoomFactor = value;
            _lastZoom = value;
        }
    }

    public float ZoomFactor;
    private float _lastZoom;
    private float _defaultZoom = 1.0f;

    private void Start()
    {
        gameCamera = GetComponent<tk2dCamera>();
        // Screens narrower than 1.55:1, such as 4:3, get a larger orthographic size so the same
        // width stays visible.
        if ((float)Screen.width / (float)Screen.height < 1.55f)
        {
            gameCamera.SettingsRoot.CameraSettings.orthographicSize = 9.3f;
        }
        _defaultZoom = _lastZoom = gameCamera.ZoomFactor;
    }

    void Update()
    {
        ChangeZoom = ZoomFactor;
    }
}
