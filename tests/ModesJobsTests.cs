using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using Xunit;

/// <summary>
/// The survival and time modes, the first level's tutorials, a boss's dialogue, the leaderboard
/// after a run, the in-game cheat menu and the trailer and test-spawner scenes, each run from the
/// scene the host starts with the messages their buttons send.
/// </summary>
public class ModesJobsTests : EngineTest
{
    GameController gc;

    /// <summary>The menu with its day's reward taken, on a fresh server and the saved fast travels.</summary>
    void Menu()
    {
        PlayFabClientAPI.Clear();
        PlayerData.Instance.ResetPlayerData();
        OpenMenu();
    }

    /// <summary>
    /// Picks the city card of a mode and starts the round with a touch: the fast-travel cards show
    /// for their intro (two seconds), while they can be pressed.
    /// </summary>
    void StartRun(string playButton)
    {
        Send("MainMenu", playButton);
        Send("SelectWorldPage", "CityWorld");
        Engine.RunFrames(60);
        gc = Object.FindObjectOfType<GameController>();
        InputQueue.Tap(new Vector2(640, 700));
        Engine.RunFrames(2);
    }

    /// <summary>Taps the two ground lanes each side of the creature, where the units stop.</summary>
    void TapLanes(int rounds)
    {
        for (int round = 0; round < rounds; round++)
        {
            foreach (int x in new[] { 136, 208, 280, 1000, 1072, 1144 })
                foreach (int y in new[] { 72, 144 })
                {
                    InputQueue.Tap(new Vector2(x, y));
                    Engine.RunFrames(2);
                }
            Engine.RunFrames(10);
        }
    }

    void PlayFirstLevel()
    {
        Menu();
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[0]", "PlayLevel");
        Engine.RunFrames(400);
        Send("NotificationWindow", "Close");
    }

    [Fact]
    public void ASurvivalRunJumpsByAnOpenCardFollowsItsWavesAndEndsWithItsRecordAndRewardSavedAndTheNextRunPaysAtTheTablesMultiplier()
    {
        PlayerData.SurvivalFirstFastTravelIsUnlock = true;
        Menu();
        Send("CheatsMainMenu", "UnlockSurvival");
        StartRun("SurvivalPlayButton");
        // The locked card refuses a press.
        Send("SecondFastTravel", "SimulateClick");
        Assert.False(Shows("NotificationWindow(Clone)/_text: 591"));

        // Without acorns the open card asks for them and the run stays at wave 1.
        Send("FirstFastTravel", "SimulateClick");
        Assert.True(Shows("NotificationWindow(Clone)/_text: 591"));
        Assert.Equal(1, gc.SurvivalModeController.CurrentWave);
        Send("NotificationWindow", "Close");
        PlayerData.Instance.AddEnergyRestore(1);
        Send("FirstFastTravel", "SimulateClick");
        Assert.Equal(0, PlayerData.Instance.EnergyRestore);

        TapLanes(40);
        Assert.True(Shows("WaveCountUi: 11"));
        Assert.True(Shows("WaveCountUi: 13"));
        int coins = PlayerData.Instance.Coins, wave = gc.SurvivalModeController.CurrentWave;
        LoseRun();
        int score = wave * 100000 + (int)gc.Killed;
        Assert.True(PlayerData.Instance.Coins > coins);

        // A second run from wave 1 pays its kills at the level table's multiplier of 1: what the
        // jump raised stayed with the first run.
        Send("LeaderboardInGame", "NextBtn");
        Send("WinScreen", "Restart");
        Printed.Clear();
        Engine.RunFrames(60);
        gc = Object.FindObjectOfType<GameController>();
        InputQueue.Tap(new Vector2(640, 700));
        coins = PlayerData.Instance.Coins;
        for (int i = 0; i < 100 && gc.Killed < 3; i++) TapRound();
        LoseRun();
        PricesModel prices = PricesModel.Instance;
        Assert.Equal(Mathf.RoundToInt(gc.Killed * prices.SurvivalKilledCoef + gc.KilledWithCombo * prices.SurvivalComboCoef + gc.KilledWithSuper * prices.SurvivalSuperCoef), PlayerData.Instance.Coins - coins);

        NewPlayerData();
        Assert.Equal(score, PlayerData.Instance.LeaderBoardScore);
        // A survival run's kills are no time-mode record.
        Assert.Equal(0, PlayerData.Instance.TimeLeaderBoardScore);
    }

    void LoseRun()
    {
        for (int i = 0; i < 20 && !Shows("show UIManager/LastChanceScreen"); i++) Engine.RunFrames(500);
        Send("LastChanceMenu", "Close");
        Engine.RunFrames(10);
    }

    [Fact]
    public void ATimeRunStartsAt90SecondsTakesTimeFromCardsAndPickupsAndEndsWithItsRecordAndRewardSaved()
    {
        PlayerData.TimeFirstFastTravelIsUnlock = true;
        Menu();
        Send("CheatsMainMenu", "AddCoins");
        Send("CheatsMainMenu", "AddCoins");
        Send("MainMenu", "TimeModeUnlockButton");
        Send("NotificationWindow", "Ok");
        // The saved magic-unit booster at its full six charges: one unit in about eight is magic.
        BoosterData magic = BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp);
        magic.IsUnlock = true;
        magic.CurrentMaxBoosterCount = 6;
        magic.CurentBoosterCount = 6;
        StartRun("TimePlayButton");
        Assert.True(Shows("text GameController/TimeText: 90"));
        Assert.True(Shows("_timeFastTravelButtonsHolder[1]/closeText: 561"));

        // Without acorns the open card asks for coins; with one it adds its time.
        Send("TimeFirstFastTravel", "SimulateClick");
        Assert.True(Shows("NotificationWindow(Clone)/_text: 106"));
        Send("NotificationWindow", "Close");
        PlayerData.Instance.AddEnergyRestore(1);
        Send("TimeFirstFastTravel", "SimulateClick");
        Assert.Equal(110f, gc.inGameTimer.Timer);
        // When the intro ends, the first time run explains the time steps.
        Engine.RunFrames(150);
        Send("NotificationWindow", "Ok");

        // Kills count down to the next time step; a magic unit drops a pickup as it dies (the first
        // one's tutorial pauses the game until closed). The run is kept going with the mode's C key
        // until an add-time pickup shows, which adds its seconds when pressed.
        for (int i = 0; i < 1000 && !Shows("actionBooster(Clone)/waves: +"); i++)
        {
            TapLanes(1);
            if (gc.inGameTimer.Timer < 30) InputQueue.Key(KeyCode.C);
            if (Time.timeScale == 0f) InputQueue.Key(KeyCode.Escape);
        }
        Assert.True(Shows("counterReverse: (179)"));
        string seconds = Printed.FindLast(l => l.Contains("actionBooster(Clone)/waves: +")).Split('+')[1];
        float clock = gc.inGameTimer.Timer;
        Send("ActionBooster", "SimulateClick");
        Assert.Equal(clock + float.Parse(seconds), gc.inGameTimer.Timer);

        for (int i = 0; i < 60 && !Shows("TimeScore :"); i++) TapLanes(5);
        Engine.RunFrames(300);
        int coins = PlayerData.Instance.Coins;
        Send("LeaderboardInGame", "NextBtn");
        NewPlayerData();
        Assert.Equal(gc.Killed, PlayerData.Instance.TimeLeaderBoardScore);
        // The plain waves bring one unit at a time, short of the kills that open the second card.
        Assert.True(gc.Killed > 0 && gc.Killed < TimeModeLevels.MobsForSkip[1]);
        Assert.False(PlayerData.TimeFastTravels[1]);
        Assert.True(PlayerData.Instance.Coins > coins);
    }

    [Fact]
    public void TheFirstLevelsTutorialsShowInTurnAndNotAgain()
    {
        PlayFirstLevel();
        Engine.RunFrames(200);
        var popups = Object.FindObjectOfType<TutorialPopupController>();
        Assert.Equal(1, popups.CurrentPopup.PopupId);
        Assert.Equal(0f, Time.timeScale);
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(2);
        Assert.Null(popups.CurrentPopup);
        Assert.Equal(1f, Time.timeScale);

        // The pistoler's tutorial waits behind the enemy tutorial button.
        Send("TutorialPopupController", "PressTutorialBtn");
        Assert.Equal(7, popups.CurrentPopup.PopupId);
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(2);
        Assert.True(ObscuredPrefs.GetBool("TapTutorial") && ObscuredPrefs.GetBool("PistolerTutorial"));

        Engine.Reset();
        Printed.Clear();
        PlayFirstLevel();
        Engine.RunFrames(400);
        Assert.False(Shows("popup index"));
    }

    [Fact]
    public void ABossesDialogueShowsLineByLineAndTheGameGoesOnAfterIt()
    {
        PlayFirstLevel();
        Engine.RunFrames(200);
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(2);

        // A Dino, as it comes, asks for its dialogue (level 45's boss wave brings one); it is asked here.
        Send("NarrativeController", "ChecktShowNarrativeForBoss", "Dino");
        Assert.True(Shows("movie dino_intro_01.mp4"));
        foreach (string line in new[] { "353", "354", "355", "356", "357", "358", "359" })
        {
            Assert.True(Shows("NotificationWindow(Clone)/_text: " + line));
            Assert.Equal(0f, Time.timeScale);
            Send("NotificationWindow", "Ok");
        }
        Assert.True(Shows("NotificationWindow(Clone)/_okButtonText: 352"));
        Send("NotificationWindow", "Ok");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLeaderboardAfterARunShowsTheSubmittedScoreOnItsTabsAndItsPrizes()
    {
        Menu();
        PlayFabClientAPI.SetStatistic("Rival", "Rival", PlayerData.Instance.GetLeaderboardName(LeaderboardType.MonthlyTime), 500);
        Send("CheatsMainMenu", "AddCoins");
        Send("CheatsMainMenu", "AddCoins");
        Send("MainMenu", "TimeModeUnlockButton");
        Send("NotificationWindow", "Ok");
        PlayerData.Instance.TimeBonusShowed = true;
        StartRun("TimePlayButton");
        TapLanes(20);
        // The time mode's own keys take the clock down 20 seconds a press, to end the run sooner.
        for (int i = 0; i < 5; i++) { InputQueue.Key(KeyCode.V); Engine.RunFrames(2); }
        Engine.RunFrames(400);
        int kills = gc.Killed;
        Assert.True(kills > 0);
        Assert.True(Shows("show UIManager/leaderboardInGame"));
        Assert.True(Shows("template(Clone)/killsText: " + kills));

        Printed.Clear();
        Send("LeaderboardInGame", "MonthlyButton");
        Engine.RunFrames(5);
        Assert.True(Shows("template(Clone)/nameText: Rival"));
        Assert.True(Shows("template(Clone)/rankText: 2"));
        // The tab already shown is not fetched again.
        Printed.Clear();
        Send("LeaderboardInGame", "MonthlyButton");
        Engine.RunFrames(5);
        Assert.False(Shows("template(Clone)"));
        Send("LeaderboardInGame", "RewardButton");
        Assert.True(Shows("hide UIManager/leaderboardRewards/dailyRewards"));
        Assert.True(Shows("leaderboardRewards/cells[0]/rewardOneAmount: 1000"));
        Assert.True(Shows("leaderboardRewards/cells[3]/rewardOneAmount: 1000"));
        Send("LeaderboardsRewardsInGame", "BackBtn");

        Printed.Clear();
        Send("LeaderboardInGame", "AlltimeButton");
        Engine.RunFrames(5);
        Assert.True(Shows("hide UIManager/leaderboardInGame/rewards"));
        Assert.True(Shows("template(Clone)/killsText: " + kills));

        // With the server out of reach a tab's fetch fails, and the time run's own result follows.
        PlayFabClientAPI.Reachable = false;
        Printed.Clear();
        Send("LeaderboardInGame", "MonthlyButton");
        Engine.RunFrames(5);
        PlayFabClientAPI.Reachable = true;
        Assert.True(Shows("Result: wave ") && Shows(", kills " + kills + ","));
    }

    [Fact]
    public void TheInGameCheatMenusHandlersDoWhatTheyName()
    {
        Menu();
        Send("CheatsMainMenu", "UnlockSurvival");
        StartRun("SurvivalPlayButton");
        Send("CheatsInGame", "Open");
        Assert.Equal(0f, Time.timeScale);
        int health = gc.GoopaloCurrentHealth;
        Send("CheatsInGame", "AddHeals");
        Assert.Equal(health + 5000, gc.GoopaloCurrentHealth);
        Send("CheatsInGame", "AddArmor");
        Assert.Equal(50, gc.GoopaloCurrentArmor);
        Send("CheatsInGame", "AddSurvivalWaveX10");
        Send("CheatsInGame", "AddSurvivalWave");
        Assert.Equal(12, gc.SurvivalModeController.CurrentWave);
        Assert.True(Shows("WaveCountUi: 12"));
        Send("CheatsInGame", "DelSurvivalWave");
        Send("CheatsInGame", "DelSurvivalWaveX10");
        Assert.Equal(1, gc.SurvivalModeController.levelID);
        Send("CheatsInGame", "ShowConsole");
        Assert.True(Shows("Reporter: log viewer shown"));
        Send("CheatsInGame", "Close");
        Assert.True(Shows("hide CheatsInGame/_cheatMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheTrailersTweensPlayAndTheTestSpawnerKeepsItsPistolsOnPaths()
    {
        Start("Trailer");
        Engine.RunFrames(60);
        Basics basics = Object.FindObjectOfType<Basics>();
        Transform target = Object.FindObjectOfType<Sequences>().target;
        Assert.True((new Vector3(-2, 2, 0) - basics.cubeA.position).magnitude < 0.01f);
        Assert.True((new Vector3(-2, 2, 0) - basics.cubeB.position).magnitude < 0.01f);
        Assert.True(Mathf.Abs(target.position.y - 2f) < 0.01f);
        Engine.RunFrames(60);
        Assert.True(basics.cubeA.position.magnitude < 0.15f);
        Assert.True((new Vector3(4, 2, 0) - target.position).magnitude < 0.01f);
        Assert.True(Mathf.Abs(target.localScale.y - 0.2f) < 0.01f);

        Start("big_bg");
        Engine.RunFrames(3);
        Assert.Equal(3, Object.FindObjectsOfType<Pistoler>().Length);
        Assert.True(Shows("path: 0 Length:1"));
        for (int i = 0; i < 5; i++) Send("MoveCamera", "unit_spawn", "pistol");
        Engine.RunFrames(3);
        Assert.Equal(3, Object.FindObjectsOfType<Pistoler>().Length);
        Send("MoveCamera", "unit_death", "pistol");
        Engine.RunFrames(1);
        Assert.Equal(4, Object.FindObjectsOfType<Pistoler>().Length);
    }
}
