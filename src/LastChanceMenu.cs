/*
 * Offers a revive after failure with a five-second countdown. The player can watch a rewarded ad,
 * spend an energy restore (acorn) or close; closing or letting the countdown run out reports
 * failure to GameController. isCounting gates every button: each one works only while it is true
 * and clears it, which freezes the countdown until the action resolves. NoConnection turns
 * counting back on when no ad can play. A finished ad arrives through AppodealWorker's
 * rewardedVideoEvent, which is subscribed only while this object is enabled. On the first visit in
 * story mode, an acorn tutorial opens instead of the countdown.
 */
using DG.Tweening;
using UnityEngine;
using System;

public class LastChanceMenu : BaseInGameScreen
{
    public tk2dTextMesh numberText;
    public tk2dTextMesh acornsLeftText;
    public tk2dTextMesh addsChargesText;
    public tk2dSprite addsSprite;
    bool adsTextIsTime;
    /// <summary>
    /// The live countdown; _lastTimeBeforeClose holds its rounded display value, exposed as
    /// TimeUntilFail.
    /// </summary>
    private float _timeUntilFail = 5f;

    private float _lastTimeBeforeClose = 5f;
    public float TimeUntilFail
    {
        get { return _lastTimeBeforeClose; }
        private set { _lastTimeBeforeClose = value; }
    }
    /// <summary>
    /// The assigned value is ignored; the setter copies the rounded TimeUntilFail back into the
    /// live countdown.
    /// </summary>
    public float SetTimeUntilFail
    {
        set
        {
            _timeUntilFail = TimeUntilFail;
        }
    }

    protected Animation _showAnim { get { return _screenAnim; } }
    [SerializeField]
    private GameObject _tutorialScreen;
    [SerializeField]
    private Animation _screenAnim;

    public GameController gameController;

    bool isCounting = true;

    protected override void ShowAnim()
    {
        _showAnim.Play();
    }

    /// <summary>
    /// The countdown restarts at 5 on every open, including a reopen after the shop closes.
    /// </summary>
    public override void Open()
    {
        gameObject.SetActive(true);
        ShowAnim();

        SetAdsSpriteAndTime();

        _timeUntilFail = 5f;
        isCounting = true;

        UIManager.Instance.CurrentOpenedWindow = this;
        // The tutorial clears isCounting, so the menu cannot fail automatically while it is shown.
        if (!PlayerData.Instance.AcornWakeUpTutorial)
        {
            ShowTutorial();
        }

        acornsLeftText.text = PlayerData.Instance.GetLocalization("259") + " " + PlayerData.Instance.EnergyRestore.ToString();
    }

    /// <summary>
    /// With charges, for example 2 of 3, the text reads "2/3". With none, adsTextIsTime makes
    /// Update show the cooldown instead.
    /// </summary>
    private void SetAdsSpriteAndTime()
    {
        if(PlayerData.Instance.AdsToShow > 0)
        {
            addsSprite.SetSprite("ADSButtonOn");
            addsChargesText.text = PlayerData.Instance.AdsToShow + "/" + PlayerData.Instance.AdsPerDay;
        }
        else
        {
            addsSprite.SetSprite("ADSButtonOff");
            adsTextIsTime = true;
        }
    }


    private void Success(bool isBought)
    {
        gameController.LastChanceSuccess();
        UIManager.Instance.CurrentOpenedWindow = null;
        gameObject.SetActive(false);
    }

    private void Fail()
    {
        Close();
    }

    /// <summary>
    /// Runs for each rewarded video completion while this menu is enabled. It uses one ad charge
    /// without going below zero, logs two analytics events and then revives.
    /// </summary>
    private void HandleShowResult()
    {
        if (PlayerData.Instance.AdsToShow > 0)
        {
            PlayerData.Instance.AdsToShow--;
        }
        gameController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Ads").SetEventAction("Used").SetEventLabel("LastChance"));
        gameController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("LastChance").SetEventAction("ByAds").SetEventLabel("Used"));
        Success(false);
    }

    /// <summary>
    /// Pairing subscribe with unsubscribe means the reward only revives while this menu is active.
    /// </summary>
    private void OnEnable()
    {
        AppodealWorker.Instance.rewardedVideoEvent += HandleShowResult;
    }

    private void OnDisable()
    {
        AppodealWorker.Instance.rewardedVideoEvent -= HandleShowResult;
    }

    void Update()
    {
        if (isCounting)
        {
            _timeUntilFail -= Time.deltaTime;
            // Fail deactivates the object, which stops later Updates; the rest of this frame still
            // runs.
            if (_timeUntilFail <= 0)
            {
                Debug.Log("COUNTING = ");
                Fail();
            }
            // Adding 0.5 before rounding displays 5 down to 1. For example, 4.3 becomes 4.8 and
            // rounds to 5, and 0.2 becomes 0.7 and rounds to 1. At exactly 4.0, Mathf.Round(4.5)
            // returns the even value 4.
            TimeUntilFail = Mathf.Round(_timeUntilFail + 0.5f);
            numberText.text = Mathf.Round(_timeUntilFail + 0.5f).ToString();
        }

        if (adsTextIsTime)
        {
            // Time left until ad charges return, clamped at zero. For example, 1 h 5 m 9 s is
            // displayed as "1:05:09".
            var timer = PlayerData.Instance.AdsCdDate - AppTimer.AppDateTime;
            if (timer < TimeSpan.Zero)
            {
                timer = TimeSpan.Zero;
            }
            addsChargesText.text = string.Format("{0:0}:{1:00}:{2:00}", timer.Hours, timer.Minutes, timer.Seconds); 
        }
    }

    /// <summary>
    /// Restores the Unity UI and clears the open-window record before reporting failure.
    /// </summary>
    public override void Close()
    {
        UIManager.Instance.unityUI.SetActive(true);
        UIManager.Instance.CurrentOpenedWindow = null;
        gameObject.SetActive(false);
        gameController.LastChanceFail();
    }

    /// <summary>
    /// Clearing isCounting before WatchAds blocks a second press and pauses the countdown while the
    /// ad or notice is pending.
    /// </summary>
    public void AddsButton()
    {
        if (isCounting)
        {
            SoundManager.PlaySFX("ButtonClick");
            isCounting = false;
            WatchAds();
        }

    }

    public void NoConnection()
    {
        isCounting = true;
    }

    /// <summary>
    /// There are three outcomes. When the player is online and an ad is loaded, the ad is shown and
    /// the revive comes later through HandleShowResult. When the player is offline or no ad is
    /// loaded, a notice opens and both of its buttons resume the countdown. With no charges left,
    /// the countdown resumes at once.
    /// </summary>
    void WatchAds()
    {
        if (PlayerData.Instance.AdsToShow > 0)
        {
            if (!PlayerData.Instance.WorkOffline)
            {
                if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
                {
                    AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
                }
                else
                {
                    Debug.Log("No Ads found");
                    Debug.Log(gameController.notificationController);
                    gameController.notificationController.CreateNotificationWindow(
                            () => {
                                Debug.Log("CLOSE!");
                                NoConnection();
                            },
                            () =>
                            {
                                Debug.Log("OK"); 
                                NoConnection();
                            }
                        ).SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(), 
                        PlayerData.Instance.GetLocalization("107").ToUpper(), "Inform2", new Vector3(1, 1, 1)).SetParent(GameObject.FindWithTag("UiMiddleCenter").transform).SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").SetWindow(new Vector3(0, 0, -2f), new Vector3(1.5f, 1.5f, 1.5f));
                }
            }
            else
            {
                Debug.Log("Offline");
                Debug.Log(gameController.notificationController);
                gameController.notificationController.CreateNotificationWindow(
                        () => {
                            Debug.Log("CLOSE!");
                            NoConnection();
                        },
                        () =>
                        {
                            Debug.Log("OK");
                            NoConnection();
                        }
                    ).SetParent(GameObject.FindWithTag("UiMiddleCenter").transform).SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(), PlayerData.Instance.GetLocalization("108").ToUpper(), "Inform2", new Vector3(1, 1, 1))
                    .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection").SetWindow(new Vector3(0, 0, -2f), new Vector3(1.5f, 1.5f, 1.5f));
            }

        }
        else
        {
            NoConnection();
        }
    }

    /// <summary>
    /// Spends one restore when one is available. Otherwise it opens the shop, hides this menu and
    /// reopens it through OnCloseShop, which restarts the countdown at 5.
    /// </summary>
    public void BuyButton()
    {
        if (isCounting)
        {
            SoundManager.PlaySFX("ButtonClick");
            isCounting = false;
            if (PlayerData.Instance.UseEnergyRestore())
            {
                BuyLastChance();
            }
            else
            {
                UIManager.Instance.Shop.gameObject.SetActive(true);
                UIManager.Instance.Shop.OnCloseShop += Open;
                gameObject.SetActive(false);
                Debug.Log("Not Enought Money");
            }
        }

    }

    /// <summary>
    /// The restore has already been spent by the caller; this method only logs the use and revives.
    /// </summary>
    public void BuyLastChance()
    {
        gameController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("LastChance").SetEventAction("ByAcorns"));
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
        {
            gameController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Story").SetEventAction(PlayerData.Instance.CurrentWorld.ToString() + PlayerData.Instance.CurrentLevel.LevelNumber.ToString()).SetEventLabel("AccornUsed").SetEventValue(1));
        }
        Success(true);
    }

    public void CloseButton()
    {
        if (isCounting)
        {
            SoundManager.PlaySFX("ButtonClick");
            Fail();
        }
    }

    /// <summary>
    /// Guarantees at least one restore so the tutorial purchase can succeed. Outside story mode
    /// nothing happens and the countdown keeps running.
    /// </summary>
    public void ShowTutorial()
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
        {
            if (PlayerData.Instance.EnergyRestore <= 0)
            {
                PlayerData.Instance.AddEnergyRestore(1);
            }
            isCounting = false;
            _tutorialScreen.SetActive(true);
        }
    }

    /// <summary>
    /// If no restore can be spent, nothing happens and the tutorial stays open.
    /// </summary>
    public void TutorialBuy()
    {
        Debug.Log("TutorialCalled");
        Debug.Log(PlayerData.Instance.GoopaloHealth);
        if (PlayerData.Instance.UseEnergyRestore())
        {
            gameController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("LastChance").SetEventAction("AcornTutorialComplete"));
            gameController.LastChanceSuccess();

            UIManager.Instance.SetUnityUIActive(true);
            UIManager.Instance.CurrentOpenedWindow = null;
            PlayerData.Instance.AcornWakeUpTutorial = true;
            gameObject.SetActive(false);
            _tutorialScreen.SetActive(false);
        }
    }

}
