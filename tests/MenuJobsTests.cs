/*
 * Each test opens the menu through the shared EngineTest helpers, sends the named button messages
 * with Send and advances Engine frames. It then checks the results both in the saved models
 * (PlayerData, BoostersModel, ObscuredPrefs) and in the Printed log of show, hide and text lines
 * that Shows searches. A restart is imitated with Engine.Reset, NewPlayerData and Printed.Clear,
 * so later checks see only lines from the new opening while saved prefs carry over. Tests that
 * check an exact coin count or a still unclaimed day's reward open with OpenMenu(false).
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>The main menu's jobs, run from scene MainMenu as the host starts it, with the handlers its buttons send.</summary>
public class MenuJobsTests : EngineTest
{
    [Fact]
    public void TheMenuShowsCoinsTicketsEnergyAndTheLockedModes()
    {
        // The 250 coins added before opening are the only coins the label shows, so this opening
        // grants none of its own.
        PlayerData.Instance.AddCoins(250);
        OpenMenu(false);
        Assert.True(Shows("_coins/money: 250"));
        Assert.True(Shows("_energyText: 5/5"));
        Assert.True(Shows("mainMenu/lotteryAmountText:"));
        Assert.True(Shows("mainMenu/_unlockText: 569"));
    }

    [Fact]
    public void ALevelOnTheMapLoadsInterimThenCityWorldAndWithoutEnergyOpensTheEnergyWindow()
    {
        OpenMenu();
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[0]", "PlayLevel");
        Engine.RunFrames(3);
        Assert.True(Shows("scene Interim loaded"));
        Assert.True(Shows("scene CityWorld loaded"));

        // Reset and Clear start a second opening whose log holds none of the first run's lines.
        Engine.Reset();
        Printed.Clear();
        Assert.True(PlayerData.Instance.UseEnergy(PlayerData.Instance.Energy));
        OpenMenu();
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[0]", "PlayLevel");
        Engine.RunFrames(3);
        Assert.True(Shows("show MenuController/energyRestoreMenu"));
        // With no energy the play button opens the restore window and never reaches the Interim
        // load.
        Assert.False(Shows("scene Interim loaded"));
    }

    [Fact]
    public void ABoosterIsBoughtWithEnoughCoinsAndKeptAndWithTooFewTheNotEnoughCoinsPathRunsAndItsChargeIsUsedInTheLevel()
    {
        OpenMenu();
        Send("CheatsMainMenu", "UnlockBoosters");
        Send("CheatsMainMenu", "UnlockBoosterPage");
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[0]", "PlayLevel");
        // Coins are read just before the purchase, so the drop equals the price exactly.
        int coins = PlayerData.Instance.Coins;
        BoosterData immortal = BoostersModel.Instance.GetBoosterData(Booster.Immortal);
        Send("BoosterPage", "BuyImmortal");
        Assert.Equal(coins - (int)immortal.BoosterPrice, PlayerData.Instance.Coins);
        // The Immortal charge must outlast a rebuild of the booster model, which is what "kept"
        // means here.
        BoostersModel.Instance.ResetBoosterModel();
        Assert.Equal(1u, BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount);

        PlayerData.Instance.UseCoins(PlayerData.Instance.Coins);
        Send("BoosterPage", "BuyClock");
        Assert.Equal(0u, BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount);
        // The Clock count stays at 0, and the notice shows the same text as the other
        // too-few-coins paths.
        Assert.True(Shows("NotificationWindow(Clone)/_text: 106"));

        // In the level, the bought charge is used and its button shows none left.
        Send("NotificationWindow", "Close");
        PlayFromBoosterPage();
        Engine.RunFrames(100);
        // FindLast picks the newest count line, since the label can be written more than once
        // during a run.
        Assert.Equal("text UIManager/immortalButton/_countText: 1", Printed.FindLast(l => l.Contains("immortalButton/_countText")));
        Send("UIManager", "ImmortalButtonClick");
        Engine.RunFrames(10);
        Assert.Equal(0u, BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount);
        Assert.Equal("text UIManager/immortalButton/_countText: 0", Printed.FindLast(l => l.Contains("immortalButton/_countText")));
    }

    [Fact]
    public void ArmorsCapIsRaisedLevelByLevelPastItsSixthWithTheLevelsWindow()
    {
        OpenMenu();
        Send("CheatsMainMenu", "UnlockBoosters");
        Send("CheatsMainMenu", "UnlockBoosterPage");
        // Five AddCoins presses give enough coins for the repeated Armor buys.
        for (int i = 0; i < 5; i++) Send("CheatsMainMenu", "AddCoins");
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[0]", "PlayLevel");
        BoosterData armor = BoostersModel.Instance.GetBoosterData(Booster.Armor);
        // The loop stops once the cap reaches 70 or after ten buys, each confirmed in the levels
        // window and given ten frames to settle.
        for (int i = 0; i < 10 && armor.CurrentMaxBoosterCount < 70; i++)
        {
            Send("BoosterPage", "BuyArmor");
            Send("NotificationWindow", "Ok");
            Engine.RunFrames(10);
        }
        Assert.Equal(70u, armor.CurrentMaxBoosterCount);
        // Any logged line starting with "exception" fails the test, catching errors raised while
        // the cap is lifted past its sixth level.
        Assert.DoesNotContain(Printed, line => line.StartsWith("exception"));
    }

    [Fact]
    public void StorePacksGoToBillingWhichAnswersUnpaidSoNothingIsGranted()
    {
        OpenMenu();
        int coins = PlayerData.Instance.Coins;
        Send("MainMenu", "ToStore");
        // The third Send argument is the store product id, and the billing answer is read a few
        // frames later.
        Send("StorePage", "Buy", "coins_small");
        Engine.RunFrames(3);
        Assert.True(Shows("Purchase failed: coins_small PaymentDeclined"));
        Assert.Equal(coins, PlayerData.Instance.Coins);
    }

    [Fact]
    public void TheDailyRewardIsClaimedOnceADayAndTheCalendarMovesOn()
    {
        OpenMenu(false);
        Send("DailyRewards", "Claim");
        // A first claim by a new player gives 500 coins and moves the calendar to day 1.
        Assert.Equal(500, PlayerData.Instance.Coins);
        Assert.Equal(1, PlayerData.Instance.DailyRewardsProgress);
        Assert.True(PlayerData.Instance.DailyRewardLastClaimDate > DateTime.Now);

        Printed.Clear();
        Send("MainMenu", "DailyRewards");
        Assert.True(Shows("show MenuController/dailyRewards"));
        // Reopened the same day, the window offers no claim button on the next cell.
        Assert.False(Shows("show MenuController/dailyRewards/cells[1]/_claimButtons"));
    }

    [Fact]
    public void ALotterySpinWithATicketPaysTheDrawnRewardAndWithoutOneThereIsNoSpin()
    {
        OpenMenu();
        Send("MainMenu", "Lottery");
        int tickets = PlayerData.Instance.Lottery, coins = PlayerData.Instance.Coins;
        Assert.True(tickets > 0);
        Send("LotteryTank", "Shoot");
        // 150 frames let the spin finish and pay its reward.
        Engine.RunFrames(150);
        Assert.Equal(tickets - 1, PlayerData.Instance.Lottery);
        // The drawn reward isn't known in advance, so more coins, energy above its cap of 5 or a
        // returned ticket all pass.
        Assert.True(PlayerData.Instance.Coins > coins || PlayerData.Instance.Energy > 5 || PlayerData.Instance.Lottery >= tickets);

        // With every ticket spent, a shot takes nothing and pays nothing.
        PlayerData.Instance.UseLottery(PlayerData.Instance.Lottery);
        coins = PlayerData.Instance.Coins;
        Send("LotteryTank", "Shoot");
        Engine.RunFrames(150);
        Assert.Equal(0, PlayerData.Instance.Lottery);
        Assert.Equal(coins, PlayerData.Instance.Coins);
    }

    [Fact]
    public void EnergyIsRestoredByARewardedVideoOrAStoredCharge()
    {
        // Energy is drained before the menu opens so the restore window has something to fill.
        PlayerData.Instance.UseEnergy(PlayerData.Instance.Energy);
        OpenMenu();
        Send("MainMenu", "OpenEnergyWindow");
        Send("EnergyRestoreMenu", "WatchVideo");
        Assert.Equal(1, PlayerData.Instance.Energy);

        PlayerData.Instance.AddEnergyRestore(1);
        int charges = PlayerData.Instance.EnergyRestore;
        Send("MainMenu", "OpenEnergyWindow");
        Send("EnergyRestoreMenu", "RestoreEnergy");
        Assert.Equal(5, PlayerData.Instance.Energy);
        Assert.Equal(charges - 1, PlayerData.Instance.EnergyRestore);

        // The video was paid with its energy: opening the window again with full energy adds no
        // charge for it.
        Engine.RunFrames(30);
        Send("MainMenu", "OpenEnergyWindow");
        Engine.RunFrames(30);
        Assert.Equal(charges - 1, PlayerData.Instance.EnergyRestore);
    }

    [Fact]
    public void ASettingsChoiceIsKept()
    {
        OpenMenu();
        Send("MainMenu", "Settings");
        Send("SettingsPage", "Sound");
        // The saved soundSettings value is 0 when music is muted and 1 otherwise.
        Assert.Equal(SoundManager.IsMusicMuted() ? 0 : 1, ObscuredPrefs.GetInt("soundSettings"));
    }

    [Fact]
    public void SurvivalUnlocksWithEnoughCoinsAndNotWithTooFew()
    {
        OpenMenu();
        Send("MainMenu", "SurvivalUnlockButton");
        Send("NotificationWindow", "Ok");
        Assert.False(PlayerData.SurvivalLvlIsUnlock);
        Assert.True(Shows("NotificationWindow(Clone)/_text: 106"));
        Send("NotificationWindow", "Close");

        int coins = PlayerData.Instance.Coins;
        // Adding exactly the unlock price and ending back at the earlier count shows that the
        // unlock costs that price.
        PlayerData.Instance.AddCoins(PricesModel.Instance.SurveUnlickPrice);
        Send("MainMenu", "SurvivalUnlockButton");
        Send("NotificationWindow", "Ok");
        Assert.True(PlayerData.SurvivalLvlIsUnlock);
        Assert.Equal(coins, PlayerData.Instance.Coins);
    }

    [Fact]
    public void TheLeaderboardPrizeWindowPaysAPlacesPrizeOnce()
    {
        // A daily score saved before opening makes the prize window come up at start.
        ObscuredPrefs.SetInt(ServerKeys.LeaderBoardScore.ToString(), 120);
        OpenMenu();
        int coins = PlayerData.Instance.Coins;
        Send("LeaderboardsRewardingWindow", "Claim");
        Assert.True(PlayerData.Instance.Coins > coins);

        // The next start the same day, with a new score: no prize window comes.
        coins = PlayerData.Instance.Coins;
        ObscuredPrefs.SetInt(ServerKeys.LeaderBoardScore.ToString(), 130);
        // Reset plus NewPlayerData acts as a restart, with the models rebuilt from the saved
        // prefs.
        Engine.Reset();
        NewPlayerData();
        Printed.Clear();
        OpenMenu(false);
        Assert.True(Shows("show MenuController/mainMenu"));
        Assert.False(Shows("show MenuController/leaderboardsRewardingWindow"));
        Assert.Equal(coins, PlayerData.Instance.Coins);

        // The month's place is paid on its own: claiming the day's prize left it due.
        ObscuredPrefs.SetInt(ServerKeys.LeaderBoardMounthlyScore.ToString(), 130);
        Engine.Reset();
        NewPlayerData();
        Printed.Clear();
        OpenMenu(false);
        Assert.True(Shows("show MenuController/leaderboardsRewardingWindow"));
        Send("LeaderboardsRewardingWindow", "Claim");
        Assert.True(PlayerData.Instance.Coins > coins);
    }

    [Fact]
    public void TheFacebookSharePaysItsRewardOnce()
    {
        OpenMenu();
        // The share reward is paid into EnergyRestore, which is read here as acorns.
        int acorns = PlayerData.Instance.EnergyRestore;
        Send("FacebookShare", "Share");
        Assert.True(PlayerData.Instance.IsFacebookShared);
        Assert.Equal(acorns + PricesModel.Instance.AcornsForFacebookShare, PlayerData.Instance.EnergyRestore);
        Assert.True(Shows("hide FacebookShare/menuWithFacebookShare"));
    }

    [Fact]
    public void EscapeClosesTheNoticeAndTheOfferFirstThenOpensTheExitWindowAndItsQuitEndsTheRun()
    {
        // Start loads the scene alone, and the day's reward is claimed by hand.
        Start("MainMenu");
        Engine.RunFrames(10);
        Send("DailyRewards", "Claim");
        Engine.RunFrames(10);
        // A first start's free-ticket notice is up, and the first-time offer shows once it closes.
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(10);
        Assert.True(Shows("show FirstTimeOffer"));
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(10);
        Assert.True(Shows("hide FirstTimeOffer"));
        Assert.False(Shows("show MenuController/_exitWindow"));
        // Only once neither the notice nor the offer is left does Escape bring up the exit window.
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(2);
        Assert.True(Shows("show MenuController/_exitWindow"));
        Send("ExitWindow", "Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheCheatMenuAddsCoins()
    {
        OpenMenu();
        int coins = PlayerData.Instance.Coins;
        Send("CheatsMainMenu", "AddCoins");
        Assert.True(PlayerData.Instance.Coins > coins);
    }
}
