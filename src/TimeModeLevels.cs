using System.Collections.Generic;
using UnityEngine;

// Stands for the time-mode level table, which is not in the project. Levels run from 1 to
// EnemyStats.END_LEVEL_TIMEMODE (TimeModeController wraps back to level 11 after level 20).
// Every level is the same plain level: one wave, whose id is the level number, drawn with weight
// 1 for each of its sub-waves, a reward multiplier of 1 and one kill to finish it. The
// fast-travel cards use the mode's own kill and time steps from EnemyStats. No balance is written
// here.
public class TimeModeLevels
{
    static TimeModeLevels instance;

    public Dictionary<int, TimeLevelData> levels;

    /// <summary>
    /// The level being played. TimeModeController sets it each time its level id changes.
    /// </summary>
    public static TimeLevelData CurrentTimeLevelData;

    /// <summary>
    /// Kills that unlock each of the two time cards, one per card and in card order, like
    /// PricesModel.TimeAddTime: one kill step for the first card, two for the second.
    /// </summary>
    public static readonly int[] MobsForSkip =
    {
        EnemyStats.KILL_STEP_IN_TIME_MODE,
        EnemyStats.KILL_STEP_IN_TIME_MODE * 2
    };

    /// <summary>
    /// Seconds each time card adds, in card order: one time step for the first card, two for the
    /// second.
    /// </summary>
    public static readonly int[] TimeToAdd =
    {
        EnemyStats.TIME_STEP_IN_TIME_MODE,
        EnemyStats.TIME_STEP_IN_TIME_MODE * 2
    };

    public TimeModeLevels()
    {
        Dictionary<int, TimeLevelData> timeLevels = new Dictionary<int, TimeLevelData>();

        for (int id = 1; id <= EnemyStats.END_LEVEL_TIMEMODE; id++)
        {
            timeLevels.Add(id, new TimeLevelData()
            {
                id = id,
                wavesIDs = new int[] { id },
                WaveRewardMultiplier = 1f,
                // The same wave as each of three sub-waves: the clock runs through a level change,
                // so TimeModeController spawns a sub-wave or two while it waits, and its
                // ChangeBackground then reads the sub-wave at that count.
                WavesToRandom = new List<RandomTimeWave>()
                {
                    new RandomTimeWave(new int[] { id }, new float[] { 1f }),
                    new RandomTimeWave(new int[] { id }, new float[] { 1f }),
                    new RandomTimeWave(new int[] { id }, new float[] { 1f }),
                },
                NeedToKill = 1,
            });
        }

        levels = timeLevels;
    }

    /// <summary>
    /// Created on first access.
    /// </summary>
    public static TimeModeLevels Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimeModeLevels();
            }
            return instance;
        }
    }

    /// <summary>
    /// A level the table does not hold (the controller briefly asks for level 21 before it wraps
    /// to 11) is logged and answered with level 1, as EnemyStats.GetStats does for a missing
    /// enemy level. Each call hands out an entry of its own, as the controller writes into it.
    /// </summary>
    public static TimeLevelData GetLevelData(int id)
    {
        Dictionary<int, TimeLevelData> levels = new TimeModeLevels().levels;
        if (levels.ContainsKey(id))
        {
            return levels[id];
        }
        Debug.LogWarning("Time levels did`n contain " + id + " lvl");
        return levels[1];
    }

    /// <summary>
    /// Every wave id the levels name, each once: in wavesIDs or among the waves a level draws
    /// from.
    /// </summary>
    public static List<int> WaveIds()
    {
        List<int> ids = new List<int>();
        foreach (TimeLevelData data in Instance.levels.Values)
        {
            AddNew(ids, data.wavesIDs);
            foreach (RandomTimeWave randomWave in data.WavesToRandom)
            {
                AddNew(ids, randomWave._waves);
            }
        }
        return ids;
    }

    static void AddNew(List<int> ids, int[] waves)
    {
        foreach (int id in waves)
        {
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
        }
    }

    #region Security
    /// <summary>
    /// Builds a text report of the wave ids the levels name that have no entry in the time wave
    /// table, one line per missing occurrence, ending with a newline.
    /// </summary>
    public string CheckLevelsAndWaves()
    {
        Dictionary<int, Wave> allWaves = TimeModeWaves.GetTimeWaves();
        string waveInfo = string.Empty;
        foreach (int key in levels.Keys)
        {
            waveInfo += CheckWaves(allWaves, levels[key].wavesIDs);
            foreach (RandomTimeWave randomWave in levels[key].WavesToRandom)
            {
                waveInfo += CheckWaves(allWaves, randomWave._waves);
            }
        }

        return waveInfo + "\n";
    }

    string CheckWaves(Dictionary<int, Wave> allWaves, int[] waves)
    {
        string waveInfo = string.Empty;
        for (int i = 0; i < waves.Length; i++)
        {
            if (!allWaves.ContainsKey(waves[i]))
            {
                waveInfo += "wave " + waves[i] + " didnt exist\n";
            }
        }
        return waveInfo;
    }
    #endregion
}
