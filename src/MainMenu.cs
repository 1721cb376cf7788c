/*
 * Drives the main menu page. Open zooms the camera in, refreshes lottery, health and mode-lock
 * visuals, and starts coroutines that queue tutorials, offers, chapter rewards and the special
 * offer so each waits for other windows to close first. Update runs every frame to refresh the
 * offer countdowns, the lottery refill timer and the Facebook button, and asks menuController for
 * the special offer whenever no offer or Facebook window is up. Button handlers either set
 * PlayerData.Instance.CurrentGameMode and call menuController.NextMenu, or build notification
 * windows whose OK callbacks spend coins through UseCoins. The tutorial stage counters
 * SurvivalTutorEtap and TimeModeTutorEtap live in PlayerData and are advanced in several methods,
 * so the order of those calls matters.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class MainMenu : MenuPage {
    public tk2dCamera main;
    public GameObject firstTimeOfferButton;
    public GameObject facebookBtn;
    [SerializeField]
    private GameObject facebookWinGO;
    [SerializeField]
    private GameObject firstTimeOfferGO;
    [SerializeField]
    private GameObject hotTimeOfferGO;
    [SerializeField]
    private FirstTimeOffer _firstTimeOffer;
    [SerializeField]
    private HotOffer hotOffer;
    public GameObject hotOfferButton;
    public tk2dTextMesh firstOfferTimeText;
    public tk2dTextMesh hotOfferTimeText;
    public tk2dTextMesh hotOfferBannerTitleText;
    /// <summary>
    /// Latch set by UpdateOffersText once under five minutes remain; after that the pulsing
    /// component is never switched back off by this class.
    /// </summary>
    public bool firstOfferTimeTextIsRed;
    public bool hotOfferTimeTextIsRed;
    public tk2dTextMesh lotteryAmountText;
    public GameObject achievementShine;
    public GameObject energyButton;
    public GameObject survivalButton;
    public GameObject timeModeButton;
    public GameObject cityWorldSurvivalButton;
    public GameObject buttonToStartSurvival;
    public NotificationWindow survivalTutor;
    /// <summary>
    /// Static, so it is shared by every MainMenu instance; it holds the last dark overlay window
    /// opened by ShowCityWorldTimeMode or ShowCityWorldSurvival.
    /// </summary>
    public static NotificationWindow windos;
    public GameObject prifleShine;
    public GameObject freeSkinTutorWindow;
    public GameObject timeModeBackShine;
    public GameObject survbackShine;
    public GameObject surveUnlockBtn;
    public GameObject surveInfoButton;
    [SerializeField]
    private tk2dSprite _survivalButtonSprite;
    [SerializeField]
    private tk2dTextMesh _unlockText;
    [SerializeField]
    private GameObject _lockComponents;
    public GameObject timeModeUnlockBtn;
    public GameObject TimeModeInfo;
    [SerializeField]
    private tk2dSprite[] _timeModeButtonSprites;
    [SerializeField]
    private tk2dTextMesh _timeModeUnlockText;
    [SerializeField]
    private GameObject _timeModeLockComponents;
    [SerializeField]
    private Animation[] _onOpenAnimations;
    [SerializeField]
    private GameObject healButton;
    /// <summary>
    /// Captured by SetNewLayerAndZPosToHealth from a child of healButton; its messageName is
    /// switched between "BuyHealthByTutor" and "BuyHealth".
    /// </summary>
    private tk2dButton HealthButton;
    public tk2dTextMesh lotteryTextTimer;
    public GameObject lotteryShining;
    private FacebookManager manager;
    /// <summary>
    /// Cached PulsingTextColor of firstOfferTimeText, filled by SetPulsingComponent on open or
    /// lazily by UpdateOffersText.
    /// </summary>
    private PulsingTextColor pulsingtext;
    public bool hideLoginInput;

    /// <summary>
    /// Waits until the end of the current frame and then only writes a log line; no sound is played
    /// here.
    /// </summary>
    public System.Collections.IEnumerator PlayClickSound() {
        yield return new WaitForEndOfFrame();
        Debug.Log("must play sound");
    }

    public override void Close() {
        base.Close();
    }

    protected override void Open() {
        // The getter always returns 6, so every Open tweens the orthographic size from 6 down to
        // 5.4 over 0.8 seconds, whatever the current size is.
        DOTween.To(() => 6f, x => main.CameraSettings.orthographicSize = x, 5.4f, 0.8f);
        SetPulsingComponent();
        // The coroutine waits until both offer windows are inactive before showing the reward
        // window.
        if (!PlayerData.Instance.IsChapterRewardShowed) {
            StartCoroutine(ShowChapterRevards());
        }
        SetShiningToLottery();
        ShowTimeModeTutoruial();
        ShowSurvivalTutorial();
        FreeSkinTutorial();
        Debug.Log(PlayerData.Instance.IsCoinsTutorialShowed);
        menuController.GoogleAnalytics().LogScreen("MainMenu");
        menuController.HealsStatus = PlayerData.Instance.GetCurrentGoopaloHealth.ToString();
        lotteryAmountText.text = PlayerData.Instance.Lottery.ToString();
        // SurvivalUnlock and TimeModeUnlock only unlock visuals; the purchase and info buttons are
        // toggled right after from the same unlock flags.
        ShowAnim();
        SurvivalUnlock();
        TimeModeUnlock();
        if (!PlayerData.SurvivalLvlIsUnlock) {
            surveUnlockBtn.SetActive(true);
            surveInfoButton.SetActive(true);
        } else {
            surveUnlockBtn.SetActive(false);
            surveInfoButton.SetActive(false);
        }
        if (!PlayerData.Instance.TimeModeLvlIsUnlock) {
            timeModeUnlockBtn.SetActive(true);
            TimeModeInfo.SetActive(true);
        } else {
            timeModeUnlockBtn.SetActive(false);
            TimeModeInfo.SetActive(false);
        }
        // Waits 0.2 seconds, then opens at most one of the first-time or hot offers.
        StartCoroutine(ShowFirstTimeOffer());
        achievementShine.SetActive(false);
        energyButton.SetActive(!PlayerData.Instance.EnergyOff);
        // The shine stays on if any achievement reports status 1; the loop stops at the first
        // match.
        foreach (Achievement achievement in AchievementData.GetAllAchievements()) {
            if (AchievementController.Instance.GetAchievementStatus(achievement) == 1) {
                achievementShine.SetActive(true);
                break;
            }
        }
        Debug.Log("MIN_TIME:  " + System.DateTime.MinValue);
        StartCoroutine(ShowFirstHealthUpTutor());
        // Checked in the same frame Open runs, before ShowFirstTimeOffer's 0.2 second delay ends,
        // so only offer windows that are already active block the special-offer coroutine here.
        if (!hotTimeOfferGO.activeInHierarchy && !firstTimeOfferGO.activeInHierarchy) {
            StartCoroutine(SpecOfferCur());
        }
    }

	/// <summary>
	/// Logs every score in every list of PlayerData.Instance.server.friendsScoreArray as an error;
	/// reached from Update on the Q key.
	/// </summary>
	private void TestFriendsScore() {
        System.Collections.Generic.List<int>[] friendsScores = PlayerData.Instance.server.friendsScoreArray;
        for (int i = 0; i < friendsScores.Length; i++) {
            foreach (int score in friendsScores[i]) {
                Debug.LogError("Friend score = " + score);
            }
        }
    }

	/// <summary>
	/// After 0.3 seconds it grabs one NotificationWindow present at that moment and waits until
	/// that reference compares equal to null, which Unity's overloaded equality reports once the
	/// object is destroyed. If none was found, the reference is already null and the special offer
	/// is shown at once.
	/// </summary>
	public System.Collections.IEnumerator SpecOfferCur() {
        yield return new WaitForSeconds(0.3f);
        NotificationWindow notificationWindow = FindObjectOfType<NotificationWindow>();
        yield return new WaitUntil(() => notificationWindow == null);
        Debug.Log("SPECIAL PROHODIT");
        menuController.ShowSpecialOffer();
    }

    /// <summary>
    /// pulsingtext is picked up here when the first-offer timer text is active as the menu opens;
    /// otherwise UpdateOffersText looks it up.
    /// </summary>
    private void SetPulsingComponent() {
        if (firstOfferTimeText.gameObject.activeInHierarchy) {
            pulsingtext = firstOfferTimeText.GetComponent<PulsingTextColor>();
        }
    }

	/// <summary>
	/// Fires only on the exact level 9, with time mode unlocked and the tutorial not yet shown and
	/// still at stage 0.
	/// </summary>
	private void ShowTimeModeTutoruial() {
        if (PlayerData.Instance.LastOpenLevel == 9 && PlayerData.Instance.TimeModeLvlIsUnlock && !PlayerData.Instance.TimeModeTutorShowed && PlayerData.Instance.TimeModeTutorEtap == 0) {
            StartCoroutine(ShowSurvivalAfterFirstTimeOffer(false));
        }
    }

	/// <summary>
	/// Same gate as the time-mode tutorial, but for level 31 and the survival flags.
	/// </summary>
	private void ShowSurvivalTutorial() {
        if (PlayerData.Instance.LastOpenLevel == 31 && PlayerData.SurvivalLvlIsUnlock && !PlayerData.Instance.SurvivalTutorShowed && PlayerData.Instance.SurvivalTutorEtap == 0) {
            StartCoroutine(ShowSurvivalAfterFirstTimeOffer(true));
        }
    }

	/// <summary>
	/// Waits 0.5 seconds, then until notificationController reports no windows, so the unlock info
	/// never stacks on an offer or other popup.
	/// </summary>
	private System.Collections.IEnumerator ShowSurvivalAfterFirstTimeOffer(bool isSurvival) {
        yield return new WaitForSeconds(0.5f);
        NotificationWindow[] notification = FindObjectsOfType<NotificationWindow>();
        yield return new WaitWhile(() => menuController.notificationController.GetWindosCount() > 0);
        if (isSurvival) {
            ShowSurvivalUnlockInfo();
        } else {
            ShowTimemodeUnlockInfo();
        }
    }

	/// <summary>
	/// Reached from ShowTimeModeTutoruial at stage 0, the increment sets stage 1, which
	/// TimePlayButton checks for on the next press.
	/// </summary>
	protected void ShowTimemodeUnlockInfo() {
        PlayerData.Instance.TimeModeTutorEtap++;
        // Moves the button to z -5 and sorting order 17 so it shows above the window; the close
        // callback puts it back to 0 and 0.
        PutButtonOnFrontSide(-5, 17, timeModeButton.transform);
        SoundManager.PlaySFX("MagicSound", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        // Stored in survivalTutor so either play button can close it when pressed while the window
        // is still open.
        survivalTutor = menuController.notificationController.CreateNotificationWindow(() => {
            PutButtonOnFrontSide(0, 0, timeModeButton.transform);
            ObscuredPrefs.SetBool("TimeUnlockMenuShowed", true);
            timeModeBackShine.SetActive(false);
        }, () => { }, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 0.14f, -1f), new Vector3(1.95f, 1.8f, 1f), Color.white, "horoshuechasiki", "BoostersV2Collection")
            .ShowWindow(true)
            .SetTextPosition(new Vector3(0f, -2.24f, 0f))
            .SetTitleAndText(PlayerData.Instance.GetLocalization("122"), PlayerData.Instance.GetLocalization("570"), TextAnchor.MiddleCenter)
            .SetWindow(new Vector3(0f, 1f, 1f), new Vector3(0.9f, 0.9f, 0.9f));
        // Shine around the time-mode button, switched off again by the window's close callback.
        timeModeBackShine.SetActive(true);
    }

	protected virtual void ShowSurvivalUnlockInfo() {
        // Reached from ShowSurvivalTutorial at stage 0, this sets stage 1, which
        // SurvivalPlayButton checks for.
        PlayerData.Instance.SurvivalTutorEtap++;
        PutButtonOnFrontSide(-5, 17, survivalButton.transform);
        SoundManager.PlaySFX("MagicSound", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        survivalTutor = menuController.notificationController.CreateNotificationWindow(() => {
            PutButtonOnFrontSide(0, 0, survivalButton.transform);
            ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
            survbackShine.SetActive(false);
        }, () => { }, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 0.7f, -1f), new Vector3(1.8f, 1.8f, 1f), Color.white, "speed_up", "Boosters")
            .ShowWindow(true)
            .SetTextPosition(new Vector3(0f, -2.24f, 0f))
            .SetTitleAndText(PlayerData.Instance.GetLocalization("122"), PlayerData.Instance.GetLocalization("142"), TextAnchor.MiddleCenter)
            .SetWindow(new Vector3(0f, 1f, 1f), new Vector3(0.9f, 0.9f, 0.9f));
        // Shine around the survival button, cleared by the close callback above.
        survbackShine.SetActive(true);
    }

	/// <summary>
	/// Sets the button's z and gives each direct child the sorting order, preferring tk2dSprite
	/// over tk2dTextMesh; children with neither, and grandchildren, are left alone.
	/// </summary>
	private void PutButtonOnFrontSide(int zPosition, int buttonDataLayer, Transform button) {
        button.position = new Vector3(button.position.x, button.position.y, zPosition);
        for (int i = 0; i < button.childCount; i++) {
            GameObject child = button.GetChild(i).gameObject;
            if (child.GetComponent<tk2dSprite>() != null) {
                child.GetComponent<tk2dSprite>().SortingOrder = buttonDataLayer;
            } else if (child.GetComponent<tk2dTextMesh>() != null) {
                child.GetComponent<tk2dTextMesh>().SortingOrder = buttonDataLayer;
            }
        }
    }

	private void SetShiningToLottery() {
        if (PlayerData.Instance.Lottery > 0) {
            lotteryShining.SetActive(true);
        } else {
            lotteryShining.SetActive(false);
        }
    }

	/// <summary>
	/// Waits 0.2 seconds and then for the first-time offer to close, then shows the health tutorial
	/// only if the coins tutorial is unseen, the player has died at least once and health is
	/// exactly 0.
	/// </summary>
	private System.Collections.IEnumerator ShowFirstHealthUpTutor() {
        yield return new WaitForSeconds(0.2f);
        if (firstTimeOfferGO.activeInHierarchy) {
            yield return new WaitUntil(() => !firstTimeOfferGO.activeInHierarchy);
        }
        if (!PlayerData.Instance.IsCoinsTutorialShowed && PlayerData.Instance.DeathCount > 0 && PlayerData.Instance.GoopaloHealth == 0) {
            CreateFirstHealthBuyTutorial();
        }
    }

	private void CreateFirstHealthBuyTutorial() {
        SetNewLayerAndZPosToHealth(true);
        // Resetting DeathCount means the next Open does not trigger this tutorial again until the
        // count rises above 0.
        PlayerData.Instance.DeathCount = 0;
        // The OK button is hidden, so this window is closed by CloseFirstTimeHealTutor; the close
        // callback restores the captured button's "BuyHealth" message.
        NotificationWindow notification = menuController.notificationController.CreateNotificationWindow(() => {
            Debug.Log("CLOSE!");
            if (HealthButton != null) {
                HealthButton.messageName = "BuyHealth";
            }
        }, () => {
            Debug.Log("OPEN HEALTH UP");
        }, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 0.7f, -1f), new Vector3(3f, 3f, 1f), Color.white, "heart", "InGameUICollection")
            .ShowWindow(true)
            .SetPrice(PricesModel.Instance.GetCurrentHealthPrice().ToString(), new Vector3(0.9f, 0f, 0f), TextAnchor.MiddleLeft, false)
            .SetTitleAndText(PlayerData.Instance.GetLocalization("68"), PlayerData.Instance.GetLocalization("533"), TextAnchor.MiddleCenter)
            .SetTextPosition(new Vector3(0f, -1.1f, -0.01f))
            .HideOkButton()
            .SetShineToButton(new Vector3(-1.275717f, 4.67f, -1f), new Vector3(1.5f, 0.2f, 1f), 20);
        // Passes the window so the coroutine can close it once the coins tutorial flag is set.
        StartCoroutine(CloseFirstTimeHealTutor(notification));
    }

	/// <summary>
	/// true gives sorting order 21 and subtracts 10 from the button's z; false gives order 2 and
	/// leaves z as is.
	/// </summary>
	private void SetNewLayerAndZPosToHealth(bool status) {
        int layer = 0;
        float zOffset = 0f;
        if (status) {
            layer = 21;
            zOffset = 10f;
        } else {
            layer = 2;
            zOffset = 0f;
        }
        Transform healTransform = healButton.transform;
        healTransform.position = new Vector3(healTransform.position.x, healTransform.position.y, healTransform.position.z - zOffset);
        // Each direct child gets the layer, as a sprite if it has one and otherwise as a text
        // mesh; any child with a tk2dButton becomes HealthButton and gets the "BuyHealthByTutor"
        // message, and the last such child wins.
        for (int i = 0; i < healTransform.childCount; i++) {
            Transform child = healTransform.GetChild(i);
            if (child.GetComponent<tk2dSprite>() != null) {
                child.GetComponent<tk2dSprite>().SortingOrder = layer;
            } else {
                child.GetComponent<tk2dTextMesh>().SortingOrder = layer;
            }
            if (child.GetComponent<tk2dButton>() != null) {
                HealthButton = child.GetComponent<tk2dButton>();
                HealthButton.messageName = "BuyHealthByTutor";
            }
        }
    }

	/// <summary>
	/// Returns at once if the coins tutorial was already marked shown; otherwise it polls each
	/// frame until it is.
	/// </summary>
	private System.Collections.IEnumerator CloseFirstTimeHealTutor(NotificationWindow notification) {
        if (!PlayerData.Instance.IsCoinsTutorialShowed) {
            yield return new WaitUntil(() => PlayerData.Instance.IsCoinsTutorialShowed);
        }
        notification.Close();
        SetNewLayerAndZPosToHealth(false);
    }

	/// <summary>
	/// The reward window is given menuController.MoveToLottery as its callback; this coroutine does
	/// not set IsChapterRewardShowed itself.
	/// </summary>
	private System.Collections.IEnumerator ShowChapterRevards() {
        if (firstTimeOfferGO.activeInHierarchy || hotTimeOfferGO.activeInHierarchy) {
            yield return new WaitUntil(() => !firstTimeOfferGO.activeInHierarchy && !hotTimeOfferGO.activeInHierarchy);
        }
        menuController.notificationController.ChapterRewardWindow(menuController.MoveToLottery);
    }

    /// <summary>
    /// The shown flag is set before opening so each offer auto-opens once, and yield break keeps
    /// both offers from opening on the same Open. The activeInHierarchy check skips opening if the
    /// page was hidden during the 0.2 second wait.
    /// </summary>
    private System.Collections.IEnumerator ShowFirstTimeOffer() {
        yield return new WaitForSeconds(0.2f);
        if (PlayerData.Instance.FirstTimeOfferBuyable && !PlayerData.Instance.FirstTimeOfferShown && gameObject.activeInHierarchy) {
            PlayerData.Instance.FirstTimeOfferShown = true;
            FirstTimeOfferButton();
            yield break;
        }
        if (PlayerData.Instance.HotOfferBuyable && !PlayerData.Instance.HotOfferShown && gameObject.activeInHierarchy) {
            PlayerData.Instance.HotOfferShown = true;
            HotOfferButton();
        }
    }

    public void OpenEnergyWindow() {
        menuController.OpenEnergyPopup();
    }

    /// <summary>
    /// The localized template is always filled with 30; unlocked state then turns the button sprite
    /// fully opaque white and hides the lock parts, while locked state leaves them as they are.
    /// </summary>
    public void SurvivalUnlock() {
        _unlockText.text = string.Format(PlayerData.Instance.GetLocalization("569"), 30);
        if (!PlayerData.SurvivalLvlIsUnlock) {
            return;
        }
        _survivalButtonSprite.color = new Color32(255, 255, 255, 255);
        _lockComponents.SetActive(false);
    }

    public void TimeModeUnlock() {
        // Same pattern as SurvivalUnlock, filling the template with 8 and whitening every sprite
        // in the array.
        _timeModeUnlockText.text = string.Format(PlayerData.Instance.GetLocalization("568"), 8);
        if (!PlayerData.Instance.TimeModeLvlIsUnlock) {
            return;
        }
        for (int i = 0; i < _timeModeButtonSprites.Length; i++) {
            _timeModeButtonSprites[i].color = new Color32(255, 255, 255, 255);
        }
        _timeModeLockComponents.SetActive(false);
    }

    /// <summary>
    /// Plays every animation in _onOpenAnimations; Open calls this each time the page opens.
    /// </summary>
    public override void ShowAnim() {
        foreach (Animation animation in _onOpenAnimations) {
            animation.Play();
        }
    }

    /// <summary>
    /// Only offers a purchase while health is below PricesModel's maximum. The OK callback reads
    /// the price again at click time, so the charge matches the current price even if the text
    /// shown earlier differs.
    /// </summary>
    public void BuyHealth() {
        if (PlayerData.Instance.GoopaloHealth < PricesModel.Instance.MaxGoopaloHealth) {
            menuController.notificationController.CreateNotificationWindow(() => {
                Debug.Log("CLOSE!");
            }, () => {
                int price = PricesModel.Instance.GetCurrentHealthPrice();
                // On success health rises by 1, the purchase is logged with its price and the
                // menu's health label is refreshed; on failure the not-enough-coins flag is set
                // and the money info opens.
                if (PlayerData.Instance.UseCoins(price)) {
                    PlayerData.Instance.GoopaloHealth++;
                    menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Health").SetEventAction("Upgraded").SetEventValue(price));
                    menuController.HealsStatus = PlayerData.Instance.GetCurrentGoopaloHealth.ToString();
                } else {
                    PlayerData.Instance.IsNotEnoughCoins = true;
                    menuController.ShowMoneyInfo();
                }
            }, null)
                .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
                .SetImage(new Vector3(0f, 0.7f, -1f), new Vector3(3f, 3f, 1f), Color.white, "heart", "InGameUICollection")
                .ShowWindow(true)
                .SetCloseButton()
                .SetOkButton()
                .SetTitleAndText(PlayerData.Instance.GetLocalization("68"), PlayerData.Instance.GetLocalization("69") + " " + PricesModel.Instance.GetCurrentHealthPrice(), TextAnchor.MiddleCenter);
        }
    }

    /// <summary>
    /// Sets story mode before moving on, so the level-select menu sees the right mode.
    /// </summary>
    public void StoryPlayButton() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        PlayerData.Instance.CurrentGameMode = GameModeType.StoryMode;
        menuController.NextMenu(MenuType.selectLevel, null);
    }

    private void ToAchivments() {
        menuController.NextMenu(MenuType.Achivments, null);
    }

    /// <summary>
    /// The OK callback spends SurveUnlickPrice; on success it sets the unlock and bought flags,
    /// marks the tutorial shown so ShowSurvivalTutorial won't fire, and updates visuals and buttons
    /// the same way Open does for an unlocked mode.
    /// </summary>
    public void SurvivalUnlockButton() {
        menuController.notificationController.CreateNotificationWindow(() => {
            Debug.Log("CLOSE!");
        }, () => {
            Debug.Log("OK");
            if (PlayerData.Instance.UseCoins(PricesModel.Instance.SurveUnlickPrice)) {
                PlayerData.SurvivalLvlIsUnlock = true;
                PlayerData.SurvivalBought = true;
                PlayerData.Instance.SurvivalTutorEtap++;
                PlayerData.Instance.SurvivalTutorShowed = true;
                ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
                SurvivalUnlock();
                surveUnlockBtn.SetActive(false);
                surveInfoButton.SetActive(false);
            } else {
                PlayerData.Instance.IsNotEnoughCoins = true;
                menuController.ShowMoneyInfo();
            }
        }, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 0.7f, -1f), new Vector3(1.8f, 1.8f, 1f), Color.white, "speed_up", "Boosters")
            .ShowWindow(true)
            .SetCloseButton()
            .SetOkButton(new Vector3(5.6f, -4.5f, -0.001f), new Vector3(1.55f, 1.5f, 1f), new Vector3(4.5f, 1.2f, 1f), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
            .SetOKText(PlayerData.Instance.GetLocalization("120"), new Vector3(3f, -4.5f, -0.1f), true, TextAnchor.MiddleRight)
            .SetCoinSprite(new Vector3(-1.2f, 0f, -0.02f))
            .SetPrice(PricesModel.Instance.SurveUnlickPrice.ToString(), new Vector3(-0.8f, 0f, -0.02f), TextAnchor.MiddleLeft, false)
            .SetTitleAndText(PlayerData.Instance.GetLocalization("558"), PlayerData.Instance.GetLocalization("557"), TextAnchor.MiddleCenter)
            .SetTextPosition(new Vector3(0.21f, -2.741611f, -0.001f));
    }

    /// <summary>
    /// Mirror of SurvivalUnlockButton for time mode, spending TimeModeUnlockPrice and writing the
    /// time-mode flags and the "TimeUnlockMenuShowed" key.
    /// </summary>
    public void TimeModeUnlockButton() {
        menuController.notificationController.CreateNotificationWindow(() => {
            Debug.Log("CLOSE!");
        }, () => {
            Debug.Log("OK");
            if (PlayerData.Instance.UseCoins(PricesModel.Instance.TimeModeUnlockPrice)) {
                PlayerData.Instance.TimeModeLvlIsUnlock = true;
                PlayerData.TimeModeBought = true;
                PlayerData.Instance.TimeModeTutorEtap++;
                PlayerData.Instance.TimeModeTutorShowed = true;
                ObscuredPrefs.SetBool("TimeUnlockMenuShowed", true);
                TimeModeUnlock();
                timeModeUnlockBtn.SetActive(false);
                TimeModeInfo.SetActive(false);
            } else {
                PlayerData.Instance.IsNotEnoughCoins = true;
                menuController.ShowMoneyInfo();
            }
        }, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 0.14f, -1f), new Vector3(1.95f, 1.8f, 1f), Color.white, "horoshuechasiki", "BoostersV2Collection")
            .ShowWindow(true)
            .SetCloseButton()
            .SetOkButton(new Vector3(5.6f, -4.5f, -0.001f), new Vector3(1.55f, 1.5f, 1f), new Vector3(4.5f, 1.2f, 1f), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
            .SetOKText(PlayerData.Instance.GetLocalization("120"), new Vector3(3f, -4.5f, -0.1f), true, TextAnchor.MiddleRight)
            .SetCoinSprite(new Vector3(-1.2f, 0f, -0.02f))
            .SetPrice(PricesModel.Instance.TimeModeUnlockPrice.ToString(), new Vector3(-0.8f, 0f, -0.02f), TextAnchor.MiddleLeft, false)
            .SetTitleAndText(PlayerData.Instance.GetLocalization("560"), string.Format(PlayerData.Instance.GetLocalization("566"), 8), TextAnchor.MiddleCenter)
            .SetTextPosition(new Vector3(0.21f, -2.741611f, -0.001f));
    }

    public void EnergyButton() {
        // Restores energy in PlayerData, then writes menuController.EnergyStatus back to itself.
        PlayerData.Instance.RestoreEnergy();
        menuController.EnergyStatus = menuController.EnergyStatus;
    }

    /// <summary>
    /// Closes any open unlock tutorial window first. At stage 1 it steps to 2, SurvivalTutorial
    /// steps to 3, and closing or confirming that window runs ShowCityWorldSurvival, which steps to
    /// 4. Both branches set survival mode and go to world select.
    /// </summary>
    public void SurvivalPlayButton() {
        if (survivalTutor != null) {
            survivalTutor.Close();
        }
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        if (PlayerData.Instance.SurvivalTutorEtap == 1) {
            PlayerData.Instance.SurvivalTutorEtap++;
            SurvivalTutorial();
            PlayerData.Instance.SurvivalTutorShowed = true;
            PlayerData.Instance.CurrentGameMode = GameModeType.SurvivalMode;
            menuController.NextMenu(MenuType.selectWorld, null);
        } else {
            PlayerData.Instance.CurrentGameMode = GameModeType.SurvivalMode;
            menuController.NextMenu(MenuType.selectWorld, null);
        }
    }

	/// <summary>
	/// Title is applied twice with the same key, first through SetTitleAndText and then through
	/// SetTitle.
	/// </summary>
	public void SurvivalInfoButton() {
        menuController.notificationController.CreateNotificationWindow(() => { }, null, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .HideImage()
            .ShowWindow(true)
            .SetCloseButton()
            .SetTitleAndText(PlayerData.Instance.GetLocalization("546"), PlayerData.Instance.GetLocalization("545"), TextAnchor.MiddleCenter)
            .SetTitle(PlayerData.Instance.GetLocalization("546"), TextAnchor.MiddleCenter)
            .SetTextPosition(new Vector3(0f, -0.45f, 0f));
    }

	public void TimeModeInfoButton() {
        menuController.notificationController.CreateNotificationWindow(() => { }, null, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .HideImage()
            .ShowWindow(true)
            .SetCloseButton()
            .SetTitleAndText(PlayerData.Instance.GetLocalization("560"), PlayerData.Instance.GetLocalization("565"), TextAnchor.MiddleCenter)
            .SetTitle(PlayerData.Instance.GetLocalization("560"), TextAnchor.MiddleCenter)
            .SetTextPosition(new Vector3(0f, -0.45f, 0f));
    }

    /// <summary>
    /// Called from TimePlayButton after it moved stage 1 to 2; this sets 3, and either window
    /// callback runs ShowCityWorldTimeMode, which sets 4.
    /// </summary>
    private void TimeModeTutor() {
        PlayerData.Instance.TimeModeTutorEtap++;
        menuController.notificationController.CreateNotificationWindow(() => {
            ShowCityWorldTimeMode();
        }, () => {
            ShowCityWorldTimeMode();
        }, null)
            .SetBackground(Vector3.zero, new Vector3(1.5f, 1.5f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .HideImage()
            .ShowWindow(true)
            .SetOkButton(new Vector3(0f, -3f, 0f))
            .SetTitleAndText(PlayerData.Instance.GetLocalization("560"), PlayerData.Instance.GetLocalization("565"), TextAnchor.MiddleCenter)
            .SetTextPosition(Vector3.zero);
    }

	/// <summary>
	/// Called from SurvivalPlayButton after stage 2; both callbacks lead to ShowCityWorldSurvival.
	/// </summary>
	private void SurvivalTutorial() {
        PlayerData.Instance.SurvivalTutorEtap++;
        menuController.notificationController.CreateNotificationWindow(() => {
            ShowCityWorldSurvival();
        }, () => {
            ShowCityWorldSurvival();
        }, null)
            .SetBackground(Vector3.zero, new Vector3(1.5f, 1.5f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .HideImage()
            .ShowWindow(true)
            .SetOkButton(new Vector3(0f, -3f, 0f))
            .SetTitleAndText(PlayerData.Instance.GetLocalization("546"), PlayerData.Instance.GetLocalization("545"), TextAnchor.MiddleCenter)
            .SetTextPosition(Vector3.zero);
    }

    /// <summary>
    /// Advances the stage, then, only while PlayerData.SurvivalBought is false, brings the
    /// city-world button forward and opens a dark overlay with a shine at buttonToStartSurvival's
    /// position using layer 16.
    /// </summary>
    private void ShowCityWorldTimeMode() {
        PlayerData.Instance.TimeModeTutorEtap++;
        if (!PlayerData.SurvivalBought) {
            PutOnFrontlayer();
            windos = menuController.notificationController.CreateNotificationWindow(() => {
                ObscuredPrefs.SetBool("TimeUnlockMenuShowed", true);
            }, () => { }, null)
                .SetOnlydarkFon()
                .SetShineToButton(buttonToStartSurvival.transform.position, new Vector3(2.11f, 0.37f, 1f), 16);
        }
    }

    /// <summary>
    /// Same steps as ShowCityWorldTimeMode, but advances SurvivalTutorEtap.
    /// </summary>
    private void ShowCityWorldSurvival() {
        PlayerData.Instance.SurvivalTutorEtap++;
        if (!PlayerData.SurvivalBought) {
            PutOnFrontlayer();
            windos = menuController.notificationController.CreateNotificationWindow(() => {
                ObscuredPrefs.SetBool("TimeUnlockMenuShowed", true);
            }, () => { }, null)
                .SetOnlydarkFon()
                .SetShineToButton(buttonToStartSurvival.transform.position, new Vector3(2.11f, 0.37f, 1f), 16);
        }
    }

    /// <summary>
    /// Sets z to -4 and sorting order 17 on direct text-mesh and sprite children; for a sprite
    /// child that has children, the text mesh on its first child is raised to 17 as well.
    /// </summary>
    private void PutOnFrontlayer() {
        Transform button = cityWorldSurvivalButton.transform;
        button.position = new Vector3(button.position.x, button.position.y, -4f);
        for (int i = 0; i < button.childCount; i++) {
            Transform child = button.GetChild(i);
            if (child.GetComponent<tk2dTextMesh>() != null) {
                child.GetComponent<tk2dTextMesh>().SortingOrder = 17;
            } else if (child.GetComponent<tk2dSprite>() != null) {
                child.GetComponent<tk2dSprite>().SortingOrder = 17;
                if (child.childCount != 0) {
                    child.GetChild(0).GetComponent<tk2dTextMesh>().SortingOrder = 17;
                }
            }
        }
    }

    /// <summary>
    /// Unlike SurvivalPlayButton, mode and navigation run whatever the stage; at stage 1 the
    /// tutorial window is opened just before moving to world select.
    /// </summary>
    public void TimePlayButton() {
        if (survivalTutor != null) {
            survivalTutor.Close();
        }
        if (PlayerData.Instance.TimeModeTutorEtap == 1) {
            PlayerData.Instance.TimeModeTutorEtap++;
            TimeModeTutor();
            PlayerData.Instance.TimeModeTutorShowed = true;
        }
        PlayerData.Instance.CurrentGameMode = GameModeType.TimeMode;
        menuController.NextMenu(MenuType.selectWorld, null);
    }

    public void Settings() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        menuController.NextMenu(MenuType.settings, null);
    }

    /// <summary>
    /// Runs every frame. The E, W and P keys call server and Facebook methods, and Q logs friend
    /// scores.
    /// </summary>
    private void Update() {
        if (Input.GetKeyDown(KeyCode.E)) {
            PlayerData.Instance.server.GetFriedndsStoryScore();
        }
        if (Input.GetKeyDown(KeyCode.Q)) {
            TestFriendsScore();
        }
        if (Input.GetKeyDown(KeyCode.W)) {
            PlayerData.Instance.server.UpdatePlayerData();
        }
        if (Input.GetKeyDown(KeyCode.P)) {
            FacebookManager.Instance.GetFriendsThatPlayIngame();
        }
        // The Facebook button is visible only while no player is logged in.
        if (FacebookManager.Instance.IsPlayerLogIn()) {
            facebookBtn.SetActive(false);
        } else {
            facebookBtn.SetActive(true);
        }
        UpdateOffersText();
        UpdateLotteryTime();
        // The special offer is requested on every frame in which none of the three windows is
        // active.
        if (!hotTimeOfferGO.activeInHierarchy && !firstTimeOfferGO.activeInHierarchy && !facebookWinGO.activeInHierarchy) {
            menuController.ShowSpecialOffer();
        }
    }

    /// <summary>
    /// Remaining time is split into Hours, Minutes and Seconds; 1 h 5 min 9 s shows as "01:05:09".
    /// </summary>
    private void UpdateLotteryTime() {
        System.TimeSpan timeLeft = PlayerData.Instance.TimeToNewLotery - AppTimer.AppDateTime;
        if (timeLeft >= System.TimeSpan.Zero) {
            lotteryTextTimer.text = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
        } else {
            // Once the time has passed, 3 tickets are added and the next refill is set 3 hours
            // from now, so a long absence still yields only one refill of 3.
            PlayerData.Instance.Lottery += 3;
            PlayerData.Instance.TimeToNewLotery = AppTimer.AppDateTime.AddHours(3d);
            // Tickets are added even while an offer or Facebook window blocks the popup.
            if (!firstTimeOfferGO.activeInHierarchy && !hotTimeOfferGO.activeInHierarchy && !facebookWinGO.activeInHierarchy) {
                CreateLotteryNotification();
            }
        }
    }

    /// <summary>
    /// Refreshes the ticket count first because UpdateLotteryTime has just changed it; OK opens the
    /// lottery menu, and layer 30 keeps the window above the menu.
    /// </summary>
    private void CreateLotteryNotification() {
        lotteryAmountText.text = PlayerData.Instance.Lottery.ToString();
        menuController.notificationController.CreateNotificationWindow(() => {
            Debug.Log("CLOSE!");
        }, () => {
            Lottery();
            Debug.Log("OK BUTTON");
        }, null)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 1.7f, -1f), new Vector3(1.43f, 1.43f, 1f), Color.white, "Lottery", "BoostersV2Collection")
            .ShowWindow(true)
            .SetCloseButton()
            .SetOkButton(Color.green, "CircleButtonFondLong", "New_PauseMenuCollection")
            .SetOKText(PlayerData.Instance.GetLocalization("535"), false, TextAnchor.MiddleCenter)
            .SetTitleAndText(string.Empty, PlayerData.Instance.GetLocalization("534"), TextAnchor.MiddleCenter)
            .SetTextPosition(new Vector3(0f, -0.67f, -1f))
            .SetBackgroundLayer(30)
            .SetAllElementsLayer(30);
    }

    /// <summary>
    /// The first-offer button reappears while the offer is buyable and no Facebook window is up.
    /// </summary>
    private void UpdateOffersText() {
        if (!firstTimeOfferButton.activeSelf && PlayerData.Instance.FirstTimeOfferBuyable && !facebookWinGO.activeInHierarchy) {
            firstTimeOfferButton.SetActive(true);
        }
        // activeSelf is read once, so on the frame the button is hidden the countdown below still
        // runs.
        if (firstTimeOfferButton.activeSelf) {
            if (!PlayerData.Instance.FirstTimeOfferBuyable) {
                firstTimeOfferButton.SetActive(false);
            }
            System.TimeSpan firstOfferLeft = PlayerData.Instance.FirstTimeOfferEndTime - AppTimer.AppDateTime;
            if (pulsingtext == null) {
                pulsingtext = firstOfferTimeText.GetComponent<PulsingTextColor>();
            }
            // With 4 min 59 s left the latch sets and pulsing starts; above five minutes, pulsing
            // stays off until the latch is set.
            if (!firstOfferTimeTextIsRed && firstOfferLeft < new System.TimeSpan(0, 5, 0)) {
                firstOfferTimeTextIsRed = true;
                pulsingtext.enabled = true;
            } else if (!firstOfferTimeTextIsRed) {
                pulsingtext.enabled = false;
            }
            // At or past the end time the display clamps to 0:00:00 and the offer is marked not
            // buyable, so the next frame hides the button.
            if (firstOfferLeft <= System.TimeSpan.Zero) {
                firstOfferLeft = System.TimeSpan.Zero;
                PlayerData.Instance.FirstTimeOfferBuyable = false;
            }
            firstOfferTimeText.text = string.Format("{0:0}:{1:00}:{2:00}", firstOfferLeft.Hours, firstOfferLeft.Minutes, firstOfferLeft.Seconds);
        }
        if (!hotOfferButton.activeSelf && PlayerData.Instance.HotOfferBuyable && !facebookWinGO.activeInHierarchy) {
            hotOfferButton.SetActive(true);
            // Picks the banner title for hot offers 1 to 3; any other value leaves the previous
            // title.
            switch (PlayerData.Instance.CurrentHotOffer) {
            case 1:
                hotOfferBannerTitleText.text = PlayerData.Instance.GetLocalization("57");
                break;
            case 2:
                hotOfferBannerTitleText.text = PlayerData.Instance.GetLocalization("221");
                break;
            case 3:
                hotOfferBannerTitleText.text = PlayerData.Instance.GetLocalization("222");
                break;
            }
        }
        if (hotOfferButton.activeSelf) {
            if (!PlayerData.Instance.HotOfferBuyable) {
                hotOfferButton.SetActive(false);
            }
            System.TimeSpan hotOfferLeft = PlayerData.Instance.HotOfferEndTime - AppTimer.AppDateTime;
            // Pulsing is only switched on here; unlike the first-offer block, nothing switches it
            // off.
            if (!hotOfferTimeTextIsRed && hotOfferLeft < new System.TimeSpan(0, 5, 0)) {
                hotOfferTimeTextIsRed = true;
                hotOfferTimeText.GetComponent<PulsingTextColor>().enabled = true;
            }
            if (hotOfferLeft <= System.TimeSpan.Zero) {
                hotOfferLeft = System.TimeSpan.Zero;
                PlayerData.Instance.HotOfferBuyable = false;
            }
            // Reset on every frame the hot-offer button is active.
            PlayerData.Instance.SessionsAfterFirstTimeOffer = 0;
            hotOfferTimeText.text = string.Format("{0:0}:{1:00}:{2:00}", hotOfferLeft.Hours, hotOfferLeft.Minutes, hotOfferLeft.Seconds);
        }
    }

    /// <summary>
    /// Also called from ShowFirstTimeOffer, so the auto-opened offer plays the click sound too.
    /// </summary>
    public void FirstTimeOfferButton() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        _firstTimeOffer.OpenMenu(null);
    }

    public void HotOfferButton() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        hotOffer.OpenMenu(null);
    }

    /// <summary>
    /// storeCoinsMenu is set before NextMenu so the store opens in its coins view.
    /// </summary>
    private void ToStore() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        menuController.storeCoinsMenu = true;
        menuController.NextMenu(MenuType.store, null);
    }

	/// <summary>
	/// While the free skin is unlocked and its tutorial unseen, it sets FreeSkinTime and shows the
	/// profile shine and hint window; otherwise both are hidden.
	/// </summary>
	public void FreeSkinTutorial() {
        if (!PlayerData.Instance.FreeSkinTutorialWinShowed && PlayerData.FreeSkinIsUnlocked) {
            PlayerData.Instance.FreeSkinTime = true;
            prifleShine.SetActive(true);
            freeSkinTutorWindow.SetActive(true);
        } else {
            prifleShine.SetActive(false);
            freeSkinTutorWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the hint and marks it seen, so later calls to FreeSkinTutorial keep it hidden, then
    /// opens the profile menu.
    /// </summary>
    private void Profile() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        if (freeSkinTutorWindow.activeSelf) {
            freeSkinTutorWindow.SetActive(false);
            prifleShine.SetActive(false);
        }
        if (!PlayerData.Instance.FreeSkinTutorialWinShowed) {
            PlayerData.Instance.FreeSkinTutorialWinShowed = true;
        }
        menuController.NextMenu(MenuType.profile, null);
    }

    /// <summary>
    /// Also the OK action of the lottery refill notification.
    /// </summary>
    private void Lottery() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        menuController.NextMenu(MenuType.lottery, null);
    }

    private void Achievements() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        menuController.NextMenu(MenuType.Achivments, null);
    }

    private void DailyRewards() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        menuController.NextMenu(MenuType.dailyRewards, null);
    }

    /// <summary>
    /// Plays the click sound before switching to the leaderboard menu, like the other navigation
    /// handlers.
    /// </summary>
    private void Leaderboards() {
        SoundManager.PlaySFX("ButtonClick", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        menuController.NextMenu(MenuType.leaderboard, null);
    }
}
