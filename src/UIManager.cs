using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The level scene's screens and HUD: the in-game windows, the black fade screen, the freeze mask,
/// the canvas with the four booster buttons, and pausing. One per scene, reached through Instance.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }

    /// <summary>
    /// Raised when the player presses the nuclear button, before the blast is started, so a unit
    /// can react to the press itself.
    /// </summary>
    public static event Action NuclearButtonClickObserver;

    public GameController gameController;

    /// <summary>
    /// The canvas that holds the booster buttons; it is hidden while a window or cutscene is up.
    /// </summary>
    public GameObject unityUI;

    public WinScreen winScreen;
    public LoseScreen loseScreen;
    public LastChanceMenu LastChanceScreen;
    public PauseScreen pauseScreen;
    public TutorialScreen tutorialScreen;
    public LeaderboardInGame leaderboardInGame;
    public LeaderboardsRewardsInGame leaderboardRewards;
    public InGameShop Shop;

    /// <summary>
    /// Full-screen black sprite used by BlackScreenFade; hidden whenever it is fully clear.
    /// </summary>
    public tk2dSprite blackScreen;
    public tk2dSprite freezMask;

    public UiButton nuclearButton;
    public UiButton furyButton;
    public UiButton immortalButton;
    public UiButton clockButton;

    /// <summary>
    /// The window the back key closes; windows set themselves here when they open and clear it
    /// when they close.
    /// </summary>
    public ICloseWindow CurrentOpenedWindow { get; set; }

    private Tween _fade;

    private static readonly Booster[] Boosters = { Booster.Nuclear, Booster.Fury, Booster.Immortal, Booster.Clock };

    /// <summary>
    /// The windows and the fade start hidden; each is shown when it opens.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        winScreen.gameObject.SetActive(false);
        loseScreen.gameObject.SetActive(false);
        LastChanceScreen.gameObject.SetActive(false);
        pauseScreen.gameObject.SetActive(false);
        tutorialScreen.gameObject.SetActive(false);
        leaderboardInGame.gameObject.SetActive(false);
        leaderboardRewards.gameObject.SetActive(false);
        Shop.gameObject.SetActive(false);
        blackScreen.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Runs at the start of every game: no window is open, time runs, the mask is off and each
    /// booster button shows whether it has charges.
    /// </summary>
    public void Init()
    {
        CurrentOpenedWindow = null;
        Time.timeScale = 1;
        FreezMaskOff();
        foreach (Booster booster in Boosters)
        {
            UiButton button = GetUiButtonBy(booster);
            button.Hided = false;
            button.gameObject.SetActive(BoostersModel.Instance.GetBoosterData(booster).IsUnlock);
            SetButton(booster, 0f);
        }
    }

    /// <summary>
    /// Stops time and sound; UnPause undoes both.
    /// </summary>
    public void Pause()
    {
        Time.timeScale = 0;
        SoundManager.Pause();
    }

    public void UnPause()
    {
        Time.timeScale = 1;
        SoundManager.UnPause();
    }

    public void SetUnityUIActive(bool active)
    {
        unityUI.SetActive(active);
    }

    /// <summary>
    /// fadeIn true clears the black screen, false darkens the screen to black; onComplete runs when
    /// the fade ends. The fade runs in real time, so it also works while the game is paused.
    /// </summary>
    public void BlackScreenFade(bool fadeIn, float duration, Action onComplete = null)
    {
        if (_fade != null)
        {
            _fade.Kill();
        }
        blackScreen.gameObject.SetActive(true);
        float target = fadeIn ? 0f : 1f;
        _fade = DOTween.To(() => blackScreen.color.a, a => blackScreen.color = new Color(0f, 0f, 0f, a), target, duration)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                _fade = null;
                if (fadeIn)
                {
                    blackScreen.gameObject.SetActive(false);
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            });
    }

    public void FreezMaskOn(Color32 color)
    {
        freezMask.gameObject.SetActive(true);
        freezMask.color = color;
    }

    public void FreezMaskOff()
    {
        freezMask.gameObject.SetActive(false);
    }

    public UiButton GetUiButtonBy(Booster booster)
    {
        switch (booster)
        {
            case Booster.Nuclear:
                return nuclearButton;
            case Booster.Fury:
                return furyButton;
            case Booster.Immortal:
                return immortalButton;
            case Booster.Clock:
                return clockButton;
            default:
                Debug.LogError(booster + " has no button");
                return null;
        }
    }

    /// <summary>
    /// The first of the four buttons that stands at the given corner of the screen.
    /// </summary>
    public UiButton GetUiButtonBy(ButtonPosition position)
    {
        foreach (Booster booster in Boosters)
        {
            if (GetUiButtonBy(booster).position == position)
            {
                return GetUiButtonBy(booster);
            }
        }
        return nuclearButton;
    }

    /// <summary>
    /// Switches off the button at that corner, e.g. while a cow stands in front of it.
    /// </summary>
    public void ButtonOff(ButtonPosition position)
    {
        GetUiButtonBy(position).Off();
    }

    /// <summary>
    /// Switches the button at that corner back on if its booster still has charges.
    /// </summary>
    public void ButtonOn(ButtonPosition position)
    {
        UiButton button = GetUiButtonBy(position);
        foreach (Booster booster in Boosters)
        {
            if (GetUiButtonBy(booster) == button && HasCharges(booster))
            {
                button.On(0f);
            }
        }
    }

    public void NuclearButtonOn(float delay)
    {
        SetButton(Booster.Nuclear, delay);
    }

    public void NuclearButtonOff()
    {
        nuclearButton.Off();
    }

    public void FuryButtonOn(float delay)
    {
        SetButton(Booster.Fury, delay);
    }

    public void FuryButtonOff()
    {
        furyButton.Off();
    }

    public void ImmortalButtonOn(float delay)
    {
        SetButton(Booster.Immortal, delay);
    }

    public void ImmortalButtonOff()
    {
        immortalButton.Off();
    }

    public void ClockButtonOn(float delay)
    {
        SetButton(Booster.Clock, delay);
    }

    public void ClockButtonOff()
    {
        clockButton.Off();
    }

    /// <summary>
    /// The nuclear button's press: every booster button is off until the blast is over.
    /// </summary>
    public void NuclearButtonClick()
    {
        if (!CanUse(Booster.Nuclear)) return;
        if (NuclearButtonClickObserver != null)
        {
            NuclearButtonClickObserver();
        }
        NuclearButtonOff();
        gameController.UseNuclearSkill();
        ShowCount(Booster.Nuclear);
    }

    public void FuryButtonClick()
    {
        if (!CanUse(Booster.Fury)) return;
        FuryButtonOff();
        gameController.UseFurySkill();
        ShowCount(Booster.Fury);
    }

    public void ImmortalButtonClick()
    {
        if (!CanUse(Booster.Immortal)) return;
        ImmortalButtonOff();
        gameController.UseImmortalSkill();
        ShowCount(Booster.Immortal);
    }

    public void ClockButtonClick()
    {
        if (!CanUse(Booster.Clock)) return;
        ClockButtonOff();
        gameController.UseFreezSkill();
        ShowCount(Booster.Clock);
    }

    public void PauseButtonClick()
    {
        pauseScreen.Open();
    }

    /// <summary>
    /// A press counts only on a live, switched-on button with charges, while the round runs and no
    /// other booster is starting.
    /// </summary>
    private bool CanUse(Booster booster)
    {
        return GetUiButtonBy(booster).IsOn && HasCharges(booster) && !gameController.roundFinished &&
               !gameController.isActivatingBooster && !gameController.cutscene;
    }

    private bool HasCharges(Booster booster)
    {
        BoosterData data = BoostersModel.Instance.GetBoosterData(booster);
        return data.IsUnlock && data.CurentBoosterCount > 0;
    }

    /// <summary>
    /// Shows the charges left on the booster's button.
    /// </summary>
    private void ShowCount(Booster booster)
    {
        GetUiButtonBy(booster).SetCount(BoostersModel.Instance.GetBoosterData(booster).CurentBoosterCount);
    }

    /// <summary>
    /// Shows the charge count on the button and switches it on after delay seconds, or off when no
    /// charge is left.
    /// </summary>
    private void SetButton(Booster booster, float delay)
    {
        UiButton button = GetUiButtonBy(booster);
        ShowCount(booster);
        if (HasCharges(booster))
        {
            button.On(delay);
        }
        else
        {
            button.Off();
        }
    }
}
