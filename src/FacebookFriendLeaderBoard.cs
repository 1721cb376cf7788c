/*
 * Shows a leaderboard screen that fetches scores for a Survival or Time game mode and lists them
 * as rows in a scroll area. Opening it via ShowSurvival or a mode button first runs
 * CheckPlayerPosition, whose callback CheckResult picks the top-100 or around-player view and then
 * loads the daily board through DailyButton. The Daily, Monthly and Alltime buttons and ChangeMode
 * re-request data, and FillLeaderboard spawns a row per entry through SpawnMember. The LoadingData
 * flag, set before each request and cleared in the callbacks, blocks every button while a request
 * is pending. NextBtn closes the screen and returns to the mode's win screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Rows are positioned by yStep, which ClearItems recomputes from the template size and screen
/// aspect before each load.
/// </summary>
public class FacebookFriendLeaderBoard : BaseInGameScreen {
    [SerializeField]
    private tk2dTextMesh _title;
    public LeaderboardMode gameMode;
    public tk2dTextMesh facebookText;
    public GameObject starsParent;
    public GameObject closeBtn;
    public tk2dSprite killSkull;
    public GameObject wavesText;
    public GameController gameController;
    /// <summary>
    /// Vertical distance between spawned rows, in the content's local units.
    /// </summary>
    private float yStep;
    public tk2dUILayout template;
    public GameObject content;
    public tk2dUIScrollableArea scrollableArea;
    public tk2dSprite changeButtonSprite;
    public tk2dTextMesh monthText;
    public tk2dTextMesh timeText;
    public GameObject rewards;
    public tk2dSprite dailyButtonSprite;
    public tk2dSprite monthlyButtonSprite;
    public tk2dSprite alltimeButtonSprite;
    public GameObject loadingIcon;
    private const string onSpriteName = "CircleButtonFondLongYellow";
    private const string offSpriteName = "CircleButtonFondLong";
    private const string top100SpriteName = "Achievements";
    private const string playerPositionSpriteName = "profile_icon";
    /// <summary>
    /// Set to 1 on open and by DailyButton, and to 2 by MonthlyButton and the mode buttons.
    /// </summary>
    public int page = 1;
    private LeaderboardType currentLeaderboard;
    /// <summary>
    /// True for the top-100 view, false for the around-player view; it decides which server query
    /// the loaders send.
    /// </summary>
    private bool isTop = true;

    [SerializeField]
    private GameObject rewardBtn;

    private bool loadingData;

    [SerializeField]
    private GameObject top100text;

    [SerializeField]
    private GameObject aroundPlayerSprite;
    /// <summary>
    /// Localized suffixes printed after the first and second number of the countdown in timeText.
    /// </summary>
    private string firstTimeSymbol = string.Empty;

    private string secondTimeSymbol = string.Empty;

    [SerializeField]
    private Animation _screenAnim;
    /// <summary>
    /// Setting this also shows or hides the loading icon, so assign the property, not the field, or
    /// the icon goes out of step.
    /// </summary>
    private bool LoadingData {
        get {
            return loadingData;
        }
        set {
            loadingIcon.SetActive(value);
            loadingData = value;
        }
    }

    protected Animation _showAnim {
        get {
            return _screenAnim;
        }
    }

    protected override void ShowAnim() {
        _showAnim.Play();
    }

    /// <summary>
    /// Switches between the top-100 and around-player lists, swaps their indicator objects and
    /// reloads at once. Ignored while a request is in flight.
    /// </summary>
    public void ChangeMode() {
        if (!loadingData) {
            isTop = !isTop;
            if (isTop) {
                top100text.SetActive(true);
                aroundPlayerSprite.SetActive(false);
            } else {
                top100text.SetActive(false);
                aroundPlayerSprite.SetActive(true);
            }
            GetNewLeaderboardData();
        }
    }

    /// <summary>
    /// The 0.1 s delay in DisableUi lets the screen appear before the Unity UI is hidden; NextBtn
    /// turns it back on.
    /// </summary>
    public override void Open() {
        gameObject.SetActive(true);
        ShowAnim();
        page = 1;
        StartCoroutine(DisableUi());
        List<Achievement> friendAchivments = AchievementController.Instance.UnlockActionAchievements();
        UIManager.Instance.CurrentOpenedWindow = this;
    }

    /// <summary>
    /// Entry point for both modes, despite the name: the mode passed in decides which boards are
    /// queried.
    /// </summary>
    public void ShowSurvival(LeaderboardMode mode) {
        gameMode = mode;
        Debug.Log("SHOWED!!!!!!!!!!!!!!!!!!!!!!");
        Open();
        OpenLeaderBoard();
    }

    /// <summary>
    /// This sets currentLeaderboard to the mode's monthly board but lights the daily button.
    /// CheckPlayerPosition then queries the monthly board, and CheckResult calls DailyButton.
    /// Because currentLeaderboard is not yet daily, that call is not skipped and it loads the daily
    /// board.
    /// </summary>
    private void OpenLeaderBoard() {
        // Time mode puts the kill icon at x 4.5 and hides the waves label; Survival uses x 6.45
        // and shows it. Every mode-dependent method keeps this pairing.
        if (gameMode == LeaderboardMode.Time) {
            killSkull.gameObject.transform.localPosition = new Vector3(4.5f, 0f, -0.01f);
            wavesText.SetActive(false);
        } else {
            killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
            wavesText.SetActive(true);
        }
        monthText.text = PlayerData.Instance.GetLocalization((Month)AppTimer.AppDateTime.Month);
        ClearItems();
        currentLeaderboard = gameMode == LeaderboardMode.Time ? LeaderboardType.MonthlyTime : LeaderboardType.MonthlySurvival;
        dailyButtonSprite.SetSprite(onSpriteName);
        monthlyButtonSprite.SetSprite(offSpriteName);
        alltimeButtonSprite.SetSprite(offSpriteName);
        rewards.SetActive(true);
        firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
        secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
        UpdateTime();
        CheckPlayerPosition();
    }

    /// <summary>
    /// Besides removing old rows, this recomputes yStep, so it must run before any SpawnMember
    /// call.
    /// </summary>
    private void ClearItems() {
        float aspect = (float)Screen.width / (float)Screen.height;
        // Example: 1920x1080 gives 1.78, above 1.65, so scale 1; 1280x800 gives 1.6, so 0.9;
        // 1024x768 gives 1.33, below 1.35, so 0.75.
        float yStepScale = (aspect >= 1.35f) ? ((!(aspect > 1.65f)) ? 0.9f : 1f) : 0.75f;
        Vector3 startPointShift = template.GetMaxBounds() - template.GetMinBounds();
        yStep = startPointShift.y * yStepScale;
        // Scrolls back to the top so a new list doesn't open at the old offset.
        scrollableArea.Value = 0f;
        if (content.transform.childCount > 0) {
            // Unity's Destroy is deferred to the end of the frame, so the children can be
            // destroyed while this loop walks the transform.
            foreach (Transform gameObject in content.transform) {
                Object.Destroy(gameObject.gameObject);
            }
        }
    }

    /// <summary>
    /// Runs every frame while the screen is active, so the countdown and the Facebook label stay
    /// current without being refreshed elsewhere.
    /// </summary>
    private void Update() {
        UpdateTime();
        UpdateFbText();
    }

    public void UpdateFbText() {
        if (FacebookManager.Instance.IsPlayerLogIn()) {
            facebookText.text = PlayerData.Instance.GetLocalization("589");
        } else {
            facebookText.text = PlayerData.Instance.GetLocalization("587");
        }
    }

    /// <summary>
    /// Shows the time left until the current board resets: the next midnight for daily boards, the
    /// first of next month for monthly boards. All-time boards show nothing.
    /// </summary>
    private void UpdateTime() {
        switch (currentLeaderboard) {
            case LeaderboardType.DailySurvival: {
                // Example: at 21:30 the next midnight is 2 h 30 min away, so this shows 2 and 30
                // with the two suffixes.
                DateTime soonStart = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, AppTimer.AppDateTime.Day).AddDays(1.0);
                TimeSpan delta = soonStart - AppTimer.AppDateTime;
                timeText.text = delta.Hours + firstTimeSymbol + " " + delta.Minutes + secondTimeSymbol;
                break;
            }
            case LeaderboardType.MonthlySurvival: {
                // Example: in a 31-day month, on the 30th at 06:00, the first of next month is 1
                // day 18 h away, so this shows 1 and 18.
                DateTime soonStart = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, 1).AddMonths(1);
                TimeSpan delta = soonStart - AppTimer.AppDateTime;
                timeText.text = delta.Days + firstTimeSymbol + " " + delta.Hours + secondTimeSymbol;
                break;
            }
            case LeaderboardType.AlltimeSurvival:
                break;
            case LeaderboardType.DailyTime: {
                DateTime soonStart = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, AppTimer.AppDateTime.Day).AddDays(1.0);
                TimeSpan delta = soonStart - AppTimer.AppDateTime;
                timeText.text = delta.Hours + firstTimeSymbol + " " + delta.Minutes + secondTimeSymbol;
                break;
            }
            case LeaderboardType.MonthlyTime: {
                DateTime soonStart = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, 1).AddMonths(1);
                TimeSpan delta = soonStart - AppTimer.AppDateTime;
                timeText.text = delta.Days + firstTimeSymbol + " " + delta.Hours + secondTimeSymbol;
                break;
            }
            case LeaderboardType.AlltimeTime:
            default:
                timeText.text = string.Empty;
                break;
        }
    }

    private IEnumerator DisableUi() {
        yield return new WaitForSeconds(0.1f);
        UIManager.Instance.SetUnityUIActive(false);
    }

    /// <summary>
    /// Loads the daily board for the current mode. It does nothing while loading or if that board
    /// is already shown, which also keeps a repeated tap from re-requesting.
    /// </summary>
    public void DailyButton() {
        switch (gameMode) {
            case LeaderboardMode.Survival:
                if (!LoadingData && currentLeaderboard != LeaderboardType.DailySurvival) {
                    currentLeaderboard = LeaderboardType.DailySurvival;
                    dailyButtonSprite.SetSprite(onSpriteName);
                    monthlyButtonSprite.SetSprite(offSpriteName);
                    alltimeButtonSprite.SetSprite(offSpriteName);
                    rewards.SetActive(true);
                    firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
                    secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
                    UpdateTime();
                    // Unlike the other buttons, this goes through the coroutine, which waits 3
                    // real seconds before sending the request, with the loading state held the
                    // whole time.
                    StartCoroutine(GetNewLeaderboardDataCorout());
                    rewardBtn.SetActive(true);
                    page = 1;
                    killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
                    wavesText.SetActive(true);
                }
                break;
            case LeaderboardMode.Time:
                if (!LoadingData && currentLeaderboard != LeaderboardType.DailyTime) {
                    currentLeaderboard = LeaderboardType.DailyTime;
                    dailyButtonSprite.SetSprite(onSpriteName);
                    monthlyButtonSprite.SetSprite(offSpriteName);
                    alltimeButtonSprite.SetSprite(offSpriteName);
                    rewards.SetActive(true);
                    firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
                    secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
                    UpdateTime();
                    StartCoroutine(GetNewLeaderboardDataCorout());
                    rewardBtn.SetActive(true);
                    page = 1;
                    killSkull.gameObject.transform.localPosition = new Vector3(4.5f, 0f, -0.01f);
                    wavesText.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Same pattern as DailyButton for the monthly board. Its suffix keys differ because the
    /// countdown prints days and hours.
    /// </summary>
    public void MonthlyButton() {
        switch (gameMode) {
            case LeaderboardMode.Survival:
                if (!LoadingData && currentLeaderboard != LeaderboardType.MonthlySurvival) {
                    currentLeaderboard = LeaderboardType.MonthlySurvival;
                    dailyButtonSprite.SetSprite(offSpriteName);
                    monthlyButtonSprite.SetSprite(onSpriteName);
                    alltimeButtonSprite.SetSprite(offSpriteName);
                    rewards.SetActive(true);
                    firstTimeSymbol = PlayerData.Instance.GetLocalization("260");
                    secondTimeSymbol = PlayerData.Instance.GetLocalization("261");
                    UpdateTime();
                    GetNewLeaderboardData();
                    rewardBtn.SetActive(true);
                    page = 2;
                    killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
                    wavesText.SetActive(true);
                }
                break;
            case LeaderboardMode.Time:
                if (!LoadingData && currentLeaderboard != LeaderboardType.MonthlyTime) {
                    currentLeaderboard = LeaderboardType.MonthlyTime;
                    dailyButtonSprite.SetSprite(offSpriteName);
                    monthlyButtonSprite.SetSprite(onSpriteName);
                    alltimeButtonSprite.SetSprite(offSpriteName);
                    rewards.SetActive(true);
                    firstTimeSymbol = PlayerData.Instance.GetLocalization("260");
                    secondTimeSymbol = PlayerData.Instance.GetLocalization("261");
                    UpdateTime();
                    GetNewLeaderboardData();
                    rewardBtn.SetActive(true);
                    page = 2;
                    killSkull.gameObject.transform.localPosition = new Vector3(4.5f, 0f, -0.01f);
                    wavesText.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// The all-time board has no rewards and no countdown, so the rewards panel and reward button
    /// are hidden and UpdateTime clears timeText.
    /// </summary>
    public void AlltimeButton() {
        switch (gameMode) {
            case LeaderboardMode.Survival:
                if (!LoadingData && currentLeaderboard != LeaderboardType.AlltimeSurvival) {
                    currentLeaderboard = LeaderboardType.AlltimeSurvival;
                    dailyButtonSprite.SetSprite(offSpriteName);
                    monthlyButtonSprite.SetSprite(offSpriteName);
                    alltimeButtonSprite.SetSprite(onSpriteName);
                    rewards.SetActive(false);
                    UpdateTime();
                    GetNewLeaderboardData();
                    rewardBtn.SetActive(false);
                    killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
                    wavesText.SetActive(true);
                }
                break;
            case LeaderboardMode.Time:
                if (!LoadingData && currentLeaderboard != LeaderboardType.AlltimeTime) {
                    currentLeaderboard = LeaderboardType.AlltimeTime;
                    dailyButtonSprite.SetSprite(offSpriteName);
                    monthlyButtonSprite.SetSprite(offSpriteName);
                    alltimeButtonSprite.SetSprite(onSpriteName);
                    rewards.SetActive(false);
                    UpdateTime();
                    GetNewLeaderboardData();
                    rewardBtn.SetActive(false);
                    killSkull.gameObject.transform.localPosition = new Vector3(4.5f, 0f, -0.01f);
                    wavesText.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Resets the screen for Time mode in the same way as OpenLeaderBoard. CheckPlayerPosition then
    /// ends in DailyButton, which loads the board that is actually shown.
    /// </summary>
    public void TimeModeButton() {
        if (LoadingData) {
            return;
        }
        gameMode = LeaderboardMode.Time;
        monthText.text = PlayerData.Instance.GetLocalization((Month)AppTimer.AppDateTime.Month);
        ClearItems();
        currentLeaderboard = LeaderboardType.MonthlyTime;
        page = 2;
        dailyButtonSprite.SetSprite(onSpriteName);
        monthlyButtonSprite.SetSprite(offSpriteName);
        alltimeButtonSprite.SetSprite(offSpriteName);
        rewards.SetActive(true);
        firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
        secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
        UpdateTime();
        CheckPlayerPosition();
        killSkull.gameObject.transform.localPosition = new Vector3(4.5f, 0f, -0.01f);
        wavesText.SetActive(false);
    }

    /// <summary>
    /// Survival counterpart of TimeModeButton; it differs only in the board types and the kill-icon
    /// layout.
    /// </summary>
    public void SurvivalModeButton() {
        if (LoadingData) {
            return;
        }
        gameMode = LeaderboardMode.Survival;
        monthText.text = PlayerData.Instance.GetLocalization((Month)AppTimer.AppDateTime.Month);
        ClearItems();
        currentLeaderboard = LeaderboardType.MonthlySurvival;
        page = 2;
        dailyButtonSprite.SetSprite(onSpriteName);
        monthlyButtonSprite.SetSprite(offSpriteName);
        alltimeButtonSprite.SetSprite(offSpriteName);
        rewards.SetActive(true);
        firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
        secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
        UpdateTime();
        CheckPlayerPosition();
        killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
        wavesText.SetActive(true);
    }

    /// <summary>
    /// Asks for a single entry around the player only to learn the player's rank. CheckResult
    /// handles the answer and ShowErrorMessage a failure.
    /// </summary>
    private void CheckPlayerPosition() {
        LoadingData = true;
        PlayerData.Instance.server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 1, CheckResult, ShowErrorMessage);
    }

    /// <summary>
    /// Delayed variant of GetNewLeaderboardData, used only by DailyButton. WaitForSecondsRealtime
    /// ignores Time.timeScale, so the wait also passes while the game is paused.
    /// </summary>
    private IEnumerator GetNewLeaderboardDataCorout() {
        ClearItems();
        LoadingData = true;
        yield return new WaitForSecondsRealtime(3f);
        if (isTop) {
            // Top view: asks the server for the board starting at index 0 with a limit of 100.
            // Around view: asks for 100 entries centred on the player.
            PlayerData.Instance.server.GetLeaderboardFromIndecis(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 0, 100, FillLeaderboard, ShowErrorMessage);
        } else {
            PlayerData.Instance.server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 100, FillLeaderboard, ShowErrorMessage);
        }
    }

    /// <summary>
    /// Clears the old rows and sets the loading state before the request, so the screen is empty
    /// and locked until FillLeaderboard or ShowErrorMessage runs.
    /// </summary>
    private void GetNewLeaderboardData() {
        ClearItems();
        LoadingData = true;
        if (isTop) {
            PlayerData.Instance.server.GetLeaderboardFromIndecis(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 0, 100, FillLeaderboard, ShowErrorMessage);
        } else {
            PlayerData.Instance.server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 100, FillLeaderboard, ShowErrorMessage);
        }
    }

    /// <summary>
    /// Each row moves currentY down by yStep. Entries whose StatValue fails the mode's threshold
    /// are skipped and take up no space.
    /// </summary>
    private void FillLeaderboard(List<PlayFab.ClientModels.PlayerLeaderboardEntry> leaderboardMembers) {
        switch (gameMode) {
            case LeaderboardMode.Survival: {
                float currentY = 0f;
                foreach (PlayFab.ClientModels.PlayerLeaderboardEntry item in leaderboardMembers) {
                    // Survival scores pack waves times 100000 plus kills, so only entries with at
                    // least one wave pass; 99999 is dropped, 100001 is listed.
                    if (item.StatValue > 100000) {
                        SpawnMember(ref currentY, item);
                    }
                }
                // Example: 10 rows with yStep 3 leave currentY at -30, giving a content length of
                // 22.8.
                scrollableArea.ContentLength = 0f - currentY - 7.2f;
                LoadingData = false;
                break;
            }
            case LeaderboardMode.Time: {
                float currentY = 0f;
                foreach (PlayFab.ClientModels.PlayerLeaderboardEntry item in leaderboardMembers) {
                    if (item.StatValue > 0) {
                        SpawnMember(ref currentY, item);
                    }
                }
                scrollableArea.ContentLength = 0f - currentY - 7.2f;
                LoadingData = false;
                break;
            }
        }
    }

    /// <summary>
    /// A zero-based Position below 100 means the player is within the first 100, so the top view
    /// already holds them and the switch button is hidden. Otherwise the around-player view is used
    /// and the button is shown.
    /// </summary>
    private void CheckResult(List<PlayFab.ClientModels.PlayerLeaderboardEntry> leaderboardMembers) {
        if (leaderboardMembers.Count > 0) {
            if (leaderboardMembers[0].Position < 100) {
                isTop = true;
                changeButtonSprite.gameObject.SetActive(false);
            } else {
                isTop = false;
                changeButtonSprite.gameObject.SetActive(true);
                changeButtonSprite.SetSprite("Achievements");
            }
            // Loading must be cleared first, or DailyButton's guard would skip the load.
            LoadingData = false;
            DailyButton();
        } else {
            ShowErrorMessage();
        }
    }

    /// <summary>
    /// Places a copy of the row template at currentY, keeping the template's x, and moves currentY
    /// down one yStep for the next row.
    /// </summary>
    private void SpawnMember(ref float currentY, PlayFab.ClientModels.PlayerLeaderboardEntry entry) {
        tk2dUILayout newMemberUi = Object.Instantiate(template);
        // Passing false keeps the template's local layout relative to content instead of its world
        // position.
        newMemberUi.transform.SetParent(content.transform, false);
        newMemberUi.transform.localPosition = new Vector3(newMemberUi.transform.localPosition.x, currentY, 0f);
        switch (gameMode) {
            case LeaderboardMode.Survival:
                // The row's mode is set before SetMember so the row knows which mode it belongs to
                // when it fills itself.
                newMemberUi.GetComponent<LeaderboardMember>().gameMode = LeaderboardMode.Survival;
                newMemberUi.GetComponent<LeaderboardMember>().SetMember(entry);
                newMemberUi.gameObject.SetActive(true);
                currentY -= yStep;
                break;
            case LeaderboardMode.Time:
                newMemberUi.GetComponent<LeaderboardMember>().gameMode = LeaderboardMode.Time;
                newMemberUi.GetComponent<LeaderboardMember>().SetMember(entry);
                newMemberUi.gameObject.SetActive(true);
                currentY -= yStep;
                break;
        }
    }

    /// <summary>
    /// This shows the no-connection window, then closes the leaderboard as NextBtn does, to the win
    /// screen for the current mode.
    /// </summary>
    private void ShowErrorMessage() {
        gameController.SetBlackAntiClickWindow = false;
        gameController.notificationController.NoConectionWindowShow(this, Scene.CityWorld);
        LoadingData = false;
        NextBtn();
    }

    /// <summary>
    /// Does nothing; the screen is closed through NextBtn.
    /// </summary>
    public override void Close() {
    }

    /// <summary>
    /// Restores the Unity UI hidden by DisableUi, clears this as the current window, hides the
    /// screen and shows the mode's win screen.
    /// </summary>
    public void NextBtn() {
        UIManager.Instance.unityUI.SetActive(true);
        UIManager.Instance.CurrentOpenedWindow = null;
        gameObject.SetActive(false);
        switch (gameMode) {
            case LeaderboardMode.Survival:
                gameController.ShowSurvivalWinScreen();
                break;
            case LeaderboardMode.Time:
                gameController.ShowTimeModeWinScreen();
                break;
        }
    }

    public void RewardButton() {
        UIManager.Instance.leaderboardRewards.OpenWindow();
    }
}
