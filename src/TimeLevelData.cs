/*
 * Plain data holders for a timed level, with RandomTimeWave drawing one wave ID by weight from a
 * pool.
 */
using System.Collections.Generic;

public class TimeLevelData
{
    public int id;
    public int[] wavesIDs;
	public float WaveRewardMultiplier;
    public List<RandomTimeWave> WavesToRandom;
    public int NeedToKill;
}

public class RandomTimeWave
{
    public int[] _waves;
    float[] _weight;

    public RandomTimeWave(int[] waves, float[] weight )
    {
        _waves = waves;
        _weight = weight;
    }

    /// <summary>
    /// Each read draws again, so two reads can give different waves; _waves and _weight go together
    /// to the weighted picker.
    /// </summary>
    public int Wave
    {
        get { return PlayerData.ReturnRandomByWeight<int>(_waves, _weight); }
    }

}
