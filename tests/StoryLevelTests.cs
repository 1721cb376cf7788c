using UnityEngine;
using Xunit;

/// <summary>A story level played from the menu: its units are tapped down until the kills are reached.</summary>
public class StoryLevelTests : EngineTest
{
    void PlayFirstLevel()
    {
        Start("MainMenu");
        Engine.RunFrames(10);
        Send("DailyRewards", "Claim");
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[0]", "PlayLevel");
        Engine.RunFrames(400);
        Assert.True(Shows("scene CityWorld loaded"));
        Send("NotificationWindow", "Close");
        // The tap tutorial pops up as the first unit comes and holds the game until it is closed.
        Engine.RunFrames(200);
        InputQueue.Key(KeyCode.Escape);
        Engine.RunFrames(2);
    }

    [Fact]
    public void TappingDownTheFirstLevelsUnitsWinsItSavesStarsAndCoinsAndOpensTheNextLevel()
    {
        PlayFirstLevel();
        int coins = PlayerData.Instance.Coins;

        // The units stop and shoot on the two ground lanes, each side of the creature.
        for (int round = 0; round < 200 && !Shows("Win: level 1"); round++)
        {
            foreach (int x in new[] { 136, 208, 280, 1000, 1072, 1144 })
                foreach (int y in new[] { 72, 144 })
                {
                    InputQueue.Tap(new Vector2(x, y));
                    Engine.RunFrames(2);
                }
            Engine.RunFrames(10);
        }

        Assert.True(Shows("_killingCountUi: 21"));
        Assert.True(Shows("show UIManager/winScreen"));
        Assert.Equal(3, PlayerData.Instance.GetCurrentLevels()[0].StarCount);
        Assert.True(PlayerData.Instance.GetCurrentLevels()[1].IsOpen);
        Assert.True(PlayerData.Instance.Coins > coins);
        Assert.Equal(PlayerData.Instance.MAX_ENERGY - 1, PlayerData.Instance.Energy);
    }

    [Fact]
    public void UnitsLeftAloneWearTheCreatureDownAndTheLoseScreenShows()
    {
        PlayFirstLevel();
        Engine.RunFrames(7000);
        Assert.True(Shows("show UIManager/LastChanceScreen"));
        Send("LastChanceMenu", "Close");
        Engine.RunFrames(200);
        Assert.True(Shows("show UIManager/loseScreen"));
        Assert.False(PlayerData.Instance.GetCurrentLevels()[1].IsOpen);
    }

    [Fact]
    public void ASwipeFromAUnitCatchesItCarriesItAndThrowsItDeadToTheGround()
    {
        // Level 2 brings a TNT man first, with the swipe and capture tutorials, read on with Escape.
        PlayUnlockedLevel(2);
        UnitControl unit = null;
        Vector3 at = Vector3.zero;
        for (int i = 0; i < 100 && (unit == null || Time.timeScale == 0f || at.x < 100 || at.x > 1180); i++)
        {
            if (Time.timeScale == 0f) InputQueue.Key(KeyCode.Escape);
            Engine.RunFrames(10);
            unit = Object.FindObjectOfType<TntMan>();
            if (unit != null) at = Camera.main.WorldToScreenPoint(unit.transform.position);
        }
        GameController gc = Object.FindObjectOfType<GameController>();
        int left = gc.NeedToKill;
        InputQueue.Swipe(new Vector2(at.x, at.y), new Vector2(at.x - 60, at.y - 40));
        Engine.RunFrames(6);
        // The hand reached it: the swipe's hit killed it, and the hand carries it.
        Assert.Equal(left - 1, gc.NeedToKill);
        Assert.True(unit.StoneModeActive);
        Printed.Clear();
        Engine.RunFrames(30);
        Assert.False(unit.StoneModeActive);
        // Thrown dead to the ground, a TNT man goes off there.
        Assert.True(Shows("hide GameController/ToShake/TNTMan/TntMan/AliveTk2DAnimator"));
    }
}
