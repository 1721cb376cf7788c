/*
 * Makes Escape close the currently open window, or open the pause screen when no window is open.
 */
using UnityEngine;


public class EscapeButtonController : MonoBehaviour
{
    private UIManager _uiManager;

    private void Start()
    {
        _uiManager = UIManager.Instance;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            if (UIManager.Instance.gameController.SetBlackAntiClickWindow == false)
                GoBack();
    }

    private void GoBack()
    {
        if (_uiManager.CurrentOpenedWindow == null)
        {
            _uiManager.pauseScreen.Open();
        }
        else
        {
            _uiManager.CurrentOpenedWindow.Close();
        }
    }
}
