using System.Collections.Generic;
using UnityEngine;

// Stands for the survival wave table, which is not in the project. It has an entry for
// every wave id that SurvivalModeLevels names, plus the fallback waves Waves.GetWaveData reads
// (9999, 19999, 29999). Every wave is the same plain wave (see PlainWaves); the survival levels
// name no world, so their waves are city waves. No balance is written here.
public class SurvivalModeWaves : MonoBehaviour
{
    /// <summary>
    /// Builds a new table on every call, so a caller may change its waves freely.
    /// </summary>
    public static Dictionary<int, Wave> GetSurvivalWaves()
    {
        Dictionary<int, Wave> waves = new Dictionary<int, Wave>();

        foreach (int id in SurvivalModeLevels.WaveIds())
        {
            waves.Add(id, PlainWaves.City(id));
        }

        PlainWaves.AddFallbacks(waves);

        return waves;
    }
}
