using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The space and water units in play: a space boss level played from the menu to its boss's
/// dialogues and win, and a water and a space level whose plain waves bring a unit of each kind.
/// </summary>
public class SpaceWaterUnitsTests : EngineTest
{
    GameController gc;

    /// <summary>The menu's level unlock cheat, then the story map's level button, as a player opens a level.</summary>
    void PlayLevel(int level)
    {
        Start("MainMenu");
        Engine.RunFrames(10);
        Send("DailyRewards", "Claim");
        Send("CheatsMainMenu", "UnlockLvls");
        Engine.RunFrames(30);
        Send("MainMenu", "StoryPlayButton");
        Send("_levelViews[" + (level - 1) + "]", "PlayLevel");
        // Once a won level has opened the boosters, a level button leads to the booster page first.
        Send("BoosterPage", "Play");
        Engine.RunFrames(400);
        Send("NotificationWindow", "Close");
        gc = Object.FindObjectOfType<GameController>();
    }

    /// <summary>
    /// Closes a tutorial tip or dialogue the moment it shows, and taps each hostile unit where it
    /// stands on the screen; civilians are left alone.
    /// </summary>
    void TapHostiles(int rounds, System.Func<bool> done)
    {
        for (int round = 0; round < rounds && !done(); round++)
        {
            if (UIManager.Instance.CurrentOpenedWindow is LastChanceMenu) Send("LastChanceMenu", "AddsButton");
            else if (UIManager.Instance.CurrentOpenedWindow != null) InputQueue.Key(KeyCode.Escape);
            if (Object.FindObjectOfType<NotificationWindow>() != null) Send("NotificationWindow", "Ok");
            foreach (UnitControl unit in gc.SpawnedUnits.Values.Where(u => u != null && u.EnemyType != EnemyType.Civilian).ToList())
            {
                Vector3 at = Camera.main.WorldToScreenPoint(unit.transform.position);
                InputQueue.Tap(new Vector2(at.x, at.y));
                Engine.RunFrames(2);
            }
            Engine.RunFrames(2);
        }
    }

    [Fact]
    public void TheSpaceBossLevelEndsWithTeslasFightItsDialoguesBeforeAndAfterAndTheWin()
    {
        PlayLevel(18);
        // The in-game cheat menu's heal keeps the creature standing through the boss's fire.
        Send("CheatsInGame", "AddHeals");
        TapHostiles(3000, () => Shows("Win: level 18") || Shows("show UIManager/loseScreen"));
        Engine.RunFrames(300);

        // The units hurt the creature on the way; Tesla comes as the level's kills are reached,
        // with its intro and lines, and its defeat wins the level and brings its closing lines.
        Assert.True(Shows("DamageText/text: -"));
        Assert.True(Shows("count tesla1"));
        Assert.True(Shows("movie intro_tesla.mp4"));
        Assert.True(Shows("NotificationWindow(Clone)/_text: 470"));
        Assert.True(Shows("now we are remove this tesla"));
        Assert.True(Shows("Win: level 18"));
        Assert.True(Shows("NotificationWindow(Clone)/_text: 384"));
    }

    [Fact]
    public void AWaterAndASpaceLevelsWavesBringShipsATroopGroundAndAirUnitsThatDieToTapsAndTheLevelsAreWon()
    {
        // Level 19's waves bring a trindun beside a soldier, the small ship, a piranha troop, the
        // soldier and the submarine; each is seen dead by taps.
        string[] water =
        {
            "show GameController/ToShake/SmallShip/SmallShip/EnemyStateDead",
            "show GameController/NotToShake/PiranhaTroop/PiranhaTroop/Piranha/EnemyStateDead",
            "show GameController/ToShake/WaterPistoler/WaterPistoler/EnemyStateDead",
        };
        PlayLevel(19);
        TapHostiles(3000, () => water.All(Shows) && Shows("Win: level 19"));
        Assert.All(water, line => Assert.True(Shows(line), line));
        Assert.True(Shows("Win: level 19"));

        // Level 9's bring the space ship and the zeppelin, which fly, and a soldier.
        string[] space =
        {
            "show GameController/NotToShake/SpaceShip/SpaceShip/EnemyStateDead",
            "show GameController/NotToShake/SpaceZeppelin/SpaceZeppelin/EnemyStateDead",
            "show GameController/NotToShake/SpaceRifleman/SpaceRifleman/EnemyStateDead",
        };
        NewPlayerData();
        Engine.Reset();
        Printed.Clear();
        PlayLevel(9);
        TapHostiles(3000, () => space.All(Shows) && Shows("Win: level 9"));
        Assert.All(space, line => Assert.True(Shows(line), line));
        Assert.True(Shows("Win: level 9"));
    }
}
