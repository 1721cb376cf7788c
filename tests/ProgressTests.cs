using UnityEngine;
using Xunit;

/// <summary>
/// The last chance's revives, what story progress unlocks and the mode rewards, each played from
/// the menu with the messages its buttons send.
/// </summary>
public class ProgressTests : EngineTest
{
    /// <summary>Plays the story level at that index of the map, closing the tutorial that pops up.</summary>
    void PlayLevel(int index)
    {
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[" + index + "]", "PlayLevel");
        PlayFromBoosterPage();
    }

    /// <summary>Taps the units where they stand, as a player does, until the line shows.</summary>
    void TapUntil(string line)
    {
        for (int round = 0; round < 2000 && !Shows(line); round++) TapRound();
    }

    void WaitForLastChance()
    {
        for (int i = 0; i < 40 && !Shows("show UIManager/LastChanceScreen"); i++) Engine.RunFrames(250);
        Assert.True(Shows("show UIManager/LastChanceScreen"));
        Printed.Clear();
    }

    [Fact]
    public void AnAcornRevivesTheCreatureAndTheNextWaveComes()
    {
        OpenMenu();
        PlayLevel(0);
        WaitForLastChance();
        // The first last chance explains the acorn and gives one to spend.
        Send("LastChanceMenu", "TutorialBuy");
        Engine.RunFrames(600);
        Assert.True(Shows("show GameController/nuclearEffect"));
        Assert.True(Shows("Array ends"));
        Assert.True(Object.FindObjectOfType<GameController>().GoopaloCurrentHealth > 0);
    }

    [Fact]
    public void AVideoRevivesTheCreatureSpendsAChargeAndTheNextWaveComes()
    {
        PlayerData.Instance.AcornWakeUpTutorial = true;
        OpenMenu();
        PlayLevel(0);
        WaitForLastChance();
        Send("LastChanceMenu", "AddsButton");
        Assert.Equal(PlayerData.Instance.AdsPerDay - 1, PlayerData.Instance.AdsToShow);
        Assert.True(Shows("hide UIManager/LastChanceScreen"));
        Engine.RunFrames(600);
        Assert.True(Shows("Array ends"));
        Assert.False(Shows("LAST CHANCE FAILED"));
    }

    [Fact]
    public void WinningLevelsThreeAndEightOpensTheBoosterPageABoosterTimeModeAndTheChaptersRewardOnce()
    {
        OpenMenu();
        Send("CheatsMainMenu", "UnlockLvls");
        Engine.RunFrames(10);
        PlayLevel(2);
        // The in-game cheat menu's heal keeps the creature standing through the level's units.
        Send("CheatsInGame", "AddHeals");
        TapUntil("Win: level 3");
        Send("WinScreen", "MainMenu");
        Engine.RunFrames(10);
        Assert.False(PlayerData.Instance.TimeModeLvlIsUnlock);

        // The booster page now opens before a level, and announces the booster level 3 unlocks.
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[7]", "PlayLevel");
        Assert.True(Shows("show MenuController/boosterPage"));
        Engine.RunFrames(200);
        Assert.True(Shows("NotificationWindow(Clone)/_title: 23"));
        Assert.True(BoostersModel.Instance.GetBoosterData(Booster.Nuclear).IsUnlock);
        Send("NotificationWindow", "Close");

        Printed.Clear();
        PlayLevel(7);
        Send("CheatsInGame", "AddHeals");
        TapUntil("Win: level 8");
        Send("WinScreen", "MainMenu");
        Engine.RunFrames(10);
        Assert.True(Shows("hide MenuController/mainMenu/_timeModeLockComponents"));
        Assert.True(BoostersModel.Instance.GetBoosterData(Booster.Armor).IsUnlock);
        // The chapter's reward waits for the first-time offer to close.
        int coins = PlayerData.Instance.Coins;
        Send("FirstTimeOffer", "Close");
        Engine.RunFrames(10);
        Assert.True(Shows("NotificationWindow(Clone)/_title: 539"));
        Send("NotificationWindow", "Ok");
        Assert.Equal(coins + 1000, PlayerData.Instance.Coins);
        Assert.Equal(1, PlayerData.Instance.PassedChapter);

        Printed.Clear();
        Engine.LoadScene("MainMenu");
        Send("FirstTimeOffer", "Close");
        Engine.RunFrames(10);
        Assert.False(Shows("_title: 539"));
    }

    [Fact]
    public void ASurvivalRunPaysKillsComboKillsAndSuperKillsByTheModesCoefficients()
    {
        OpenMenu();
        Send("CheatsMainMenu", "UnlockSurvival");
        Send("MainMenu", "SurvivalPlayButton");
        Send("SelectWorldPage", "CityWorld");
        Engine.RunFrames(60);
        InputQueue.Tap(new Vector2(640, 700));
        Engine.RunFrames(400);
        var gc = Object.FindObjectOfType<GameController>();
        // A unit caught in a blast (as a missile's or a TNT man's explosion catches it) is a combo kill.
        phy2d unit = Object.FindObjectOfType<phy2d>();
        unit.try_explosion(unit.transform.position, 1f);
        Assert.Equal(1, gc.KilledWithCombo);
        WaitForLastChance();
        int coins = PlayerData.Instance.Coins;
        Send("LastChanceMenu", "Close");
        Engine.RunFrames(10);

        PricesModel prices = PricesModel.Instance;
        float pay = gc.Killed * prices.SurvivalKilledCoef + gc.KilledWithCombo * prices.SurvivalComboCoef + gc.KilledWithSuper * prices.SurvivalSuperCoef;
        Assert.Equal(coins + Mathf.RoundToInt(pay * gc.SurvivalModeController.currentLevelData.WaveRewardMultiplier), PlayerData.Instance.Coins);
    }
}
