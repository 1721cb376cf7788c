/*
 * Runs story-mode wave spawning: it reads the current level's list of wave ids, looks up each
 * wave, fetches unit stats for that wave's enemy level and world type, and starts SpawnWave.Spawn
 * as a coroutine. Init has to run first, because it sets the game controller and level data that
 * the other methods use. SpawnNextWave moves a wrapping index through the wave ids and calls
 * itself again to skip one-time waves and ids with no data. Any earlier spawn coroutine stored on
 * spawnWave is stopped before a new one starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryModeController : MonoBehaviour, IGameModeController
{
    public bool WaveIsSpawned => spawnWave.isWaveSpawned;
    
    private int _levelId;

    private GameController _gamecontroller;

    public StoryLevelData currentLevelData = new StoryLevelData();

    private int _currentWaveId = 0;

    public SpawnWave spawnWave;



    private Dictionary<UnitType, Stats> _allStats = new Dictionary<UnitType, Stats>();





    public void Init(GameController gc)
    {
        _gamecontroller = gc;

        _currentWaveId = 0;

        currentLevelData = StoryModeLevels.Instance.GetLevelData(PlayerData.Instance.CurrentLevel.LevelNumber);

        Waves.CurrentUsedWaveId = currentLevelData.wavesIDs[_currentWaveId];



        var wave = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);

        if (wave == null)
        {
            SpawnNextWave();
            return;
        }

        _allStats = EnemyStats.Instance.GetAllUnitsStats(wave.EnemyLvl, wave.WorldType);


        if (spawnWave.SpawnCoroutine != null)
        {
            StopCoroutine(spawnWave.SpawnCoroutine);
        }
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(wave, _gamecontroller, _allStats));
    }

    public void SpawnNextWave()
    {
        // Returns without doing anything while spawnWave.isWaveSpawned is false, and this check
        // also applies to each recursive call.
        if (spawnWave.isWaveSpawned == false) return;

        _currentWaveId++;

        // Wraps around to the first wave after the last one: with three ids, index 3 resets to 0
        // and the level repeats its waves.
        if (_currentWaveId >= currentLevelData.wavesIDs.Length)
        {
            Debug.Log("Array ends");
            _currentWaveId = 0;
        }

        Waves.CurrentUsedWaveId = currentLevelData.wavesIDs[_currentWaveId];

        if (OneTimeWaveCheck(Waves.CurrentUsedWaveId))
        {
            SpawnNextWave();
            return;
        }

        var wave = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);

        if (wave == null)
        {
            SpawnNextWave();
            return;
        }

        _allStats = EnemyStats.Instance.GetAllUnitsStats(wave.EnemyLvl, wave.WorldType);

        if (spawnWave.SpawnCoroutine != null)
        {
            StopCoroutine(spawnWave.SpawnCoroutine);
        }
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(wave, _gamecontroller, _allStats));
    }

    /// <summary>
    /// Spawns the given wave id directly and leaves _currentWaveId unchanged; if that id has no
    /// data, it falls back to the next wave in the level's list.
    /// </summary>
    public void SpawnNextWave(int id)
    {

        Waves.CurrentUsedWaveId = id;
    
        var wave = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);

        if (wave == null)
        {
            SpawnNextWave();
            return;
        }

        _allStats = EnemyStats.Instance.GetAllUnitsStats(wave.EnemyLvl, wave.WorldType);

        if (spawnWave.SpawnCoroutine != null)
        {
            StopCoroutine(spawnWave.SpawnCoroutine);
        }
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(wave, _gamecontroller, _allStats));
    }

    private bool OneTimeWaveCheck(int waveId)
    {
        switch (waveId)
        {
            //Wave_7, лисенок выходит на битву
            case 7:
                if (PlayerData.Instance.AcornWakeUpTutorial)
                {
                    return true;
                }
                else
                {
                    // Adds the last-chance screen to OnGoopaloDie each time wave 7 is reached
                    // while AcornWakeUpTutorial is false.
                    _gamecontroller.OnGoopaloDie += UIManager.Instance.LastChanceScreen.Open;
                    return false;
                }

            default:
                break;
        }

        return false;
    }


    /// <summary>
    /// Stops the coroutines started on this controller, which include the Spawn coroutine, and any
    /// coroutines running on spawnWave.
    /// </summary>
    public void StopSpawning()
    {
        StopAllCoroutines();
        spawnWave.StopAllCoroutines();
    }

    public void StopSpawn()
    {
        spawnWave.StopAllCoroutines();
    } 
}
