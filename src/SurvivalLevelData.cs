/*
 * Holds survival level settings and wave pools, where each RandomWave's Wave property returns a
 * wave drawn from its pool.
 */
using System.Collections.Generic;

public class SurvivalLevelData
{
    public int id;
    public int[] wavesIDs;
    public float WaveRewardMultiplier;
    public List<RandomWave> WavesToRandom;
    public int NeedToKill;
}

public class RandomWave
{
    private float[] _weight;
    public int[] _waves;

    public RandomWave(int[] waves, float[] weight)
    {
        _waves = waves;
        _weight = weight;
    }

    /// <summary>
    /// Recomputed on every read, never cached, by passing both stored arrays to
    /// PlayerData.ReturnRandomByWeight.
    /// </summary>
    public int Wave => PlayerData.ReturnRandomByWeight(_waves, _weight);
}
