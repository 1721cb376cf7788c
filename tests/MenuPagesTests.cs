/*
 * Opens pages of the menu and drives them with Send, checking saved player state and the Printed
 * log. Restart between steps checks that a choice survives a rebuild from saved prefs.
 * PlayFabClientAPI is cleared and seeded with statistics before the leaderboard opens.
 */
using PlayFab;
using UnityEngine;
using Xunit;

/// <summary>The main menu's profile, achievements, leaderboard and language pages, opened by the buttons the menu and the settings send.</summary>
public class MenuPagesTests : EngineTest
{
    /// <summary>What a restart does: the scene and the game's models built again from the saved prefs.</summary>
    void Restart()
    {
        Engine.Reset();
        NewPlayerData();
        Printed.Clear();
        OpenMenu();
    }

    [Fact]
    public void ASkinIsBoughtWithItsPriceOrRefusedChosenAndKeptAndTheFreeSkinTakenOnce()
    {
        // Setting this flag before opening makes the free skin available to take.
        PlayerData.FreeSkinIsUnlocked = true;
        OpenMenu();
        Send("MainMenu", "Profile");
        int coins = PlayerData.Instance.Coins;
        Send("ProfilePage", "Skin", "china");
        Assert.Equal(coins, PlayerData.Instance.Coins);
        // china is refused: coins stay put and the coin notice shows.
        Assert.True(Shows("NotificationWindow(Clone)/_text: 106"));
        // Closed, the coin notice leaves no mark: short of acorns, the store opens on the acorns.
        Send("NotificationWindow", "Close");
        Engine.RunFrames(10);
        Send("ProfilePage", "Skin", "godzila");
        Assert.StartsWith("hide", Printed.FindLast(l => l.EndsWith("storePage/_coinsShelf")));
        Send("StorePage", "Close");
        Send("ProfilePage", "Skin", "vysh");
        Assert.Equal(coins, PlayerData.Instance.Coins);
        // vysh is taken free, and FreeSkinTime goes false, so the free offer is spent.
        Assert.False(PlayerData.Instance.FreeSkinTime);
        Send("ProfilePage", "Skin", "gycyl");
        // gycyl costs 300 coins.
        Assert.Equal(coins - 300, PlayerData.Instance.Coins);

        Restart();
        Assert.Equal(GoopaloSkin.gycyl, PlayerData.Instance.GoopSkin);
        Send("MainMenu", "Profile");
        // Choosing vysh again after the restart costs nothing, since it is already owned.
        Send("ProfilePage", "Skin", "vysh");
        Assert.Equal(GoopaloSkin.vysh, PlayerData.Instance.GoopSkin);
        Assert.Equal(coins - 300, PlayerData.Instance.Coins);
    }

    [Fact]
    public void AReachedAchievementIsClaimedOnceThroughItsWindowAndItsShareIsPaidOnce()
    {
        // A combo score of 10 meets the x10combo achievement before the page opens.
        PlayerData.Instance.ComboScore = 10;
        OpenMenu();
        Send("MainMenu", "Achievements");
        int coins = PlayerData.Instance.Coins;
        Send("AchievementsPage", "Claim", "x10combo");
        Send("NotificationWindow", "Share");
        Engine.RunFrames(2);
        Assert.Equal(coins + 300, PlayerData.Instance.Coins);
        // The share button goes once the share is paid.
        Assert.StartsWith("hide", Printed.FindLast(l => l.EndsWith("/facebookShare")));
        Send("NotificationWindow", "Ok");
        Engine.RunFrames(20);
        // Sharing paid 300 and Ok paid 500 more, for 800 in all.
        Assert.Equal(coins + 800, PlayerData.Instance.Coins);
        Assert.True(Shows("show MenuController/achievementsPage/_claimedMarks[4]"));

        // A second claim on the same achievement pays nothing.
        Send("AchievementsPage", "Claim", "x10combo");
        Send("NotificationWindow", "Ok");
        Engine.RunFrames(20);
        Assert.Equal(coins + 800, PlayerData.Instance.Coins);
    }

    [Fact]
    public void TheLeaderboardShowsEachModesBoardOnItsTabsWithThePrizes()
    {
        PlayFabClientAPI.Clear();
        PlayFabClientAPI.SetStatistic("Rival", "Rival", PlayerData.Instance.GetLeaderboardName(LeaderboardType.DailySurvival), 300045);
        // Scores follow wave times 100000 plus kills, so 300045 shows wave 3, while 45 (wave 0) is
        // left off the board.
        PlayFabClientAPI.SetStatistic("NoWave", "NoWave", PlayerData.Instance.GetLeaderboardName(LeaderboardType.DailySurvival), 45);
        PlayFabClientAPI.SetStatistic("Timer", "Timer", PlayerData.Instance.GetLeaderboardName(LeaderboardType.MonthlyTime), 70);
        OpenMenu();
        Send("MainMenu", "Leaderboards");
        Engine.RunFrames(5);
        Assert.True(Shows("template(Clone)/nameText: Rival"));
        Assert.True(Shows("template(Clone)/waveText: 3"));
        Assert.False(Shows("nameText: NoWave"));
        Assert.True(Shows("leaderboardPage/cells[0]/rewardOneAmount: 1000"));

        Printed.Clear();
        Send("LeaderboardPage", "TimeModeButton");
        Send("LeaderboardPage", "MonthlyButton");
        Engine.RunFrames(5);
        Assert.True(Shows("template(Clone)/nameText: Timer"));
        // The monthly time tab replaces the daily survival rows.
        Assert.False(Shows("nameText: Rival"));
        Send("LeaderboardPage", "AlltimeButton");
        // The all-time tab hides the rewards panel.
        Assert.True(Shows("hide MenuController/leaderboardPage/rewards"));
    }

    [Fact]
    public void TheChosenLanguageIsKeptAcrossARestartAndTheSettingsFollowIt()
    {
        OpenMenu();
        Send("MainMenu", "Settings");
        Send("SettingsPage", "Lang");
        // The language list is logged as one line, with an escaped newline between the names.
        Assert.True(Shows("languageSwitcherPage/_languages: English\\nFrench"));
        Send("LanguageSwitcherPage", "Choose", "Russian");

        Restart();
        Send("MainMenu", "Settings");
        // The settings language button shows the sprite named after the saved choice.
        Assert.Equal("Russian", Object.FindObjectOfType<MenuController>().settingsPage.lang.CurrentSprite.name);
        Send("SettingsPage", "Lang");
        Assert.True(Shows("languageSwitcherPage/_chosen: Russian"));
    }
}
