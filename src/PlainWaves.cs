using System.Collections.Generic;

/// <summary>
/// Builds the plain wave the stand-in wave tables (StoryModeWaves, SurvivalModeWaves,
/// TimeModeWaves) use for every id, since the game's own wave data is missing: one pistoler of the
/// wave's world at enemy level 1, complexity 1, the default delay and spawn sides. Each call makes
/// a new wave, so no two table entries share an object.
/// </summary>
public static class PlainWaves
{
    /// <summary>
    /// Waves.GetWaveData falls back to these ids when a wave is missing or empty, so every table
    /// holds them.
    /// </summary>
    public const int CityFallbackId = 9999;
    public const int SpaceFallbackId = 19999;
    public const int WaterFallbackId = 29999;

    public const int EnemyLevel = 1;
    public const float Complexity = 1f;

    public static ClassicWave City(int id)
    {
        return new ClassicWave()
        {
            id = id,
            WorldType = WorldType.CityWorld,
            EnemyLvl = EnemyLevel,
            waveComplexity = Complexity,
            pistoler = 1,
        };
    }

    public static SpaceWave Space(int id)
    {
        return new SpaceWave()
        {
            id = id,
            WorldType = WorldType.SpaceWorld,
            EnemyLvl = EnemyLevel,
            waveComplexity = Complexity,
            SpacePistoler = 1,
        };
    }

    public static WaterWave Water(int id)
    {
        return new WaterWave()
        {
            id = id,
            WorldType = WorldType.WaterWorld,
            EnemyLvl = EnemyLevel,
            waveComplexity = Complexity,
            WaterPistoler = 1,
        };
    }

    /// <summary>
    /// Adds the three fallback waves, each in its own world. Throws ArgumentException if the table
    /// already holds one of their ids.
    /// </summary>
    public static void AddFallbacks(Dictionary<int, Wave> waves)
    {
        waves.Add(CityFallbackId, City(CityFallbackId));
        waves.Add(SpaceFallbackId, Space(SpaceFallbackId));
        waves.Add(WaterFallbackId, Water(WaterFallbackId));
    }
}
