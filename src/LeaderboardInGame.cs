/*
 * Shows PlayFab leaderboard entries for the survival or time mode, with daily, monthly and
 * all-time tabs and a switch between a top-100 view and a view around the player. ShowSurvival
 * stores the mode, opens the screen and starts OpenLeaderBoard, which asks the server for the
 * player's own position; CheckResult uses that position to pick the view and then calls
 * DailyButton, which starts the actual fetch. Results arrive in FillLeaderboard, which clones the
 * template row for each entry it keeps and stacks the rows downward by yStep. LoadingData blocks
 * the tab and mode buttons while a request is pending and shows the loading icon. Failed requests
 * go to ShowErrorMessage, which leaves the screen the same way NextBtn does.
 */
using System;
using PlayFab.ClientModels;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardInGame : BaseInGameScreen
{
    /// <summary>
    /// The sprite for the highlighted tab button; offSpriteName is the sprite for the other tab
    /// buttons.
    /// </summary>
    private const string onSpriteName = "CircleButtonFondLongYellow";
    private const string offSpriteName = "CircleButtonFondLong";
    /// <summary>
    /// Set on changeButtonSprite when CheckResult finds the player outside the first 100 positions.
    /// </summary>
    private const string top100SpriteName = "Achievements";
    private const string playerPositionSpriteName = "profile_icon";
    [SerializeField] tk2dTextMesh _title;

    public LeaderboardMode gameMode;
    public tk2dTextMesh facebookText;
    public GameObject starsParent;
    public GameObject closeBtn;
    public tk2dSprite killSkull;
    public GameObject wavesText;

    public GameController gameController;

    /// <summary>
    /// The vertical distance between two rows, recomputed by ClearItems from the template's height
    /// and the screen aspect ratio.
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
    /// <summary>
    /// Selects the leaderboard name sent to the server and the countdown that UpdateTime shows.
    /// </summary>
    private LeaderboardType currentLeaderboard;
    [SerializeField] GameObject rewardBtn;

    private bool loadingData;
    /// <summary>
    /// Always assign through this property so the loading icon stays in step with the flag. The
    /// tab, mode and view-switch methods refuse to act while it is true.
    /// </summary>
    private bool LoadingData
    {
        get
        {
            return loadingData;
        }
        set
        {
            loadingIcon.SetActive(value);
            loadingData = value;
        }
    }
    public GameObject loadingIcon;
    public int page = 1;
    /// <summary>
    /// When true, requests fetch indices 0 to 100 from the top; when false, they fetch 100 entries
    /// around the player. CheckResult sets it and ChangeMode toggles it.
    /// </summary>
    private bool isTop = true;
    [SerializeField] GameObject top100text;
    [SerializeField] GameObject aroundPlayerSprite;

    [SerializeField] Animation _screenAnim;
    protected Animation _showAnim { get { return _screenAnim; } }

    protected override void ShowAnim()
    {
        _showAnim.Play();
    }

    private string firstTimeSymbol = string.Empty;
    private string secondTimeSymbol = string.Empty;

    /// <summary>
    /// Toggles between the top and around-player views, swaps the indicator objects and refetches.
    /// The loading check stops a second request from starting while one is pending.
    /// </summary>
    public void ChangeMode()
    {
        if(!loadingData)
        {
            isTop = !isTop;

            if(isTop)
            {
                top100text.SetActive(true);
                aroundPlayerSprite.SetActive(false);
            }
            else
            {
                top100text.SetActive(false);
                aroundPlayerSprite.SetActive(true);
            }
            GetNewLeaderboardData();
        }
    }

    /// <summary>
    /// Activates the screen and plays its animation. DisableUi hides the Unity UI layer 0.1 s
    /// later, and the screen registers itself as the current window.
    /// </summary>
    public override void Open()
    {
        gameObject.SetActive(true);
        ShowAnim();
        page = 1;
        StartCoroutine(DisableUi());
        List<Achievement> unlockedAchievements = AchievementController.Instance.UnlockActionAchievements();
        UIManager.Instance.CurrentOpenedWindow = this;
    }

    /// <summary>
    /// Takes either mode. The mode must be stored before Open and OpenLeaderBoard run, because both
    /// branch on gameMode.
    /// </summary>
    public void ShowSurvival(LeaderboardMode mode)
    {
        gameMode = mode;
        Debug.Log("SHOWED!!!!!!!!!!!!!!!!!!!!!!");
        Open();
        OpenLeaderBoard();
    }

    void OpenLeaderBoard()
    {
        // The skull's x offset (4.5 for time, 6.45 for survival) and whether the waves label shows
        // are the same values the tab and mode buttons apply.
        if (gameMode == LeaderboardMode.Time)
        {
            killSkull.gameObject.transform.localPosition = new Vector3(4.5f, 0f, -0.01f);
            wavesText.SetActive(false);
        }
        else
        {
            killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
            wavesText.SetActive(true);
        }

        // AppTimer's month (1 to 12) is cast to the Month enum to get its localized name.
        monthText.text = PlayerData.Instance.GetLocalization((Month)AppTimer.AppDateTime.Month);

        ClearItems();
        // Starts on a monthly type while the daily tab is highlighted. The position check
        // therefore queries the monthly board, and because the type differs from the daily one,
        // the DailyButton call in CheckResult passes its guard and triggers the daily fetch.
        currentLeaderboard = gameMode == LeaderboardMode.Time ? LeaderboardType.MonthlyTime : LeaderboardType.MonthlySurvival;

        dailyButtonSprite.SetSprite(onSpriteName);
        monthlyButtonSprite.SetSprite(offSpriteName);
        alltimeButtonSprite.SetSprite(offSpriteName);

        rewards.SetActive(true);
        
        firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
        secondTimeSymbol = PlayerData.Instance.GetLocalization("262");

        // Called right away so the countdown is correct before the next Update.
        UpdateTime();
        // Starts the asynchronous chain: the position lookup, then CheckResult, then DailyButton,
        // then the fetch.
        CheckPlayerPosition();
    }

    /// <summary>
    /// Resets the scroll position and removes every spawned row. It also recomputes the row step:
    /// an aspect ratio of 1.78 (1920x1080) uses the full template height, 1.33 (1024x768) uses 0.75
    /// of it, and 1.5 uses 0.9.
    /// </summary>
    private void ClearItems()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        float stepMaltiplier = (aspectRatio < 1.35f) ? 0.75f : (aspectRatio > 1.65) ? 1.0f : 0.9f;
        yStep = (template.GetMaxBounds() - template.GetMinBounds()).y * stepMaltiplier;
        scrollableArea.Value = 0f;

        if (content.transform.childCount > 0)
        {
            foreach (Transform item in content.transform)
            {
                Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Refreshes the countdown and the Facebook label every frame, so they follow clock and login
    /// changes while the screen is open.
    /// </summary>
    private void Update()
    {
        UpdateTime();
        UpdateFbText();
    }

    public void UpdateFbText()
    {
        if (FacebookManager.Instance.IsPlayerLogIn())
        {
            facebookText.text = PlayerData.Instance.GetLocalization("589");
        }
        else
        {
            facebookText.text = PlayerData.Instance.GetLocalization("587");
        }
    }

    /// <summary>
    /// Daily boards count down to the next midnight of AppTimer's date as hours:minutes:seconds, so
    /// 22:30:15 shows 1:29:45. Monthly boards count down to the first of the next month as
    /// days:hours:minutes, so noon on day 30 of a 31-day month shows 1:12:0. Fields are not
    /// zero-padded.
    /// </summary>
    private void UpdateTime()
    {
        switch (currentLeaderboard)
        {
            case LeaderboardType.DailySurvival:
                DateTime tomorrow = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, AppTimer.AppDateTime.Day).AddDays(1);
                TimeSpan ts = tomorrow - AppTimer.AppDateTime;
                timeText.text = ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds; break;

            case LeaderboardType.MonthlySurvival:
                DateTime nextMonth = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, 1).AddMonths(1);
                TimeSpan ts1 = nextMonth - AppTimer.AppDateTime;
                timeText.text = ts1.Days + ":" + ts1.Hours + ":" + ts1.Minutes;  break;

            case LeaderboardType.DailyTime:
                DateTime tomorrow1 = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, AppTimer.AppDateTime.Day).AddDays(1);
                TimeSpan ts2 = tomorrow1 - AppTimer.AppDateTime;
                timeText.text = ts2.Hours + ":" + ts2.Minutes + ":" + ts2.Seconds; break;

            case LeaderboardType.MonthlyTime:
                DateTime nextMonth1 = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, 1).AddMonths(1);
                TimeSpan ts3 = nextMonth1 - AppTimer.AppDateTime;
                timeText.text = ts3.Days + ":" + ts3.Hours + ":" + ts3.Minutes; break;

            case LeaderboardType.AlltimeSurvival:   break;
            // The all-time time board and any unlisted type clear the countdown text.
            case LeaderboardType.AlltimeTime: default: timeText.text = string.Empty; break;
        }
    }

    /// <summary>
    /// Waits 0.1 s of scaled time before hiding the Unity UI layer; NextBtn turns the layer back
    /// on.
    /// </summary>
    private IEnumerator DisableUi()
    {
        yield return new WaitForSeconds(0.1f);
        UIManager.Instance.SetUnityUIActive(false);
    }

    /// <summary>
    /// For each mode, acts only when no load is pending and the daily board isn't already selected.
    /// It then selects the board, highlights its tab, shows the rewards and reward button, and
    /// fetches. CheckResult also calls it after the position check.
    /// </summary>
    public void DailyButton()
    {
        switch (gameMode)
        {
            case LeaderboardMode.Survival:
                if (!LoadingData && currentLeaderboard != LeaderboardType.DailySurvival)
                {
                    currentLeaderboard = LeaderboardType.DailySurvival;
                    dailyButtonSprite.SetSprite(onSpriteName);
                    monthlyButtonSprite.SetSprite(offSpriteName);
                    alltimeButtonSprite.SetSprite(offSpriteName);
                    rewards.SetActive(true);
                    firstTimeSymbol = PlayerData.Instance.GetLocalization("261");
                    secondTimeSymbol = PlayerData.Instance.GetLocalization("262");
                    UpdateTime();
                    // Only this tab fetches through the coroutine, which waits 3 real seconds
                    // first. The coroutine runs up to its first yield at once, so LoadingData is
                    // already true and blocks other buttons during the wait.
                    StartCoroutine(GetNewLeaderboardDataCorout());
                    rewardBtn.SetActive(true);
                    page = 1;
                    killSkull.gameObject.transform.localPosition = new Vector3(6.45f, 0f, -0.01f);
                    wavesText.SetActive(true);
                }
                break;
            case LeaderboardMode.Time:

                if (!LoadingData && currentLeaderboard != LeaderboardType.DailyTime)
                {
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
    /// Same pattern as DailyButton but for the monthly board. It uses a different pair of time-unit
    /// labels and fetches immediately, without the delay.
    /// </summary>
    public void MonthlyButton()
    {
        switch (gameMode)
        {
            case LeaderboardMode.Survival:
                if (!LoadingData && currentLeaderboard != LeaderboardType.MonthlySurvival)
                {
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
                if (!LoadingData && currentLeaderboard != LeaderboardType.MonthlyTime)
                {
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
    /// Same guard as the other tabs. It hides the rewards panel and reward button, and for the time
    /// board UpdateTime clears the countdown.
    /// </summary>
    public void AlltimeButton()
    {
        switch (gameMode)
        {
            case LeaderboardMode.Survival:
                if (!LoadingData && currentLeaderboard != LeaderboardType.AlltimeSurvival)
                {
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
                if (!LoadingData && currentLeaderboard != LeaderboardType.AlltimeTime)
                {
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
    /// Switches to time mode and resets to the monthly type, then reruns the position check. That
    /// check ends in DailyButton, so the daily board is what finally loads.
    /// </summary>
    public void TimeModeButton()
    {
        if (LoadingData)
        {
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
    /// Mirror of TimeModeButton for survival mode, with the survival skull offset and the waves
    /// label shown.
    /// </summary>
    public void SurvivalModeButton()
    {
        if (LoadingData)
        {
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
    /// Asks for a single entry around the player. LoadingData is raised first, so every button
    /// stays blocked until CheckResult or ShowErrorMessage lowers it.
    /// </summary>
    private void CheckPlayerPosition()
    {
        LoadingData = true;
        PlayerData.Instance.server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 1, CheckResult, ShowErrorMessage);
    }

    /// <summary>
    /// The delayed variant used by DailyButton; it clears old rows before waiting so stale entries
    /// don't stay visible.
    /// </summary>
    IEnumerator GetNewLeaderboardDataCorout()
    {
        ClearItems();
        LoadingData = true;
        yield return new WaitForSecondsRealtime(3);
        if (isTop)
        {
            PlayerData.Instance.server.GetLeaderboardFromIndecis(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 0, 100, FillLeaderboard, ShowErrorMessage);
        }
        else
        {
            PlayerData.Instance.server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 100, FillLeaderboard, ShowErrorMessage);
        }
    }
    /// <summary>
    /// Clears the rows before requesting, so new results never mix with the previous board's rows.
    /// </summary>
    private void GetNewLeaderboardData()
    {
        ClearItems();
        LoadingData = true;
        if (isTop)
        {
            PlayerData.Instance.server.GetLeaderboardFromIndecis(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 0, 100, FillLeaderboard, ShowErrorMessage);

        }
        else
        {
            PlayerData.Instance.server.GetLeaderboardAroundPlayer(PlayerData.Instance.GetLeaderboardName(currentLeaderboard), 100, FillLeaderboard, ShowErrorMessage);

        }
    }

    /// <summary>
    /// Survival keeps only entries whose StatValue is above 100000; time mode keeps entries above
    /// 0. After the rows are spawned, the scroll length is the stacked height minus 7.2: ten rows
    /// with a step of 2 leave currentY at -20, giving 12.8. Lowering LoadingData here re-enables
    /// the buttons.
    /// </summary>
    private void FillLeaderboard(List<PlayerLeaderboardEntry> leaderboardMembers)
    {
        switch (gameMode)
        {
            case LeaderboardMode.Survival:
                float l1CurrentY = 0f;
                foreach (PlayerLeaderboardEntry _member in leaderboardMembers)
                {
                    if (_member.StatValue > 100000)
                    {
                        SpawnMember(ref l1CurrentY, _member);
                    }
                }
                scrollableArea.ContentLength = -l1CurrentY - 7.2f;
                LoadingData = false;
                break;
            case LeaderboardMode.Time:
                float l2CurrentY = 0f;

                foreach (PlayerLeaderboardEntry _member in leaderboardMembers)
                {
                    if (_member.StatValue > 0)
                    {
                        SpawnMember(ref l2CurrentY, _member);
                    }
                }

                scrollableArea.ContentLength = -l2CurrentY - 7.2f;
                LoadingData = false;
                break;

        }
    }
    /// <summary>
    /// An empty result goes to the error path. Otherwise a position below 100 selects the top view
    /// and hides the switch button; any other position selects the around-player view and shows the
    /// switch with the top-100 sprite. LoadingData is lowered before DailyButton because
    /// DailyButton refuses to run while it is true.
    /// </summary>
    private void CheckResult(List<PlayerLeaderboardEntry> leaderboardMembers)
    {
        if (leaderboardMembers.Count > 0)
        {
            if (leaderboardMembers[0].Position < 100)
            {
                isTop = true;
                changeButtonSprite.gameObject.SetActive(false);
            }
            else
            {
                isTop = false;
                changeButtonSprite.gameObject.SetActive(true);
                changeButtonSprite.SetSprite(top100SpriteName);
            }
            LoadingData = false;
            DailyButton();
        }
        else
        {
            ShowErrorMessage();
        }
    }

    /// <summary>
    /// Clones the template under content. Passing false to SetParent keeps the clone's local
    /// values, so it keeps the template's x while y comes from currentY and z is 0. The row is
    /// activated after SetMember fills it, and currentY drops by yStep so the next row sits below.
    /// </summary>
    private void SpawnMember(ref float currentY, PlayerLeaderboardEntry entry)
    {
        tk2dUILayout spawnedItem = Instantiate(template);
        spawnedItem.transform.SetParent(content.transform, false);
        spawnedItem.transform.localPosition = new Vector3(spawnedItem.transform.localPosition.x, currentY, 0);

        switch (gameMode)
        {
            case LeaderboardMode.Survival:
                spawnedItem.GetComponent<LeaderboardMember>().gameMode = LeaderboardMode.Survival;
                spawnedItem.GetComponent<LeaderboardMember>().SetMember(entry);
                spawnedItem.gameObject.SetActive(true);
                currentY -= yStep;
                break;
            case LeaderboardMode.Time:
                spawnedItem.GetComponent<LeaderboardMember>().gameMode = LeaderboardMode.Time;
                spawnedItem.GetComponent<LeaderboardMember>().SetMember(entry);
                spawnedItem.gameObject.SetActive(true);
                currentY -= yStep;
                break;
        }

    }

    /// <summary>
    /// On any failure this shows the no-connection window, then goes on as NextBtn does: the Unity
    /// UI layer back and the win screen for the current mode.
    /// </summary>
    private void ShowErrorMessage()
    {
        gameController.SetBlackAntiClickWindow = false;
        gameController.notificationController.NoConectionWindowShow(this, Scene.CityWorld);
        LoadingData = false;

        NextBtn();
    }

    /// <summary>
    /// Does nothing; the screen is left through NextBtn, which ShowErrorMessage also uses.
    /// </summary>
    public override void Close()
    {

    }

    /// <summary>
    /// Undoes what Open set up: turns the Unity UI layer back on, clears the current window and
    /// hides this screen. It then shows the win screen for the stored mode, so gameMode must still
    /// be valid here.
    /// </summary>
    public void NextBtn()
    {
        UIManager.Instance.unityUI.SetActive(true);
        UIManager.Instance.CurrentOpenedWindow = null;
        gameObject.SetActive(false);
        switch (gameMode)
        {
            case LeaderboardMode.Survival:
                gameController.ShowSurvivalWinScreen();
                break;
            case LeaderboardMode.Time:
                gameController.ShowTimeModeWinScreen();
                break;
        }
    }

    /// <summary>
    /// Opens the rewards window; the button is hidden on the all-time tabs.
    /// </summary>
    public void RewardButton()
    {
        UIManager.Instance.leaderboardRewards.OpenWindow();
    }
    public void Rewards()
    {

    }
}
