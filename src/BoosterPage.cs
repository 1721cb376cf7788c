/*
 * Runs the booster menu page. It shows each booster as locked or unlocked, sells charges, raises a
 * booster's charge cap, sells early unlocks and starts a run from the play button. Open runs a
 * fixed sequence: the tutorial highlight, then every button set to its locked look, then names,
 * then the unlocked look restored for boosters already seen, then a coroutine that animates
 * boosters newly unlocked, then the counters and the show animation. Booster state is read from
 * and written to BoostersModel.Instance by Booster value. The UI for each booster is found in
 * _boosterUnlock by linear search. Paid actions go through notification windows whose OK callbacks
 * spend coins with PlayerData.Instance.UseCoins and then redraw that booster's button and counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoosterPage : MenuPage
{
    [SerializeField]
    private List<BoosterUnlockComponents> _boosterUnlock;
    private List<BoosterData> _boosterDatas = new List<BoosterData>();
    private bool _newUnlockComplite;
    /// <summary>
    /// Cached in Awake and played by ShowAnim, so the Animation component has to sit on this same
    /// GameObject.
    /// </summary>
    private Animation _showAnim;

    public GameObject playButton;
    /// <summary>
    /// UpdateView opens the chapter reward window only while this is true and the reward has not
    /// been shown, then clears it so the window opens once per setting.
    /// </summary>
    private bool isOnesShowed;

    /// <summary>
    /// Highlight behind the play button, switched on during the survival tutorial step and switched
    /// off by that tutorial window's close callback or by Play.
    /// </summary>
    public GameObject playBackShine;
void Awake()
    {
        _showAnim = GetComponent<Animation>();
    }

    /// <summary>
    /// Order matters here: SetUnlockPriceAndText puts every button in its locked look, and
    /// UnlockOpennedBoosters then overwrites only the boosters that are unlocked and already seen;
    /// swapping these two calls would leave those boosters looking locked. Boosters that are
    /// unlocked but not yet seen are left to the ShowNewBoosters coroutine.
    /// </summary>
    protected override void Open()
    {
        ShowSurvivalTutor();
        menuController.GoogleAnalytics().LogScreen("BoosterWindow");
        SetUnlockPriceAndText();
        SetBoostersNameLocalization();
        UnlockOpennedBoosters();
        StartCoroutine(ShowNewBoosters());
        UpdateView();
        ShowAnim();
    }

    /// <summary>
    /// Same flow as ShowSurvivalTutor but gated on the time-mode tutorial reaching step 4; it
    /// writes the same SurvivalUnlockMenuShowed pref when closed.
    /// </summary>
    private void ShowTimeModeTutor()
    {
        if (!PlayerData.TimeModeBought && PlayerData.Instance.TimeModeTutorEtap == 4)
        {
            if (!PlayerData.SurvivalBought)
            {
                playBackShine.SetActive(true);
            }

            PlayerData.Instance.TimeModeTutorEtap += 1;
            PlayerData.Instance.TimeModeTutorShowed = false;
            PutButtonOnFrontGround(-4, 17);
            menuController.notificationController.CreateNotificationWindow(delegate
            {
	            ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
                playBackShine.SetActive(false);
            }, delegate()
            {
            }).SetOnlydarkFon();
        }
    }

    private void ShowSurvivalTutor()
    {
        // Fires only at survival tutorial step 4 while survival is not bought; step 47/69 then
        // moves the counter to 5, so the tutorial does not fire again on the next Open.
        if (!PlayerData.SurvivalBought && PlayerData.Instance.SurvivalTutorEtap == 4)
        {
            if (!PlayerData.SurvivalBought)
            {
                playBackShine.SetActive(true);
            }

            PlayerData.Instance.SurvivalTutorEtap += 1;
            PlayerData.Instance.SurvivalTutorShowed = false;
            // Pulls the play button to z = -4 and raises its children's sorting order to 17 so it
            // draws over the dimmed window opened next.
            PutButtonOnFrontGround(-4, 17);
            // The first delegate runs on close and records the pref and hides the highlight; the
            // OK delegate is empty.
            menuController.notificationController.CreateNotificationWindow(delegate
            {
	            ObscuredPrefs.SetBool("SurvivalUnlockMenuShowed", true);
                playBackShine.SetActive(false);
            }, delegate()
            {
            }).SetOnlydarkFon();
        }
    }

    public void Play()
    {
        // Hides the tutorial highlight first, so it cannot stay on after the scene change.
        if (playBackShine.activeInHierarchy)
        {
            playBackShine.SetActive(false);
        }
        SoundManager.PlaySFX("ButtonClick");
        // With energy left, clicks are blocked and the "Interim" scene loads. With none, the flag
        // set at 96 tells the game to start after the energy popup.
        if (PlayerData.Instance.Energy > 0)
        {
            menuController.SetAntiClickWindow = true;
            SceneManager.LoadScene("Interim");
        }
        else
        {
            PlayerData.Instance.IsNeedToStartGameAfterPopUp = true;
            menuController.OpenEnergyPopup();
        }
    }

    /// <summary>
    /// Sets only the z of the button's world position. It then changes the sorting order of direct
    /// children only. A child with a tk2dSprite gets the sprite's order set and its tk2dTextMesh,
    /// if any, is left alone.
    /// </summary>
    private void PutButtonOnFrontGround(int zPos, int layer)
    {
        var boosterButton = playButton.transform;
        boosterButton.position = new Vector3(boosterButton.position.x,
            boosterButton.position.y, zPos);
        for (int i = 0; i < boosterButton.childCount; i++)
        {
            if (boosterButton.GetChild(i).gameObject.GetComponent<tk2dSprite>() != null)
            {
                boosterButton.GetChild(i).gameObject.GetComponent<tk2dSprite>().SortingOrder = layer;
            }
            else if (boosterButton.GetChild(i).gameObject.GetComponent<tk2dTextMesh>() != null)
            {
                boosterButton.GetChild(i).gameObject.GetComponent<tk2dTextMesh>().SortingOrder = layer;
            }
        }
    }

    /// <summary>
    /// Skips boosters whose BoosterPrice is 0. Any other booster must have an entry in
    /// _boosterUnlock, because a missing entry returns null and the Counter access then throws. The
    /// counter reads current/max with the symbol after each value, e.g. 3, 5 and "x" give "3x/5x".
    /// </summary>
    private void UpdateView()
    {
        foreach (var boosterData in BoostersModel.Instance.BoosterDatas)
        {
            if (boosterData.Value.BoosterPrice == 0)
            {
                continue;
            }

            GetBoosterUnlockComponentsByBoosterEnum(boosterData.Key).Counter.text =
                boosterData.Value.CurrentValue + boosterData.Value.specialSymbol + "/" + boosterData.Value.MaxValue
                + boosterData.Value.specialSymbol;
        }

        if (!PlayerData.Instance.IsChapterRewardShowed && isOnesShowed)
        {
            menuController.notificationController.ChapterRewardWindow(menuController.MoveToLottery);
            isOnesShowed = false;
        }
    }

    /// <summary>
    /// Locked boosters go to the fast-unlock popup opened inside BoosterIsUnlock. Below the cap,
    /// one purchase adds increaseByLevel charges. At the cap but below MaxBoosterCount, the cap
    /// upgrade popup opens. Fully maxed boosters do nothing.
    /// </summary>
    private void BuyBooster(Booster boost)
    {
        var data = BoostersModel.Instance.GetBoosterData(boost);
        if (!BoosterIsUnlock(boost))
        {
            return;
        }

        if (data.CurentBoosterCount < data.CurrentMaxBoosterCount)
        {
            // UseCoins returning false leaves the count unchanged and shows the money info with
            // IsNotEnoughCoins set.
            if (PlayerData.Instance.UseCoins((int) data.BoosterPrice))
            {
                data.CurentBoosterCount += data.increaseByLevel;
                SetButton(GetBoosterUnlockComponentsByBoosterEnum(boost).Button, data);
                menuController.GoogleAnalytics()
                    .LogEvent(new EventHitBuilder().SetEventCategory("Booster").SetEventAction("Bought")
                        .SetEventLabel(data.BoosterName));
                GetBoosterUnlockComponentsByBoosterEnum(boost).Counter.text =
                    data.CurrentValue + data.specialSymbol + "/" + data.MaxValue + data.specialSymbol;
            }
            else
            {
                PlayerData.Instance.IsNotEnoughCoins = true;
                menuController.ShowMoneyInfo();
            }
        }
        else if (data.CurrentMaxBoosterCount < data.MaxBoosterCount)
        {
            // The upgrade price is indexed by how many steps the cap already holds, e.g. cap 4
            // with increaseByLevel 2 reads BoosterMaxCountUpdatePrice[2].
            LevelUpBooster(boost, data.BoosterMaxCountUpdatePrice[data.CurrentMaxBoosterCount / data.increaseByLevel]);
        }
    }

    /// <summary>
    /// Each Buy method maps one fixed Booster value to BuyBooster; all except BuyNuclear play the
    /// click sound first.
    /// </summary>
    public void BuyImmortal()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.Immortal);
    }

    public void BuyClock()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.Clock);
    }

    public void BuyNuclear()
    {
        BuyBooster(Booster.Nuclear);
    }

    public void BuyFury()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.Fury);
    }

    public void BuyTrindunAgro()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.TrindunAngry);
    }

    public void BuyTrindunTeleport()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.TrindunTeleport);
    }

    public void BuyArmor()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.Armor);
    }

    public void BuyMagicUnitUp()
    {
        SoundManager.PlaySFX("ButtonClick");
        BuyBooster(Booster.BoostersChanceUp);
    }

    /// <summary>
    /// Each Info method builds a booster's info popup and then calls ShowWindow on the notification
    /// controller to display it.
    /// </summary>
    public void ImmortalInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.Immortal);
        menuController.notificationController.ShowWindow();
    }

    public void ClockInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.Clock);
        menuController.notificationController.ShowWindow();
    }

    public void NuclearInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.Nuclear);
        menuController.notificationController.ShowWindow();
    }

    public void FuryInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.Fury);
        menuController.notificationController.ShowWindow();
    }

    public void TrindunAttackInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        // Passes a higher, smaller image placement than the default overload. ShowBoosterPopup
        // uses the same values for TrindunAngry.
        ShowInfoPopup(Booster.TrindunAngry, new Vector3(0, 0.5f, 0), new Vector3(1.7f, 1.7f, 1f));
        menuController.notificationController.ShowWindow();
    }

    public void TrindunDefInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.TrindunTeleport);
        menuController.notificationController.ShowWindow();
    }

    public void ShieldInfo()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.Armor);
        menuController.notificationController.ShowWindow();
    }

    public void MagicUnitUp()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowInfoPopup(Booster.BoostersChanceUp, new Vector3(0, 0.5f, 0), new Vector3(1.7f, 1.7f, 1f));
        menuController.notificationController.ShowWindow();
    }

    /// <summary>
    /// Builds an info-only popup with the booster's localized name and description; OK only logs.
    /// If the popup sprite has an animation name, the image is set again at scale 2.5 and animated,
    /// replacing spriteScale.
    /// </summary>
    private void ShowInfoPopup(Booster booster, Vector3 spritePos, Vector3 spriteScale, Action OnCloseAction = null)
    {
        var data = BoostersModel.Instance.GetBoosterData(booster);

        var notificationWindow = menuController.notificationController.CreateNotificationWindow(OnCloseAction, () =>
            {
                Debug.Log("OK");
            })
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(spritePos, spriteScale, Color.white, data.PopupSprite.SpriteName, data.PopupSprite.SpriteAtlasName)
            .ShowWindow(false)
            .SetCloseButton()
            .SetTitleAndText(PlayerData.Instance.GetLocalization(data.NamelocalizationId.ToString()),
                PlayerData.Instance.GetLocalization(data.DescriptionLocalizationTextId.ToString()))
            .SetTextPosition(new Vector3(0, -2.65f, SortingLayers.BoosterNotificationLayers - 0.001f));
        if (!string.IsNullOrEmpty(data.PopupSprite.SpriteAnimationName)){
        	notificationWindow.SetImage(spritePos, Vector3.one * 2.5f, Color.white, data.PopupSprite.SpriteName, data.PopupSprite.SpriteAtlasName);
        	notificationWindow.SetImageAnim(data.PopupSprite.SpriteAnimationName);
        }
            
    }

    /// <summary>
    /// Armor gets its image raised to 0.42 at scale 1.75; every other booster uses 0.25 at scale
    /// 1.8. Both sit one unit in front of BoosterNotificationLayers.
    /// </summary>
    private void ShowInfoPopup(Booster booster, Action OnCloseAction = null)
    {
        if (booster == Booster.Armor)
        {
            ShowInfoPopup(booster, new Vector3(0, 0.42f, SortingLayers.BoosterNotificationLayers - 1), new Vector3(1.75f, 1.75f, 1f), OnCloseAction);
        }
        else
        {
            ShowInfoPopup(booster, new Vector3(0, 0.25f, SortingLayers.BoosterNotificationLayers - 1f), new Vector3(1.8f, 1.8f, 1f), OnCloseAction);
        }
    }

    /// <summary>
    /// Coins are spent only when OK is pressed. Success raises both the cap and the current count
    /// by increaseByLevel, e.g. 4/4 with a step of 2 becomes 6/6, then redraws the button and
    /// counter and logs the price.
    /// </summary>
    public void LevelUpBooster(Booster boost, int price)
    {
        var data = BoostersModel.Instance.GetBoosterData(boost);
        menuController.notificationController.CreateNotificationWindow(delegate { Debug.Log("CLOSE!"); },
                delegate
                {
                    Debug.Log("OK");
                    
                    if (PlayerData.Instance.UseCoins(price))
                    {
                        data.CurrentMaxBoosterCount += data.increaseByLevel;
                        data.CurentBoosterCount += data.increaseByLevel;
                        SetButton(GetBoosterUnlockComponentsByBoosterEnum(boost).Button, data);
                        menuController.GoogleAnalytics()
                            .LogEvent(new EventHitBuilder().SetEventCategory("Booster").SetEventAction("Upgraded")
                                .SetEventLabel(data.BoosterName).SetEventValue(price));
                        GetBoosterUnlockComponentsByBoosterEnum(boost).Counter.text =
                            data.CurrentValue + data.specialSymbol + "/" + data.MaxValue + data.specialSymbol;
                    }
                    else
                    {
                        PlayerData.Instance.IsNotEnoughCoins = true;
                        menuController.ShowMoneyInfo();
                    }
                })
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0, 0.3f, SortingLayers.BoosterNotificationLayers - 1),
                new Vector3(1.964345f, 1.732844f, 1),
                Color.white, data.PopupSprite.SpriteName, data.PopupSprite.SpriteAtlasName).ShowWindow(true).SetCloseButton()
            .SetOkButton(new Vector3(5.6f, -4.5f, SortingLayers.BoosterNotificationLayers - 0.001f),
                new Vector3(1.55f, 1.5f, 1f),
                new Vector3(4.5f, 1.2f, 1), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
            .SetOKText(PlayerData.Instance.GetLocalization("124"),
                new Vector3(3f, -4.5f, SortingLayers.BoosterNotificationLayers - 0.1f), true, TextAnchor.MiddleRight)
            .SetCoinSprite(new Vector3(-0.9f, 0f, -0.02f))
            .SetPrice(price.ToString(),
                boost == Booster.Armor
                    ? new Vector3(-0.6f, 0f, -0.02f)
                    : new Vector3(-0.4f, 0f, -0.02f), TextAnchor.MiddleLeft, false)
            .SetTitleAndText(PlayerData.Instance.GetLocalization(data.NamelocalizationId.ToString()),
                BoostersModel.Instance.GetLvlupDescriptionByBooster(boost))
            .SetTextPosition(new Vector3(0.21f, -2.741611f,
                SortingLayers.BoosterNotificationLayers - 0.001f));
    }


    /// <summary>
    /// Static popup with fixed localization ids 24 and 32, both upper-cased, and the "skybrush"
    /// image.
    /// </summary>
    public void ScoreUpInfo()
    {
        menuController.notificationController.CreateNotificationWindow(delegate { Debug.Log("CLOSE!"); },
                delegate { Debug.Log("OK"); })
            .SetImage(new Vector3(0, 0.7f, SortingLayers.BoosterNotificationLayers - 1),
                new Vector3(1.5f, 1.5f, 1), Color.white, "skybrush", "Boosters").ShowWindow(true).SetCloseButton()
            .SetTitleAndText(PlayerData.Instance.GetLocalization("24").ToUpper(),
                PlayerData.Instance.GetLocalization("32").ToUpper());
    }

    /// <summary>
    /// Title is localization 122, and the body is localization 121 followed directly by the
    /// booster's localized name.
    /// </summary>
    private void ShowBoosterUnlockPopup(BoosterData boosterData)
    {
        menuController.notificationController.CreateNotificationWindow(delegate { Debug.Log("CLOSE!"); },
                delegate
                {
                    Debug.Log("OK");
                })
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0f, 0.25f,
                    SortingLayers.BoosterNotificationLayers - 1),
                new Vector3(1.8f, 1.8f, 1f), Color.white, boosterData.PopupSprite.SpriteName, boosterData.PopupSprite.SpriteAtlasName)
            .SetCloseButton()
            .SetTitleAndText(PlayerData.Instance.GetLocalization("122"),
                PlayerData.Instance.GetLocalization("121") +
                PlayerData.Instance.GetLocalization(boosterData.NamelocalizationId.ToString()))
            .SetTextPosition(new Vector3(0f, -2.65f,
                SortingLayers.BoosterNotificationLayers - 0.001f)).ShowWindow(false);
    }

    /// <summary>
    /// Linear search returning the first match. A missing booster logs and returns null, and
    /// callers dereference the result without checking.
    /// </summary>
    private BoosterUnlockComponents GetBoosterUnlockComponentsByBoosterEnum(Booster booster)
    {
        foreach (var boosterUnlockComponents in _boosterUnlock)
        {
            if (boosterUnlockComponents.Booster == booster)
            {
                return boosterUnlockComponents;
            }
        }

        Debug.Log("No Booster In List");
        return null;
    }

    /// <summary>
    /// Switches a booster to its unlocked look. It re-enables the price and coin that SetButtonLock
    /// hid, then lets SetButton hide them again if the booster is at its cap, so SetButton has to
    /// come last.
    /// </summary>
    private void UnlockBooster(BoosterUnlockComponents boosterUnlockComponents)
    {
        var boosterData = BoostersModel.Instance.GetBoosterData(boosterUnlockComponents.Booster);
        boosterUnlockComponents.BackGroundDSprite.color = Color.white;
        boosterUnlockComponents.IconSprite.color = Color.white;
        boosterUnlockComponents.Counter.gameObject.SetActive(true);
        boosterUnlockComponents.Counter.text = boosterData.CurrentValue + boosterData.specialSymbol + "/" +
                                               boosterData.MaxValue + boosterData.specialSymbol;
        boosterUnlockComponents.UnlockInfo.SetActive(false);
        boosterUnlockComponents.Lock.SetActive(false);
        boosterUnlockComponents.Button.Price.gameObject.SetActive(true);
        boosterUnlockComponents.Button.Coin.gameObject.SetActive(true);
        boosterUnlockComponents.IconSprite.gameObject.SetActive(true);
        SetButton(boosterUnlockComponents.Button, boosterData);
        boosterUnlockComponents.BoosterNameText.text =
            PlayerData.Instance.GetLocalization(boosterData.NamelocalizationId.ToString());
    }

    /// <summary>
    /// Starts the lock's open animation after 0.5 s, in step with the delayed UnlockBooster
    /// overload called just before it.
    /// </summary>
    private IEnumerator UnlockLock(BoosterUnlockComponents boosterUnlockComponents)
    {
        yield return new WaitForSeconds(0.5f);
        boosterUnlockComponents.Lock.GetComponent<Animation>().enabled = true;
        boosterUnlockComponents.Lock.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Same visual unlock as the one-argument overload, run after delayBeforeUnlock seconds through
    /// WaitSeconds.
    /// </summary>
    private void UnlockBooster(BoosterUnlockComponents boosterUnlockComponents, float delayBeforeUnlock)
    {
        StartCoroutine(WaitSeconds(delayBeforeUnlock, () => UnlockBooster(boosterUnlockComponents)));
    }

    /// <summary>
    /// Waits, then runs the callback unless it is null.
    /// </summary>
    private IEnumerator WaitSeconds(float seconds, Action onDoneAction)
    {
        yield return new WaitForSeconds(seconds);
        if (onDoneAction != null)
        {
            onDoneAction();
        }
    }

    /// <summary>
    /// The model is marked unlocked and seen at once, and charges are refilled to the cap. The
    /// visual unlock and lock animation start after 0.5 s, and the popups after 1.1 s. Because
    /// FirstTimeInfoShowed is now true, later Opens restore this booster through
    /// UnlockOpennedBoosters instead of animating it again.
    /// </summary>
    private void UnlockBooster(Booster booster)
    {
        SoundManager.PlaySFX("MagicSound");
        var boosterUnlockComp = GetBoosterUnlockComponentsByBoosterEnum(booster);
        var boosterData = BoostersModel.Instance.GetBoosterData(boosterUnlockComp.Booster);
        UnlockBooster(boosterUnlockComp, 0.5f);
        StartCoroutine(UnlockLock(boosterUnlockComp));
        boosterData.IsUnlock = true;
        boosterData.FirstTimeInfoShowed = true;
        boosterData.CurentBoosterCount = boosterData.CurrentMaxBoosterCount;
        boosterUnlockComp.Counter.text = boosterData.CurrentValue + boosterData.specialSymbol + "/" +
                                         boosterData.MaxValue + boosterData.specialSymbol;
        StartCoroutine(ShowBoosterPopup(boosterData, 1.1f));
    }

    /// <summary>
    /// Blocks clicks for the delay. It then creates the unlock popup and the info popup before one
    /// ShowWindow call. TrindunAngry and BoostersChanceUp get the same raised placement as in
    /// TrindunAttackInfo.
    /// </summary>
    private IEnumerator ShowBoosterPopup(BoosterData boosterData, float delay)
    {
        menuController.SetAntiClickWindow = true;
        yield return new WaitForSeconds(delay);
        menuController.SetAntiClickWindow = false;
        ShowBoosterUnlockPopup(boosterData);
        if (boosterData.BoosterEnum == Booster.BoostersChanceUp ||
            boosterData.BoosterEnum == Booster.TrindunAngry)
        {
            ShowInfoPopup(boosterData.BoosterEnum, new Vector3(0, 0.5f, 0), new Vector3(1.7f, 1.7f, 1f));
        }
        else
        {
            ShowInfoPopup(boosterData.BoosterEnum);
        }

        menuController.notificationController.ShowWindow();
    }

    /// <summary>
    /// Has a side effect: a locked booster opens the fast-unlock popup priced at FastUnlockPrice
    /// before false is returned.
    /// </summary>
    private bool BoosterIsUnlock(Booster booster)
    {
        if (BoostersModel.Instance.GetBoosterData(booster).IsUnlock)
        {
            return true;
        }

        FastUnlockBoosterInfo(booster, BoostersModel.Instance.GetBoosterData(booster).FastUnlockPrice);

        return false;
    }

    /// <summary>
    /// The uint price is cast to int for UseCoins. A successful purchase runs the full
    /// UnlockBooster(Booster) sequence, with its animation and popups.
    /// </summary>
    private void FastUnlockBoosterInfo(Booster boost, uint price)
    {
        var data = BoostersModel.Instance.GetBoosterData(boost);
        menuController.notificationController.CreateNotificationWindow(delegate { Debug.Log("CLOSE!"); },
                delegate
                {
                    Debug.Log("OK");
                    if (PlayerData.Instance.UseCoins((int)price))
                    {
                        UnlockBooster(boost);
                    }
                     else
                     {
                         PlayerData.Instance.IsNotEnoughCoins = true;
                         menuController.ShowMoneyInfo();
                     }
                })
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0, 0.3f, SortingLayers.BoosterNotificationLayers - 1),
                new Vector3(1.964345f, 1.732844f, 1),
                Color.white, data.PopupSprite.SpriteName, data.PopupSprite.SpriteAtlasName).ShowWindow(true).SetCloseButton()
            .SetOkButton(new Vector3(5.6f, -4.5f, SortingLayers.BoosterNotificationLayers - 0.001f),
                new Vector3(1.55f, 1.5f, 1f),
                new Vector3(4.5f, 1.2f, 1), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
            .SetOKText(PlayerData.Instance.GetLocalization("120"),
                new Vector3(3f, -4.5f, SortingLayers.BoosterNotificationLayers - 0.1f), true, TextAnchor.MiddleRight)
            .SetCoinSprite(new Vector3(-0.9f, 0f, -0.02f))
            .SetPrice(price.ToString(), new Vector3(-0.4f, 0f, -0.02f), TextAnchor.MiddleLeft, false)
            .SetTitleAndText(PlayerData.Instance.GetLocalization(data.NamelocalizationId.ToString()),
                PlayerData.Instance.GetLocalization(data.DescriptionLocalizationTextId.ToString()))
            .SetTextPosition(new Vector3(0.21f, -2.741611f,
                SortingLayers.BoosterNotificationLayers - 0.001f));
    }

    /// <summary>
    /// Below the cap, the button shows localization 38 with the coin and BoosterPrice. At the cap,
    /// coin and price are hidden and the text is 132 when the cap has reached MaxBoosterCount,
    /// otherwise 124, the same id used for the level-up popup's OK text.
    /// </summary>
    private void SetButton(BoosterButton boosterButton, BoosterData boosterData)
    {
        if (boosterData.CurentBoosterCount < boosterData.CurrentMaxBoosterCount)
        {
            boosterButton.ButtonText.scale = new Vector3(0.7f, 0.7f, 1);
            boosterButton.ButtonText.transform.localPosition = new Vector3(-0.73f, 0f, 0f);
            boosterButton.ButtonText.text = PlayerData.Instance.GetLocalization("38");
            boosterButton.Coin.localPosition = new Vector3(0.8f, 0f);
            boosterButton.Price.transform.localPosition = new Vector3(1.65f, 0f);
            boosterButton.Price.text = boosterData.BoosterPrice.ToString();
        }
        else
        {
            boosterButton.Coin.gameObject.SetActive(false);
            boosterButton.Price.gameObject.SetActive(false);

            var textId = (boosterData.CurrentMaxBoosterCount >= boosterData.MaxBoosterCount)
                ?  "132" : "124";
            
            boosterButton.ButtonText.text = PlayerData.Instance.GetLocalization(textId);
            boosterButton.ButtonText.transform.localPosition = Vector3.zero;
            boosterButton.ButtonText.scale = new Vector3(0.7f, 0.7f, 1f);
        }
    }

    /// <summary>
    /// Visits each model entry that is unlocked but not yet seen. After each unlock it waits 1.1 s,
    /// matching ShowBoosterPopup's delay, and then until PopupsEnd, so the popups for several new
    /// boosters follow one another.
    /// </summary>
    private IEnumerator ShowNewBoosters()
    {
        foreach (var boosterData in BoostersModel.Instance.BoosterDatas)
        {
            if (!boosterData.Value.IsUnlock || boosterData.Value.FirstTimeInfoShowed)
            {
                continue;
            }

            UnlockBooster(boosterData.Value.BoosterEnum);
            yield return new WaitForSeconds(1.1f);
            yield return new WaitUntil(() => menuController.notificationController.PopupsEnd);
        }
    }

    /// <summary>
    /// Restores the unlocked look without animation, and only for boosters already marked unlocked
    /// and seen.
    /// </summary>
    private void UnlockOpennedBoosters()
    {
        foreach (var boosterUnlockComponents in _boosterUnlock)
        {
            var boosterData = BoostersModel.Instance.GetBoosterData(boosterUnlockComponents.Booster);
            if (boosterUnlockComponents.Booster == boosterData.BoosterEnum && boosterData.IsUnlock &&
                boosterData.FirstTimeInfoShowed)
            {
                UnlockBooster(boosterUnlockComponents);
            }
        }
    }

    /// <summary>
    /// Localization 119 is a format string filled with UnlockEpizode.x and .y. Every button,
    /// unlocked or not, first gets the locked look here.
    /// </summary>
    private void SetUnlockPriceAndText()
    {
        foreach (var boosterUnlockComponents in _boosterUnlock)
        {
            var boosterData = BoostersModel.Instance.GetBoosterData(boosterUnlockComponents.Booster);
            boosterUnlockComponents.UnlockText.text = string.Format(PlayerData.Instance.GetLocalization("119"), boosterData.UnlockEpizode.x, boosterData.UnlockEpizode.y);
            SetButtonLock(boosterUnlockComponents.Button, boosterData);
        }
    }

    /// <summary>
    /// Shows localization 144 centered and hides price and coin. UnlockBooster later turns these
    /// back on for unlocked boosters.
    /// </summary>
    private void SetButtonLock(BoosterButton boosterButton, BoosterData boosterData)
    {
        boosterButton.ButtonText.text = PlayerData.Instance.GetLocalization("144");
        boosterButton.ButtonText.transform.localPosition = Vector3.zero;
        boosterButton.ButtonText.scale = new Vector3(0.7f, 0.7f, 1);
        boosterButton.Price.gameObject.SetActive(false);
        boosterButton.Coin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Indexes BoosterDatas directly rather than through GetBoosterData, so every booster in
    /// _boosterUnlock needs an entry in the model.
    /// </summary>
    private void SetBoostersNameLocalization()
    {
        foreach (var boosterUnlockComponents in _boosterUnlock)
        {
            boosterUnlockComponents.BoosterNameText.text = PlayerData.Instance.GetLocalization(BoostersModel.Instance.BoosterDatas[boosterUnlockComponents.Booster].NamelocalizationId.ToString());
        }
    }

    /// <summary>
    /// Plays the Animation cached in Awake; Open calls it last, after the view is filled.
    /// </summary>
    public override void ShowAnim()
    {
        _showAnim.Play();
    }
}
