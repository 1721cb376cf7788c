using System.IO;
using UnityEngine;

/// <summary>
/// Takes the picture that a share posts: ShareBtnPress saves a screenshot of the current frame in
/// the app's data folder.
/// </summary>
public class ScreenShoot : MonoBehaviour
{
    private const string SHOT_NAME = "goopalo_share.png";

    public void ShareBtnPress()
    {
        ScreenCapture.CaptureScreenshot(Path.Combine(Application.persistentDataPath, SHOT_NAME));
    }
}
