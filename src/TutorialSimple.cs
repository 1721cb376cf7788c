/*
 * A three-step tutorial screen whose step comes from the SimpleTutorialStatus key in PlayerPrefs.
 * Open activates the screen, and ChangeScreen picks the sprite and localization ids for the stored
 * step; steps above 2 mark the tutorial complete and close the screen instead. Otherwise Open
 * plays the show animations, registers the window with UIManager and pauses. Close hands control
 * to TutorialPopupController.ShowNext, and disabling the object unpauses sound and UIManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialSimple : BaseInGameScreen
{
    public tk2dTextMesh Headline;
    public tk2dSprite TutorialSprite;
    public tk2dTextMesh InformationText;

    int _tutorialState;
    GameController _gameController;

    List<string> _tytorialImageNameList = new List<string>
    { 
        "TutorialTap",
        "TutorialSwipe",
        "TutorialCatch"
    };
    [SerializeField] private Animation[] _screenAnim;
    protected Animation[] _showAnim { get { return _screenAnim; } }

    protected override void ShowAnim()
    {
        foreach (var animation in _showAnim)
        {
            animation.Play();
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        SoundManager.UnPause();
        UIManager.Instance.UnPause();
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        ChangeScreen();
        // For finished tutorials ChangeScreen has already called Close, so this return only skips
        // the animations, registration and pause.
        if (_tutorialState > 2)
            return;

        Debug.Log("SimplePopup Open");
        ShowAnim();
        UIManager.Instance.CurrentOpenedWindow = this;
        UIManager.Instance.Pause();
    }

    public override void Close()
    {
        Debug.Log("SimplePopUpClosed");
        SoundManager.PlaySFX("ButtonClick");
        UIManager.Instance.SetUnityUIActive(true);
        UIManager.Instance.CurrentOpenedWindow = null;
        UIManager.Instance.gameController.GetComponent<TutorialPopupController>().CurrentPopup = null;

        TutorialSprite.GetComponent<tk2dUISpriteAnimator>().Stop();
        // ShowNext also returns true when it defers a popup to the enemy button, which leaves this
        // screen active.
        if (!UIManager.Instance.gameController.GetComponent<TutorialPopupController>().ShowNext())
        {
            gameObject.SetActive(false);
            SoundManager.UnPause();
            UIManager.Instance.UnPause();
        }

    }

    private void ChangeScreen()
    {
        // A missing key means step 0; the value indexes _tytorialImageNameList, which holds three
        // names.
        _tutorialState = PlayerPrefs.HasKey("SimpleTutorialStatus") ? PlayerPrefs.GetInt("SimpleTutorialStatus") : 0;

        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        Debug.Log(" tutor state =  " + _tutorialState);

        if (_tutorialState > 2)
        {
            PlayerData.Instance.SimpleTutorialComplite = true;
            Close();
            return;
        }
        TutorialSprite.SetSprite(_tytorialImageNameList[_tutorialState]);
        var localization = Headline.GetComponent<LocalizationTextChanger>();
        // Headline ids run from 73 to 75 and message ids from 76 to 78 across steps 0 to 2; for
        // example, step 1 uses 74 and 77.
        localization.id = (73 + _tutorialState).ToString();
        PlayerData.Instance.GetLocalization((73 + _tutorialState).ToString());
        localization = InformationText.GetComponent<LocalizationTextChanger>();
        localization.id = (76 + _tutorialState).ToString();
        PlayerData.Instance.GetLocalization((76 + _tutorialState).ToString());
        // Toggling the object off and on fires OnDisable, which unpauses sound and UIManager,
        // before Open goes on to pause again.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
