using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The MainMenu scene's root controller. It holds the menu's pages and shows one at a time:
/// NextMenu closes the current page and opens the named one, keeping the way back, which a page's
/// Close and the Escape key take. It also owns what the whole menu shares: the energy and health
/// labels, the anti-click covers, the notification windows, the energy popup, the exit window, and
/// what the menu shows by itself when a run starts (daily rewards, leaderboard prizes, offers).
/// </summary>
public class MenuController : MonoBehaviour, IGoogleAnalytics
{
    /// <summary>
    /// Sessions started, after the first-time offer has ended, before the next special offer.
    /// </summary>
    private const int SessionsBeforeSpecialOffer = 2;

    private static readonly TimeSpan SpecialOfferDuration = TimeSpan.FromHours(24);

    /// <summary>
    /// Hot offers 1 to 3 are the special offers, each run once.
    /// </summary>
    private static readonly ServerKeys[] SpecialOfferShowed =
    {
        ServerKeys.SpecialOfferShowedFirst,
        ServerKeys.SpecialOfferShowedSecond,
        ServerKeys.SpecialOfferShowedThird
    };

    public MainMenu mainMenu;
    public SelectWorldPage selectWorldPage;
    public SelectLevelPage selectLevelPage;
    public BoosterPage boosterPage;
    public StorePage storePage;
    public SettingsPage settingsPage;
    public Lottery lottery;
    public DailyRewards dailyRewards;
    public EnergyRestoreMenu energyRestoreMenu;
    public LeaderboardsRewardingWindow leaderboardsRewardingWindow;
    public ProfilePage profilePage;
    public AchievementsPage achievementsPage;
    public LeaderboardPage leaderboardPage;
    public LanguageSwitcherPage languageSwitcherPage;
    public CreditsPage creditsPage;
    public TipsPage tipsPage;
    public FirstTimeOffer firstTimeOffer;
    public HotOffer hotOffer;

    public NotificationWindowController notificationController;
    public GoogleAnalyticsV4 googleAnalytics;
    public parallax[] Parallaxs;

    [SerializeField]
    private tk2dTextMesh _energyText;
    [SerializeField]
    private tk2dTextMesh _energyTimeText;
    [SerializeField]
    private tk2dTextMesh _healsText;
    /// <summary>
    /// The coin balance on the menu's top bar; it follows the balance by itself.
    /// </summary>
    [SerializeField]
    private MoneyLooker _coins;
    [SerializeField]
    private GameObject _antiClickWindow;
    [SerializeField]
    private GameObject _blackAntiClickWindow;
    [SerializeField]
    private ExitWindow _exitWindow;

    /// <summary>
    /// Which shelf the store opens on: the coin packs, or the acorn packs when false.
    /// </summary>
    [HideInInspector]
    public bool storeCoinsMenu = true;

    /// <summary>
    /// Holds the start-of-run windows while a leaderboard prize window waits to be claimed.
    /// </summary>
    [HideInInspector]
    public bool stop;

    private MenuPage _currentMenu;
    private MenuType _currentMenuType;
    private readonly Stack<MenuType> _previousMenus = new Stack<MenuType>();
    private bool _switching;

    #region Menu-wide labels and covers
    /// <summary>
    /// Reads the current energy; setting it shows the value and the time to the next point, so
    /// assigning the property to itself refreshes the label.
    /// </summary>
    public string EnergyStatus
    {
        get { return PlayerData.Instance.Energy + "/" + PlayerData.Instance.MAX_ENERGY; }
        set
        {
            _energyText.text = value;
            TimeSpan? remaining = PlayerData.Instance.GetRemainingTime();
            _energyTimeText.text = remaining == null
                ? string.Empty
                : string.Format("{0:00}:{1:00}", remaining.Value.Minutes, remaining.Value.Seconds);
        }
    }

    /// <summary>
    /// Reads the creature's health in a game; setting it shows the value.
    /// </summary>
    public string HealsStatus
    {
        get { return PlayerData.Instance.GetCurrentGoopaloHealth.ToString(); }
        set { _healsText.text = value; }
    }

    /// <summary>
    /// A clear cover over the menu that takes every click, while a scene loads or a popup is
    /// about to show.
    /// </summary>
    public bool SetAntiClickWindow
    {
        get { return _antiClickWindow.activeSelf; }
        set { _antiClickWindow.SetActive(value); }
    }

    /// <summary>
    /// The dark cover shown while a rewarded video plays; Escape is ignored under it.
    /// </summary>
    public bool SetBlackAntiClickWindow
    {
        get { return _blackAntiClickWindow.activeSelf; }
        set { _blackAntiClickWindow.SetActive(value); }
    }

    /// <summary>
    /// Takes every click for the given real-time seconds.
    /// </summary>
    public void DelayBeforFirstClick(float seconds)
    {
        StartCoroutine(AntiClickFor(seconds));
    }

    private IEnumerator AntiClickFor(float seconds)
    {
        SetAntiClickWindow = true;
        yield return new WaitForSecondsRealtime(seconds);
        SetAntiClickWindow = false;
    }

    public GoogleAnalyticsV4 GoogleAnalytics()
    {
        return googleAnalytics;
    }
    #endregion

    private IEnumerable<MenuPage> Pages
    {
        get
        {
            return new MenuPage[]
            {
                mainMenu, selectWorldPage, selectLevelPage, boosterPage, storePage, settingsPage, lottery,
                dailyRewards, energyRestoreMenu, leaderboardsRewardingWindow, profilePage, achievementsPage, leaderboardPage,
                languageSwitcherPage, creditsPage, tipsPage
            };
        }
    }

    /// <summary>
    /// Every page and window starts hidden; Start opens the main menu. Touching the ad wrapper
    /// registers the video callbacks before any page can show a video.
    /// </summary>
    private void Awake()
    {
        AppodealWorker worker = AppodealWorker.Instance;
        foreach (MenuPage page in Pages)
        {
            page.menuController = this;
            page.gameObject.SetActive(false);
        }
        _exitWindow.gameObject.SetActive(false);
        SetAntiClickWindow = false;
        SetBlackAntiClickWindow = false;
    }

    /// <summary>
    /// After a game the scene may be asked to start the next run at once (Replay). The first load
    /// of a run also counts a session and shows the start-of-run windows.
    /// </summary>
    private void Start()
    {
        ApplySettings();
        EnergyStatus = EnergyStatus;
        HealsStatus = HealsStatus;
        NextMenu(MenuType.mainMenu);
        if (PlayerData.Instance.CurrenFirstMainMenu == FirstLoadMenu.Replay)
        {
            PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.MainMenu;
            Replay();
        }
        else if (PlayerData.Instance.FirsLoad)
        {
            PlayerData.Instance.FirsLoad = false;
            CountSession();
            WindowsQueue();
        }
    }

    /// <summary>
    /// Writes the default settings on the very first run (sound, parallax and vibration on), then
    /// applies the stored ones.
    /// </summary>
    private void ApplySettings()
    {
        if (!ObscuredPrefs.HasKey("soundSettings"))
        {
            ObscuredPrefs.SetInt("soundSettings", 1);
            ObscuredPrefs.SetInt("parallaxSettings", 1);
            ObscuredPrefs.SetBool("VibrationSettings", true);
        }
        SoundManager.Mute(ObscuredPrefs.GetInt("soundSettings") == 0);
        Vibration.VibrationOn = ObscuredPrefs.GetBool("VibrationSettings");
        foreach (parallax parallax in Parallaxs)
        {
            parallax.enabled = ObscuredPrefs.GetInt("parallaxSettings") == 1;
        }
    }

    private void Update()
    {
        // Energy comes back with time, so the label follows it.
        EnergyStatus = EnergyStatus;
        if (Input.GetKeyDown(KeyCode.Escape) && !SetBlackAntiClickWindow && !SetAntiClickWindow)
        {
            GoBack();
        }
    }

    #region Pages
    private MenuPage GetPage(MenuType menuType)
    {
        switch (menuType)
        {
            case MenuType.mainMenu:
                return mainMenu;
            case MenuType.selectWorld:
                return selectWorldPage;
            case MenuType.selectLevel:
                return selectLevelPage;
            case MenuType.boosters:
                return boosterPage;
            case MenuType.store:
                return storePage;
            case MenuType.settings:
                return settingsPage;
            case MenuType.lottery:
                return lottery;
            case MenuType.dailyRewards:
                return dailyRewards;
            case MenuType.profile:
                return profilePage;
            case MenuType.Achivments:
                return achievementsPage;
            case MenuType.leaderboard:
                return leaderboardPage;
            case MenuType.languageSwitcher:
                return languageSwitcherPage;
            case MenuType.credits:
                return creditsPage;
            case MenuType.tips:
                return tipsPage;
            default:
                return null;
        }
    }

    /// <summary>
    /// Closes the current page and opens the named one; the closed page is where going back
    /// returns. Opening the main menu forgets the way back. A page this scene does not have is
    /// logged and nothing changes.
    /// </summary>
    public void NextMenu(MenuType menuType, Action onClose = null)
    {
        OpenPage(menuType, onClose, true);
    }

    private void OpenPage(MenuType menuType, Action onClose, bool keepWayBack)
    {
        MenuPage page = GetPage(menuType);
        if (page == null)
        {
            Debug.Log("No menu page for " + menuType);
            return;
        }
        if (_currentMenu != null)
        {
            if (keepWayBack && _currentMenuType != menuType)
            {
                _previousMenus.Push(_currentMenuType);
            }
            _switching = true;
            _currentMenu.Close();
            _switching = false;
        }
        if (menuType == MenuType.mainMenu)
        {
            _previousMenus.Clear();
        }
        _currentMenu = page;
        _currentMenuType = menuType;
        page.OpenMenu(onClose);
    }

    /// <summary>
    /// Closes the current page without keeping it as the way back.
    /// </summary>
    public void DeleteCurrentMenu()
    {
        if (_currentMenu == null)
        {
            return;
        }
        MenuPage page = _currentMenu;
        _currentMenu = null;
        page.Close();
    }

    /// <summary>
    /// Called by every page as it closes. Closing the current page by itself goes back a page.
    /// </summary>
    public void PageClosed(MenuPage page)
    {
        if (_switching || page != _currentMenu)
        {
            return;
        }
        _currentMenu = null;
        Back();
    }

    /// <summary>
    /// Opens the page the current one was opened from, or the main menu.
    /// </summary>
    public void Back()
    {
        SoundManager.PlaySFX("ButtonClick");
        MenuType previous = _previousMenus.Count > 0 ? _previousMenus.Pop() : MenuType.mainMenu;
        if (_currentMenu != null && _currentMenuType == MenuType.mainMenu && previous == MenuType.mainMenu)
        {
            return;
        }
        OpenPage(previous, null, false);
    }

    /// <summary>
    /// Escape closes an open notification window, offer page, the exit window or the energy page
    /// first, then goes back a page; on the main menu it asks whether to leave the game.
    /// </summary>
    private void GoBack()
    {
        NotificationWindow notification = notificationController.currentNotificationWindow;
        if (notification != null && notification.gameObject.activeSelf)
        {
            notification.Close();
        }
        else if (firstTimeOffer.gameObject.activeSelf)
        {
            firstTimeOffer.Close();
        }
        else if (hotOffer.gameObject.activeSelf)
        {
            hotOffer.Close();
        }
        else if (_exitWindow.gameObject.activeSelf)
        {
            _exitWindow.gameObject.SetActive(false);
        }
        else if (energyRestoreMenu.gameObject.activeSelf)
        {
            energyRestoreMenu.Close();
        }
        else if (_currentMenu != null && _currentMenuType != MenuType.mainMenu)
        {
            Back();
        }
        else
        {
            _exitWindow.gameObject.SetActive(true);
        }
    }

    public void MoveToLottery()
    {
        NextMenu(MenuType.lottery);
    }

    /// <summary>
    /// The energy window opens over the current page.
    /// </summary>
    public void OpenEnergyPopup()
    {
        if (!energyRestoreMenu.gameObject.activeSelf)
        {
            energyRestoreMenu.OpenMenu(null);
        }
    }
    #endregion

    #region Playing
    /// <summary>
    /// Starts the chosen level or mode: through the booster page once boosters are open, else
    /// straight to the loading scene while there is energy, else the energy window, which starts
    /// the game after a restore.
    /// </summary>
    public void StartGame()
    {
        if (BoostersModel.Instance.BoostersIsOpen)
        {
            NextMenu(MenuType.boosters);
            return;
        }
        if (PlayerData.Instance.Energy > 0)
        {
            SetAntiClickWindow = true;
            SceneManager.LoadScene("Interim");
        }
        else
        {
            PlayerData.Instance.IsNeedToStartGameAfterPopUp = true;
            OpenEnergyPopup();
        }
    }

    /// <summary>
    /// The next run of the game just played. A story replay needs the level it played.
    /// </summary>
    private void Replay()
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode && PlayerData.Instance.CurrentLevel == null)
        {
            return;
        }
        StartGame();
    }
    #endregion

    #region Start-of-run windows
    /// <summary>
    /// Shows the next window due at the start of a run, one at a time: today's daily reward, then a
    /// leaderboard prize. Pages that close one of them call this again.
    /// </summary>
    public void WindowsQueue()
    {
        if (stop)
        {
            return;
        }
        if (PlayerData.Instance.DailyRewardLastClaimDate < AppTimer.AppDateTime)
        {
            NextMenu(MenuType.dailyRewards);
            return;
        }
        CheckLeaderboardPrize();
    }

    /// <summary>
    /// A player with a score on the daily (or else the monthly) survival board whose prize time has
    /// come gets the prize window for a place in the first three. The board answers later.
    /// </summary>
    private void CheckLeaderboardPrize()
    {
        PlayerData data = PlayerData.Instance;
        if (data.WorkOffline)
        {
            return;
        }
        if (data.LeaderBoardDailyRewardLastClaimDate < AppTimer.AppDateTime && data.LeaderBoardScore > 0)
        {
            CheckLeaderboardPlace(LeaderboardType.DailySurvival, true);
        }
        else if (data.LeaderBoardMounthlyRewardLastClaimDate < AppTimer.AppDateTime && data.LeaderBoardMounthlyScore > 0)
        {
            CheckLeaderboardPlace(LeaderboardType.MonthlySurvival, false);
        }
    }

    private void CheckLeaderboardPlace(LeaderboardType leaderboard, bool daily)
    {
        stop = true;
        SetGetWorkWhithServerData server = PlayerData.Instance.server;
        server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(leaderboard), 1, entries =>
        {
            stop = false;
            foreach (PlayFab.ClientModels.PlayerLeaderboardEntry entry in entries)
            {
                if (entry.PlayFabId == server.playFabId && entry.Position < 3 && this != null)
                {
                    ShowLeaderboardPrize(entry.Position + 1, daily);
                }
            }
        }, () => stop = false);
    }

    private void ShowLeaderboardPrize(int place, bool daily)
    {
        stop = true;
        leaderboardsRewardingWindow.place = place;
        leaderboardsRewardingWindow.daily = daily;
        leaderboardsRewardingWindow.mounthly = !daily;
        leaderboardsRewardingWindow.OpenMenu(null);
    }

    /// <summary>
    /// Counts the runs started since the first-time offer and the last special offer ended.
    /// </summary>
    private void CountSession()
    {
        if (!PlayerData.Instance.FirstTimeOfferBuyable && !PlayerData.Instance.HotOfferBuyable)
        {
            PlayerData.Instance.SessionsAfterFirstTimeOffer++;
        }
    }

    /// <summary>
    /// Starts the next special offer as the hot offer once the first-time offer has ended, no hot
    /// offer runs, and enough runs have passed; the main menu then shows it. Each special offer
    /// runs once. Safe to call every frame.
    /// </summary>
    public void ShowSpecialOffer()
    {
        PlayerData data = PlayerData.Instance;
        if (data.FirstTimeOfferBuyable || data.HotOfferBuyable || data.SessionsAfterFirstTimeOffer < SessionsBeforeSpecialOffer)
        {
            return;
        }
        for (int i = 0; i < SpecialOfferShowed.Length; i++)
        {
            if (ObscuredPrefs.GetBool(SpecialOfferShowed[i].ToString()))
            {
                continue;
            }
            ObscuredPrefs.SetBool(SpecialOfferShowed[i].ToString(), true);
            data.CurrentHotOffer = i + 1;
            data.HotOfferEndTime = AppTimer.AppDateTime + SpecialOfferDuration;
            data.HotOfferShown = false;
            data.HotOfferBuyable = true;
            data.SessionsAfterFirstTimeOffer = 0;
            Debug.Log("Special offer " + (i + 1) + " started");
            return;
        }
    }
    #endregion

    #region Coins and store
    /// <summary>
    /// Tells the player the coins are short; OK goes to the store's coin packs.
    /// </summary>
    public void ShowMoneyInfo()
    {
        notificationController.CreateNotificationWindow(() => PlayerData.Instance.IsNotEnoughCoins = false, () =>
        {
            storeCoinsMenu = true;
            NextMenu(MenuType.store);
        })
            .SetAllDefault(PlayerData.Instance.GetLocalization("105").ToUpper(), PlayerData.Instance.GetLocalization("106").ToUpper(), "LessThanMidleCoinsPack", Vector3.one, true)
            .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetCloseButton()
            .SetWindow(new Vector3(0, 0, -3f));
    }

    #endregion

    #region Facebook
    /// <summary>
    /// Logs in; the first log-in ever pays acorns.
    /// </summary>
    public void FacebookButton()
    {
        SoundManager.PlaySFX("ButtonClick");
        if (FacebookManager.Instance.IsPlayerLogIn())
        {
            return;
        }
        FacebookManager.Instance.LogIn(loggedIn =>
        {
            if (loggedIn && !ObscuredPrefs.GetBool(ServerKeys.FbConnected.ToString()))
            {
                ObscuredPrefs.SetBool(ServerKeys.FbConnected.ToString(), true);
                PlayerData.Instance.AddEnergyRestore(PricesModel.FB_ACCORN_FOR_LOGIN);
            }
        });
    }

    public void FacebookLogout()
    {
        FacebookManager.Instance.LogOut();
    }
    #endregion

    /// <summary>
    /// Developer cheat: opens every story level.
    /// </summary>
    public void CheatAllLVls()
    {
        foreach (LevelModel level in PlayerData.Instance.GetCurrentLevels())
        {
            level.IsOpen = true;
        }
    }
}
