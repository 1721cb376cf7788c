/*
 * Checks table lookups. Enemy stats fall back to level one, and story levels are found through the
 * player's current world. A booster's count is capped at its maximum and kept after the model
 * resets.
 */
using Xunit;

public class TablesTests : EngineTest
{
    [Fact]
    public void EnemyStatsAnswerAMissingLevelWithLevelOne()
    {
        Stats levelOne = EnemyStats.Instance.GetStats(UnitType.Pistoler, 1);
        Assert.NotNull(levelOne);
        // Assert.Same shows that the missing level returns the same level-one object, not an equal
        // one.
        Assert.Same(levelOne, EnemyStats.Instance.GetStats(UnitType.Pistoler, 9999));
    }

    [Fact]
    public void StoryLevelsAreLookedUpInThePlayersWorldAndEveryWaveExists()
    {
        PlayerData.Instance.CurrentWorld = WorldType.CityWorld;
        StoryLevelData first = StoryModeLevels.Instance.GetLevelData(1);
        Assert.NotEmpty(first.wavesIDs);
        Assert.Equal("\n", StoryModeLevels.Instance.CheckLevelsAndWaves());

        // With no world chosen, the lookup still returns level data, but without waves.
        PlayerData.Instance.CurrentWorld = WorldType.None;
        Assert.Null(StoryModeLevels.Instance.GetLevelData(1).wavesIDs);
    }

    [Fact]
    public void ABoostersChargesAreCappedAtItsCurrentMaximumAndSaved()
    {
        BoosterData fury = BoostersModel.Instance.GetBoosterData(Booster.Fury);
        fury.CurrentMaxBoosterCount = 2;
        fury.CurentBoosterCount = 5;
        // Setting 5 against a maximum of 2 leaves the count at 2.
        Assert.Equal(2u, fury.CurentBoosterCount);

        BoostersModel.Instance.ResetBoosterModel();
        Assert.Equal(2u, BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount);
    }
}
