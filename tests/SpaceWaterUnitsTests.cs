using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The space and water units in play: a space boss level played from the menu to its boss's
/// dialogues and win, the last space level to Tesla's second phase and win, and a water and a
/// space level whose plain waves bring a unit of each kind.
/// </summary>
public class SpaceWaterUnitsTests : EngineTest
{
    /// <summary>Taps the hostile units where they stand, but for those it spares, a round at a time, until done.</summary>
    void TapHostiles(int rounds, System.Func<bool> done, System.Func<UnitControl, bool> spare = null)
    {
        for (int round = 0; round < rounds && !done(); round++) TapRound(spare);
    }

    [Fact]
    public void TheSpaceBossLevelEndsWithTeslasFightItsDialoguesBeforeAndAfterAndTheWin()
    {
        PlayUnlockedLevel(18);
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
    public void TheLastSpaceLevelsTeslaTurnsIntoAMonsterWhoseStrikesHitTheCreatureAndItsFallWinsTheLevel()
    {
        // The soldiers are tapped and the TNT men spared (their blast reaches a Trindun too) until
        // Tesla's second phase comes; its lines are read and it is left to strike for a while.
        PlayUnlockedLevel(90);
        TapHostiles(3000, () => Shows("movie tesla_transform.mp4"), unit => unit is SpaceTntMan);
        int transformed = Printed.Count;
        TapHostiles(30, () => false, unit => true);
        Assert.Contains(Printed.Skip(transformed), line => line == "show GoopStage/GoopRig/Body/Torso/Creature/hitReactionEffects[1]"
            || line == "show GoopStage/GoopRig/Body/Torso/Creature/hitReactionEffects[3]");

        // Taps reach it through its monster's collider; its fall wins the level.
        TapHostiles(3000, () => Shows("Win: level 90"));
        Assert.DoesNotContain(Printed, line => line.StartsWith("exception"));
        Assert.True(Shows("Win: level 90, stars 3"));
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
        PlayUnlockedLevel(19);
        TapHostiles(3000, () => water.All(Shows) && Shows("Win: level 19"));
        Assert.All(water, line => Assert.True(Shows(line), line));
        Assert.True(Shows("Win: level 19"));

        // Level 9's bring the space ship and the zeppelin, which fly, and a soldier; its meteorites,
        // left alone, strike the creature and are gone.
        string[] space =
        {
            "show GameController/NotToShake/SpaceShip/SpaceShip/EnemyStateDead",
            "show GameController/NotToShake/SpaceZeppelin/SpaceZeppelin/EnemyStateDead",
            "show GameController/NotToShake/SpaceRifleman/SpaceRifleman/EnemyStateDead",
        };
        NewPlayerData();
        Engine.Reset();
        Printed.Clear();
        PlayUnlockedLevel(9);
        TapHostiles(3000, () => space.All(Shows) && Shows("Win: level 9"), unit => unit is MeteoriteSmall);
        Engine.RunFrames(100);
        Assert.All(space, line => Assert.True(Shows(line), line));
        Assert.True(Shows("Win: level 9"));
        Assert.True(Shows("show GoopStage/GoopRig/Body/Torso/Creature/hitReactionEffects[41]"));
        Assert.Empty(Object.FindObjectsOfType<MeteoriteSmall>());
        // A soldier whose coin flip skips the first spot goes on to the second one, a state its
        // moves know.
        Assert.DoesNotContain(Printed, line => line.Contains("unexpacted in this switch"));
    }
}
