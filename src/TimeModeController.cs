/*
 * Runs the timed game mode. A countdown starts at 90 seconds, enemy waves come from the current
 * time level's WavesToRandom list, and kill thresholds from EnemyStats.TimeModeStats add time back
 * to the clock. Init loads the level data and shows the fast-travel cards, then starts the first
 * spawn through SpawnWave once their holder's animation ends. SpawnNextWave is the repeated entry
 * point: it either spawns the next sub-wave of the same level or, when the level's enemy counter
 * reaches zero, advances levelID and runs the transition coroutine. Past the last level the id
 * wraps to the start, and restart bonuses make later waves harder and better paid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


using System;
using DG.Tweening;




/// <summary>
/// Unity adds a SpawnWave component when this one is added; spawns are started through the
/// spawnWave field.
/// </summary>
[RequireComponent(typeof(SpawnWave))]
public class TimeModeController : MonoBehaviour, IGameModeController
{
    private Dictionary<UnitType, Stats> allStats;
    int _levelId = 1;
    /// <summary>
    /// Counts thresholds reached past the end of TimeModeStats. Each one adds the kill and time
    /// steps times this value to the last table entry, and the value grows by one each time.
    /// </summary>
    int TIME_MODE_ETAP = 1;
    /// <summary>
    /// Setting the level id also replaces the static TimeModeLevels.CurrentTimeLevelData, which
    /// SpawnNextWave reads for NeedToKill. currentLevelData is refreshed separately, in Init and
    /// ChangeBackground.
    /// </summary>
    public int levelID
    {
        get { return _levelId; }
        set
        {
            _levelId = value;
            TimeModeLevels.CurrentTimeLevelData = TimeModeLevels.GetLevelData(_levelId);
        }
    }

    private GameController gameController;

    private TimeSpan _timerForView;
    private DateTime _timer;

    //for change wave data
    int wavesCounter = 1;
    /// <summary>
    /// Bonuses that build up each time levelID wraps past END_LEVEL_TIMEMODE.
    /// ChangeWaveDataAfterRestart adds them to every wave it returns.
    /// </summary>
    int currentLvlUpByRestart;
    int currentComplexityByrestart;
    float currentMultiplierByRestart;
    /// <summary>
    /// Set on the first wrap and never cleared here. From then on every call to
    /// ChangeWaveDataAfterRestart raises the reward multiplier by 0.1.
    /// </summary>
    bool isLastTenlevelrestart;
    int DIFFERENCE_BETWEEN_END_AND_START_LVL = 10;
    float MULTIPLIER_AFTER_END_LEVEL = 0.1f;

    /// <summary>
    /// Last key found in TimeModeStats. It becomes the base for extrapolation once
    /// timeParamsCounter runs past the table.
    /// </summary>
    int lastIndex;
    public void Init(GameController gc)
    {
        Debug.Log("INITIALIZE TIME MODE");
        gameController = gc;
        currentLevelData = TimeModeLevels.GetLevelData(levelID);
        _wavesCount = currentLevelData.WavesToRandom.Count;
        // The level's first wave is the one spawned after the fast-travel cards. _subWaveCount is
        // then raised to 1, so the next sub-wave starts at the second entry.
        Waves.CurrentUsedWaveId = currentLevelData.WavesToRandom[0].Wave;
        gameController.TimeText.text = 90.ToString();
        // ShowTimeFastTravel spawns this wave once the card animation ends.
        Wave savedWave = ChangeWaveDataAfterRestart();
        gameController.LoadAssets(Waves.Instance.GetTimeLevelAssets(currentLevelData.WavesToRandom));
        _subWaveCount++;
        GetSkipWaveCards();
        InitTimeTravelCards();
        gameController.TimeFastTravelButtonsHolder.SetActive(true);
        // Keeping this handle lets SpawnWave(int) cancel the pending first spawn.
        StartDelayCorutine = StartCoroutine(ShowTimeFastTravel(savedWave));
        // The timer calls EndOfTimeMode when it runs out; thresholds and cards add to its Timer
        // value.
        gameController.inGameTimer.Init(90, gameController.TimeText);
        gameController.inGameTimer.StartTimer(gameController.EndOfTimeMode);
    }

    /// <summary>
    /// Keys C and V add or remove 20 seconds on the running timer.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            gameController.inGameTimer.Timer += 20;
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            gameController.inGameTimer.Timer -= 20;
        }
    }

    public int CurrentWave = 1;

    IEnumerator SpawnNextWaveCorutine()
    {
        // Waits until no units are left on the map before switching levels.
        if (gameController.GetUnitsCountOnMap() > 0)
        {
            _waitEndUnits = true;
            yield return new WaitUntil(() => gameController.GetUnitsCountOnMap() <= 0);
            _waitEndUnits = false;
        }
        if (gameController.CurrentTrindunInvite)
        {
            gameController.CurrentTrindunInvite.gameObject.SetActive(false);
        }
        gameController.TrindunUi.SetActive(false);
        yield return new WaitForSeconds(timeBeforeClear);
        Resources.UnloadUnusedAssets();
        // ChangeBackground must run before the wave data is fetched. It reloads currentLevelData
        // for the new levelID and sets Waves.CurrentUsedWaveId from _subWaveCount, which
        // SpawnNextWave has reset to 0.
        ChangeBackground();
        Debug.Log("CURRENT LEVEL ID  = " + levelID);
        var currWave = ChangeWaveDataAfterRestart();
        Debug.Log("CURRENT LEVEL ID aafter restart now pls  = " + levelID);
        _subWaveCount++;
        wavesCounter++;
        yield return new WaitForSeconds(0);
        gameController.goopAnim.Play("Idle", PlayMode.StopAll);
        if (gameController.ObjectsTutorial != null)
        {
            gameController.ObjectsTutorial();
        }
        gameController.spawn = true;
        gameController.cutscene = false;
        UIManager.Instance.SetUnityUIActive(true);
        // Only one spawn coroutine runs at a time, so any previous one is stopped before the new
        // wave starts.
        if (spawnWave.SpawnCoroutine != null)
        {
            StopCoroutine(spawnWave.SpawnCoroutine);
        }
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(currWave, gameController, EnemyStats.Instance.GetAllUnitsStats(currWave.EnemyLvl, currWave.WorldType)));
    }

    /// <summary>
    /// Fetches the current wave, adds the restart bonuses and caps EnemyLvl at 10 and
    /// waveComplexity at 14. For example, EnemyLvl 7 with a bonus of 5 becomes 10.
    /// </summary>
    Wave ChangeWaveDataAfterRestart()
    {
        var waveData = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);

        waveData.EnemyLvl += currentLvlUpByRestart;
        waveData.waveComplexity += currentComplexityByrestart;
        if (waveData.EnemyLvl > 10)
        {
            waveData.EnemyLvl = 10;
        }
        if (waveData.waveComplexity > 14)
        {
            waveData.waveComplexity = 14;
        }

        // After the first wrap, each spawned wave, sub-waves included, pays 0.1 more than the one
        // before. From a base of 1.5 the next waves get 1.6, then 1.7.
        if(isLastTenlevelrestart)
        {
            currentMultiplierByRestart += 0.1f;
            currentLevelData.WaveRewardMultiplier = currentMultiplierByRestart;
        }

        Debug.Log("Level ID = " + currentLevelData.id + "\nsavedwave.ID = " + waveData.id + "\nsavedwave.EnemyLvl = " + waveData.EnemyLvl + "\nsavedwave.waveComplexity = " + waveData.waveComplexity
            + "\ncurrentLevelData.WaveRewardMultiplier = " + currentLevelData.WaveRewardMultiplier);

        return waveData;
    }

    /// <summary>
    /// Runs for each wave step. It first tops up the timer when the kill counter TimeModeCounter
    /// has reached zero, then either advances the level or spawns the next sub-wave.
    /// </summary>
    public void SpawnNextWave()
    {
        if (gameController.TimeModeCounter == 0)
        {
            // Uses the table entry for this step while one exists.
            if (EnemyStats.Instance.TimeModeStats.ContainsKey(gameController.timeParamsCounter))
            {
                lastIndex = gameController.timeParamsCounter;
                gameController.TimeModeCounter = EnemyStats.Instance.TimeModeStats[gameController.timeParamsCounter].Kills;
                gameController.inGameTimer.Timer += EnemyStats.Instance.TimeModeStats[gameController.timeParamsCounter].Time;
                gameController.AddTimeText.text = PlayerData.Instance.GetLocalization("579") + " +" + EnemyStats.Instance.TimeModeStats[gameController.timeParamsCounter].Time;
                gameController.AddTimeText.color = new Color32(133, 255, 084, 255);
                gameController.StartCoroutine(gameController.AddTimeAnimation());
            }
            else
            {
                // Past the table, thresholds are extrapolated from the last entry. With last Kills
                // 50 and a kill step of 10, the next targets are 60, then 70, as TIME_MODE_ETAP
                // climbs; added time grows the same way.
                gameController.TimeModeCounter = EnemyStats.Instance.TimeModeStats[lastIndex].Kills + EnemyStats.KILL_STEP_IN_TIME_MODE * TIME_MODE_ETAP;
                gameController.inGameTimer.Timer += EnemyStats.Instance.TimeModeStats[lastIndex].Time + EnemyStats.TIME_STEP_IN_TIME_MODE * TIME_MODE_ETAP;
                gameController.AddTimeText.text = PlayerData.Instance.GetLocalization("579") + " +" + (EnemyStats.Instance.TimeModeStats[lastIndex].Time + EnemyStats.TIME_STEP_IN_TIME_MODE * TIME_MODE_ETAP);
                gameController.AddTimeText.color = new Color32(133, 255, 084, 255);
                gameController.StartCoroutine(gameController.AddTimeAnimation());
                TIME_MODE_ETAP++;
            }
            gameController.timeParamsCounter++;
        }
        // Nothing more happens until SpawnWave reports the current wave as fully spawned.
        if (!spawnWave.isWaveSpawned)
            return;
        if (gameController.TimeModeEnemyCounter == 0)
        {
            levelID++;
            CurrentWave++;
            _subWaveCount = 0;

            // Past the final level, the id wraps to START_LEVEL_TIMEMODE and the restart bonuses
            // rise. Each bonus grows only while below its cap, and ChangeWaveDataAfterRestart
            // clamps any overshoot.
            if (levelID > EnemyStats.END_LEVEL_TIMEMODE)
            {
                if (currentLvlUpByRestart < 10)
                {
                    currentLvlUpByRestart += EnemyStats.LEVEL_INCREASER_AFTER_RESTART;
                }
                if(currentComplexityByrestart < 14)
                {
                    currentComplexityByrestart += EnemyStats.COMPLEXITY_AFTER_RESTART;
                }
                if(isLastTenlevelrestart == false)
                {
                    // The base multiplier is taken once, from the level just finished, before the
                    // wrap.
                    currentMultiplierByRestart = currentLevelData.WaveRewardMultiplier;
                }
                levelID = EnemyStats.START_LEVEL_TIMEMODE;
                _subWaveCount = 0;
                isLastTenlevelrestart = true;
            }
            // NeedToKill comes from the data the levelID setter has just loaded.
            gameController.TimeModeEnemyCounter = TimeModeLevels.CurrentTimeLevelData.NeedToKill;

            StartCoroutine(SpawnNextWaveCorutine());
        }
        else
        {
            // Sub-waves cycle through WavesToRandom, wrapping to the first entry after the last.
            if (_subWaveCount > currentLevelData.WavesToRandom.Count - 1)
            {
                Debug.Log("Array ends");
                _subWaveCount = 0;
            }

            Waves.CurrentUsedWaveId = currentLevelData.WavesToRandom[_subWaveCount].Wave;
            var backLvl = ChangeWaveDataAfterRestart();
            _subWaveCount++;

            if (spawnWave.SpawnCoroutine != null)
            {
                StopCoroutine(spawnWave.SpawnCoroutine);
            }
            spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(backLvl, gameController, EnemyStats.Instance.GetAllUnitsStats(backLvl.EnemyLvl, backLvl.WorldType)));
        }
    }
    /// <summary>
    /// Delay after the map is clear before the next level's setup begins.
    /// </summary>
    [SerializeField] public float timeBeforeClear = 2f;
    [SerializeField] public float timeAfterClear = 2f;

    public string goopaloCutsceneAnim = "Walk";

    


    /// <summary>
    /// Prepares the next level. It updates the wave counter UI, resets the enemy counter, picks a
    /// random world from the survival pool for PlayerData.SurvivalType and reloads currentLevelData
    /// for levelID. The pool must not be empty, because element 0 is read even when count is 0.
    /// </summary>
    void ChangeBackground()
    {
        gameController.WaveCountUi.text = CurrentWave.ToString();
        gameController.TimeModeEnemyCounter = TimeModeLevels.CurrentTimeLevelData.NeedToKill;
        List<StoryLevelData> worldTypes = new List<StoryLevelData>(StoryModeLevels.Instance.GetSurvivalPool(PlayerData.Instance.SurvivalType));
        var count = worldTypes.Count;
        var worldData = worldTypes[UnityEngine.Random.Range(0, count)];
        PlayerData.Instance.CurrentWorld = worldData.WorldType;
        currentLevelData = TimeModeLevels.GetLevelData(levelID);
        _wavesCount = currentLevelData.WavesToRandom.Count;
        // Uses _subWaveCount, which is 0 on every path that reaches here, so the level starts at
        // its first wave.
        Waves.CurrentUsedWaveId = currentLevelData.WavesToRandom[_subWaveCount].Wave;
        Wave kills = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
    }

    public void SpawnNextWave(int id)
    {

    }

    /// <summary>
    /// Stops every coroutine of this controller, including the pending first spawn and the level
    /// transition, and every coroutine of SpawnWave.
    /// </summary>
    public void StopSpawning()
    {
        StopAllCoroutines();
        spawnWave.StopAllCoroutines();
    }


    #region FastTravel

    List<TimeSkip> _cards;
    /// <summary>
    /// Collects the TimeSkip cards under the fast-travel holder in hierarchy order. At least one
    /// must exist, since the first is read for the log.
    /// </summary>
    void GetSkipWaveCards()
    {
        Debug.Log("ASSSSSSSSSSSSS1111111111SSSSSSSSSSSSSSSSSSSSSS");
        _cards = new List<TimeSkip>(gameController.TimeFastTravelButtonsHolder.GetComponentsInChildren<TimeSkip>());
        Debug.Log(_cards[0].gameObject.name);
    }
    /// <summary>
    /// Card i takes its added time, price, unlock state and locked text from index i of the
    /// matching arrays, so each array needs at least as many entries as there are cards.
    /// </summary>
    void InitTimeTravelCards()
    {
        // A bought flag stays true only if the matching entry in TimeFastTravels is also true.
        if (PlayerData.TimeFirstFastTravelIsUnlockBought == true)
        {
            PlayerData.TimeFirstFastTravelIsUnlockBought = PlayerData.TimeFastTravels[0];
        }
        if (PlayerData.TimeSecondFastTravelIsUnlockBought == true)
        {
            PlayerData.TimeSecondFastTravelIsUnlockBought = PlayerData.TimeFastTravels[1];
        }
        Debug.Log("ASSSS2222222222SSSSSSSSS1111111111SSSSSSSSSSSSSSSSSSSSSS");
        for (int i = 0; i < _cards.Count; i++)
        {
            _cards[i].addTime = TimeModeLevels.TimeToAdd[i];
            _cards[i].Cost = PricesModel.Instance.TimeAddTime[i];
            TimeButtonInit(_cards[i].Button, i);
            _cards[i].Init();
            Debug.Log("ASSSSSSSSSS");
            // A locked card gets a disabled button, the closed look and a localized text showing
            // MobsForSkip[i].
            if (PlayerData.TimeFastTravels[i] == false)
            {
                _cards[i].Button.enabled = false;
                _cards[i].open.SetActive(false);
                _cards[i].close.SetActive(true);
                _cards[i].SetSpriteLockColor();
                _cards[i].closeText.text = string.Format(PlayerData.Instance.GetLocalization("561"), TimeModeLevels.MobsForSkip[i]);
                Debug.Log("ASSSSSSSSSS");
            }
            _cards[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// tk2dButton sends the named message to the target object, which reaches the public methods
    /// below. Only indices 0 and 1 are wired; any other index only logs an error.
    /// </summary>
    void TimeButtonInit(tk2dButton button, int index)
    {
        switch (index)
        {
            case 0:
                button.targetObject = gameObject;
                button.messageName = "SpawnFirstTimeCard";
                break;
            case 1:
                button.targetObject = gameObject;
                button.messageName = "SpawnSecondTimeCard";
                break;
            default:
                Debug.LogError("for " + index + "index button action did`n setted");
                break;
        }
    }

    /// <summary>
    /// Charges TimeAddTime[0] acorns. On success it adds TimeToAdd[0] seconds, hides both cards and
    /// clears the first unlock flag unless the unlock was bought; otherwise it opens the money
    /// prompt.
    /// </summary>
    public void SpawnFirstTimeCard()
    {
        if (PlayerData.Instance.UseAccorn(PricesModel.Instance.TimeAddTime[0]))
        {
            gameController.SurvivalFastTravelButtonsHolder.SetActive(false);
            gameController.inGameTimer.Timer += TimeModeLevels.TimeToAdd[0];
            _cards[0].gameObject.SetActive(false);
            _cards[1].gameObject.SetActive(false);
            if (PlayerData.TimeFirstFastTravelIsUnlockBought == false)
            {
                PlayerData.TimeFirstFastTravelIsUnlock = false;
            }
        }
        else
        {
            NotEnoughtMoney();
        }
    }
    /// <summary>
    /// Same as the first card, using index 1 and the second unlock flags.
    /// </summary>
    public void SpawnSecondTimeCard()
    {
        if (PlayerData.Instance.UseAccorn(PricesModel.Instance.TimeAddTime[1]))
        {
            gameController.SurvivalFastTravelButtonsHolder.SetActive(false);
            gameController.inGameTimer.Timer += TimeModeLevels.TimeToAdd[1];
            _cards[0].gameObject.SetActive(false);
            _cards[1].gameObject.SetActive(false);
            if (PlayerData.TimeSecondFastTravelIsUnlockBought == false)
            {
                PlayerData.TimeSecondFastTravelIsUnlock = false;
            }
        }
        else
        {
            NotEnoughtMoney();
        }
    }
    /// <summary>
    /// Pauses the game and shows a not-enough-money window. Closing it unpauses; OK opens the shop
    /// on its specials tab and unpauses when the shop closes.
    /// </summary>
    void NotEnoughtMoney()
    {
        UIManager.Instance.Pause();
        PlayerData.Instance.MoneyNotificationCount++;
        Debug.Log(gameController.notificationController);
        gameController.notificationController.CreateNotificationWindow(() =>
        {
            Debug.Log("CLOSE!");
            UIManager.Instance.CurrentOpenedWindow = null;
            UIManager.Instance.UnPause();
        }, () =>
        {
            UIManager.Instance.Shop.gameObject.SetActive(true);
            UIManager.Instance.Shop.ChangeMenuToSpecials();
            UIManager.Instance.Shop.OnCloseShop += UIManager.Instance.UnPause;
            Debug.Log("OK!");
        }, null).SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0, 0.7f, 0), new Vector3(1.5f, 1.5f, 1f), Color.white, "VerySmallCointsPack", "MainMenuCollection")
            .SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)
            .SetWindow(new Vector3(0, 0, -3), new Vector3(1.5f, 1.5f, 1.5f))
            .ShowWindow(true)
            .SetCloseButton()
            .SetOkButton(new Vector3(0f, -2.6f, -0.001f), new Vector3(1.4f, 1f, 1f))
            .SetOKText(PlayerData.Instance.GetLocalization("4"), false, TextAnchor.MiddleCenter)
            .SetTitleAndText(PlayerData.Instance.GetLocalization("105"), PlayerData.Instance.GetLocalization("106"), TextAnchor.MiddleCenter);
    }
    /// <summary>
    /// Pauses and shows the time bonus explanation. Only its OK callback unpauses and sets
    /// TimeBonusShowed, which keeps ShowTimeFastTravel from showing it again.
    /// </summary>
    void TimeModeTutor()
    {
        UIManager.Instance.Pause();
        Debug.Log(gameController.notificationController);
        gameController.notificationController.CreateNotificationWindow(() =>
        {
            Debug.Log("CLOSE!");
        }, () =>
        {
            UIManager.Instance.CurrentOpenedWindow = null;
            UIManager.Instance.UnPause();
            PlayerData.Instance.TimeBonusShowed = true;
            Debug.Log("OK!");
        }, null).SetBackground(Vector3.zero, new Vector3(1.12f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
            .SetImage(new Vector3(0, 0.7f, 0), new Vector3(1.5f, 1.5f, 1f), Color.white, "ShineAnim01", "BoostersV2Collection")
            .SetImageLayer(19)
            .SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)
            .SetWindow(new Vector3(0, 0, -3), new Vector3(1.5f, 1.5f, 1.5f))
            .ShowWindow(true)
            .SetOkButton(new Vector3(0f, -2.6f, -0.001f), new Vector3(1.4f, 1f, 1f))
            .SetTitle(PlayerData.Instance.GetLocalization("579"), new Vector3(0f, 2.86f, 0f), new Vector3(0.75f, 0.75f, 1f), TextAnchor.MiddleCenter)
            .SetThirdText("(" + TimeModeLevels.MobsForSkip[0] + ")", new Vector3(0, 0.6f, 0), new Vector3(1f, 1f, 1f), (Color32)Color.white)
            .SetTeller(new Vector3(6f, -1f, 0f), new Vector3(-0.8f, 0.8f, 0.8f), Color.white, "Трындун(Sad)", "SpikersCollection")
            .SetText(PlayerData.Instance.GetLocalization("580"), new Vector3(0f, -1.52f, 0), new Vector3(0.5f, 0.5f, 0.5f), TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// Waits while the holder's Animation is playing, then hides the cards and spawns the wave
    /// passed in by Init.
    /// </summary>
    IEnumerator ShowTimeFastTravel(Wave kills)
    {
        yield return new WaitWhile(
            () => gameController.TimeFastTravelButtonsHolder.GetComponent<Animation>().isPlaying);
        gameController.TimeFastTravelButtonsHolder.SetActive(false);
        if (spawnWave.SpawnCoroutine != null)
        {
            StopCoroutine(spawnWave.SpawnCoroutine);
        }
        if (PlayerData.Instance.TimeBonusShowed == false)
        {
            TimeModeTutor();
        }
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(kills, gameController, EnemyStats.Instance.GetAllUnitsStats(kills.EnemyLvl, kills.WorldType)));
    }
    #endregion

    [SerializeField]
    public Dictionary<UnitType, Stats> allUnitsStats = new Dictionary<UnitType, Stats>();

    [SerializeField]
    public TimeLevelData currentLevelData = new TimeLevelData();
    public SpawnWave spawnWave;

    /// <summary>
    /// Index of the next entry to spawn from currentLevelData.WavesToRandom.
    /// </summary>
    private int _subWaveCount;
    public int wavesToText;
    private bool _waitEndUnits;
    private int _wavesCount;
    private Coroutine StartDelayCorutine;
    /// <summary>
    /// Jumps straight to the given level. It cancels the first spawn if ShowTimeFastTravel is still
    /// waiting, then runs the normal transition from the level's first wave.
    /// </summary>
    void SpawnWave(int wave)
    {
        if (StartDelayCorutine != null)
        {
            StopCoroutine(StartDelayCorutine);
        }
        levelID = wave;
        _subWaveCount = 0;
        StartCoroutine(SpawnNextWaveCorutine());
    }
}
