using System.Collections.Generic;
using UnityEngine;

// Stands for the survival level table, which is not in the project. Levels run from 1 to
// EnemyStats.END_LEVEL (SurvivalModeController wraps back to level 11 after level 20). Every
// level is the same plain level: one wave, whose id is the level number, drawn with weight 1, a
// reward multiplier of 1 and one kill to finish it. No balance is written here.
public class SurvivalModeLevels
{
    static SurvivalModeLevels instance;

    public Dictionary<int, SurvivalLevelData> levels;

    /// <summary>
    /// The level being played. SurvivalModeController sets it each time its level id changes.
    /// </summary>
    public static SurvivalLevelData CurrentSurvivalLevelData;

    /// <summary>
    /// The levels the two fast-travel cards jump to, one per card and in card order, like
    /// PricesModel.SkipSurvivalWaves. They are the first and last level of the band the mode
    /// repeats.
    /// </summary>
    public static readonly int[] JumpLvls = { EnemyStats.START_LEVEL, EnemyStats.END_LEVEL };

    /// <summary>
    /// The image shown when a jump unlocks, one per card, from the "Boosters" collection; the same
    /// image SkipWaveCard shows for a jump.
    /// </summary>
    public static readonly string[] JumpsSpriteName = { "speed_up", "speed_up" };

    public SurvivalModeLevels()
    {
        Dictionary<int, SurvivalLevelData> survivalLevels = new Dictionary<int, SurvivalLevelData>();

        for (int id = 1; id <= EnemyStats.END_LEVEL; id++)
        {
            survivalLevels.Add(id, new SurvivalLevelData()
            {
                id = id,
                wavesIDs = new int[] { id },
                WaveRewardMultiplier = 1f,
                WavesToRandom = new List<RandomWave>()
                {
                    new RandomWave(new int[] { id }, new float[] { 1f }),
                },
                NeedToKill = 1,
            });
        }

        levels = survivalLevels;
    }

    /// <summary>
    /// Created on first access.
    /// </summary>
    public static SurvivalModeLevels Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SurvivalModeLevels();
            }
            return instance;
        }
    }

    /// <summary>
    /// A level the table does not hold (the controller briefly asks for level 21 before it wraps
    /// to 11) is logged and answered with level 1, as EnemyStats.GetStats does for a missing
    /// enemy level. Each call hands out an entry of its own, as the controller writes into it.
    /// </summary>
    public static SurvivalLevelData GetLevelData(int id)
    {
        Dictionary<int, SurvivalLevelData> levels = new SurvivalModeLevels().levels;
        if (levels.ContainsKey(id))
        {
            return levels[id];
        }
        Debug.LogWarning("Survival levels did`n contain " + id + " lvl");
        return levels[1];
    }

    /// <summary>
    /// Every wave id the levels name, each once: in wavesIDs or among the waves a level draws
    /// from.
    /// </summary>
    public static List<int> WaveIds()
    {
        List<int> ids = new List<int>();
        foreach (SurvivalLevelData data in Instance.levels.Values)
        {
            AddNew(ids, data.wavesIDs);
            foreach (RandomWave randomWave in data.WavesToRandom)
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
    /// Builds a text report of the wave ids the levels name that have no entry in the survival
    /// wave table, one line per missing occurrence, ending with a newline.
    /// </summary>
    public string CheckLevelsAndWaves()
    {
        Dictionary<int, Wave> allWaves = SurvivalModeWaves.GetSurvivalWaves();
        string waveInfo = string.Empty;
        foreach (int key in levels.Keys)
        {
            waveInfo += CheckWaves(allWaves, levels[key].wavesIDs);
            foreach (RandomWave randomWave in levels[key].WavesToRandom)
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
