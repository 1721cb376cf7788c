using UnityEngine;

public class TutorialPopup : Popup, ICloseWindow
{
    public tk2dSprite TipTellerSpr { get; set; }
    public GameObject TipObject { get; set; }

    public override void Show()
    {
        //At the moment, first of all we need to deactivate other Ui windows and buttons if they are active,
        //so that player can't see or interact with them while current popup is active.
        UIManager.Instance.pauseScreen.gameObject.SetActive(false);
        // Order matters: other UI is hidden before this becomes the current window, so the player
        // cannot press it while the tip is up.
        UIManager.Instance.SetUnityUIActive(false);
        UIManager.Instance.CurrentOpenedWindow = this;
        Debug.Log("CurrentWindow Changed");
        TipObject.SetActive(true);
        UIManager.Instance.Pause();
    }

    public override void Close()
    {
        Debug.Log("WindowClosed");
        UIManager.Instance.SetUnityUIActive(true);
        UIManager.Instance.CurrentOpenedWindow = null;

        TipObject.SetActive(false);

        // Clearing CurrentPopup before ShowNext is required; ShowNext refuses to show anything
        // while a popup is current.
        UIManager.Instance.gameController.GetComponent<TutorialPopupController>().CurrentPopup = null;
        UIManager.Instance.gameController.GetComponent<TutorialPopupController>().ShowNext();
        // Sound resumes here, while game time resumes only through whatever the next popup or
        // window does.
        SoundManager.UnPause();
    }
}
