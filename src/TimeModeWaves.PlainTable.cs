using System.Collections.Generic;
using UnityEngine;

// Stands for the time-mode wave table, which is not in the project (TimeModeWaves.cs is
// an empty part). It has an entry for every wave id that TimeModeLevels names, plus the fallback
// waves Waves.GetWaveData reads (9999, 19999, 29999). Every wave is the same plain wave (see
// PlainWaves); the time levels name no world, so their waves are city waves. No balance is
// written here.
public partial class TimeModeWaves : MonoBehaviour
{
    /// <summary>
    /// Builds a new table on every call, so a caller may change its waves freely.
    /// </summary>
    public static Dictionary<int, Wave> GetTimeWaves()
    {
        Dictionary<int, Wave> waves = new Dictionary<int, Wave>();

        foreach (int id in TimeModeLevels.WaveIds())
        {
            waves.Add(id, PlainWaves.City(id));
        }

        PlainWaves.AddFallbacks(waves);

        return waves;
    }
}
