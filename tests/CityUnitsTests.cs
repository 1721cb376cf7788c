using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The city units as the plain waves bring them: a story level opened with the menu's level
/// unlock cheat and played from the menu, its units tapped down on the lanes they come by.
/// </summary>
public class CityUnitsTests : EngineTest
{
    [Fact]
    public void TheFirstBossLevelEndsWithTheBikersFightAndItsDialoguesAndItsDefeatWinsTheLevel()
    {
        PlayUnlockedLevel(8);
        for (int round = 0; round < 1500 && !Shows("show UIManager/winScreen"); round++)
            TapRound();

        // The level's kills bring the boss wave: the biker's intro shows as it comes, its attack
        // hurts the creature, its defeat dialogue shows when it falls, and then the level is won.
        Assert.True(Shows("movie biker_intro_01.mp4"));
        Assert.True(Shows("NotificationWindow(Clone)/_text: 420"));
        Assert.True(Shows("DamageText/text: -20"));
        Assert.True(Shows("NotificationWindow(Clone)/_text: 360"));
        Assert.True(Shows("show UIManager/winScreen"));
        Assert.True(PlayerData.Instance.GetCurrentLevels()[8].IsOpen);
    }

    [Fact]
    public void ALevelsWavesBringAGroundUnitAnAirUnitAndATroopThatComeAndFallToTaps()
    {
        // Level 4's waves bring a missile, a bee troop, pistolers beside a trindun and a cow, and pygmies.
        PlayUnlockedLevel(4);
        var at = new Dictionary<UnitControl, Vector3>();
        var moved = new HashSet<string>();
        var killed = new HashSet<string>();
        for (int round = 0; round < 400 && !(killed.Contains("Missile") && killed.Contains("Bee") && killed.Contains("Pistoler")); round++)
        {
            foreach (UnitControl unit in Object.FindObjectsOfType<UnitControl>())
            {
                if (!unit.IsAlive) killed.Add(unit.GetType().Name);
                else if (at.TryGetValue(unit, out Vector3 was) && was != unit.transform.position) moved.Add(unit.GetType().Name);
                at[unit] = unit.transform.position;
            }
            TapRound();
        }

        Assert.Contains("Pistoler", moved);
        Assert.Contains("BeesTroop", moved);
        Assert.Contains("Missile", killed);
        Assert.Contains("Bee", killed);
        Assert.Contains("Pistoler", killed);
        // The trindun comes with the health a revive refills it to.
        Assert.True(Shows("GameController/TrindunHealth: " + EnemyStats.Instance.TrindunHeals));
    }

    [Fact]
    public void TheCrabBossWalksFromStopToStopFacingItsWayAndItsDefeatWinsTheLevel()
    {
        // Level 105 ends with the crab. Spared, it walks between its stops both ways, each leg's run
        // facing the way it goes; tapped while open at a stop, it falls.
        PlayUnlockedLevel(105);
        var ways = new HashSet<bool>();
        for (int round = 0; round < 3000 && ways.Count < 2; round++)
        {
            foreach (Crab crab in Object.FindObjectsOfType<Crab>())
            {
                string clip = crab.GetComponentsInChildren<tk2dSpriteAnimator>(true).First(a => a.name == "AliveTk2DAnimator").CurrentClip.name;
                if (!clip.StartsWith("Run")) continue;
                Assert.Equal(crab.SpawnFromLeft ? "Run" : "RunLeft", clip);
                ways.Add(crab.SpawnFromLeft);
            }
            TapRound(unit => unit is Crab);
        }
        Assert.Equal(2, ways.Count);

        for (int round = 0; round < 1500 && !Shows("Win: level 105"); round++)
            TapRound();
        Assert.True(Shows("Win: level 105"));
    }
}
