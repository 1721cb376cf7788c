/*
 * Runs survival mode. Each level is a list of sub-waves (WavesToRandom), and kills are counted
 * down in gameController.ReverseCounter. SpawnNextWave either spawns the next sub-wave or, once
 * that counter is zero, moves to the next level through a transition coroutine. That coroutine
 * waits for the map to clear, changes the background and spawns the first sub-wave. Past
 * EnemyStats.END_LEVEL the level wraps to START_LEVEL. The restart bonuses then build up and
 * ChangeWaveDataAfterRestart adds them to every wave it builds. Init shows paid fast-travel cards
 * that can jump ahead before the first wave starts. Waves.CurrentUsedWaveId must be set before
 * each ChangeWaveDataAfterRestart call, because that method reads the wave by this id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurvivalModeController : MonoBehaviour, IGameModeController
{
    /// <summary>
    /// Restart bonuses added to each built wave's EnemyLvl and waveComplexity. They grow when the
    /// level wraps past END_LEVEL or when a fast travel jumps past ten levels.
    /// </summary>
    private int currentLvlUpByRestart = 0;
    private int currentComplexityByrestart = 0;
    private float currentMultiplierByRestart;
    /// <summary>
    /// Once true, every wave built adds 0.1 to the reward multiplier. Nothing in this class resets
    /// it to false.
    /// </summary>
    private bool isLastTenlevelrestart;

    private Dictionary<UnitType, Stats> allStats;
    private GameController gameController;

    /// <summary>
    /// The setter also refreshes the static CurrentSurvivalLevelData. ChangeBackground reads
    /// NeedToKill from it, so levelID must be set before that call.
    /// </summary>
    public int levelID
    {
        get { return _levelId; }
        set
        {
            _levelId = value;
            SurvivalModeLevels.CurrentSurvivalLevelData = SurvivalModeLevels.GetLevelData(_levelId);
        }
    }

    public int CurrentWave = 1;
    public SurvivalLevelData currentLevelData = new SurvivalLevelData();
    public Dictionary<UnitType, Stats> allUnitsStats = new Dictionary<UnitType, Stats>();
    /// <summary>
    /// Index into currentLevelData.WavesToRandom of the next sub-wave to spawn. It is reset to 0 on
    /// every level change.
    /// </summary>
    private int _subWaveCount = 0;

    private int wavesCounter = 1;

    public float timeBeforeClear = 2f;
    public float timeAfterClear = 2;
    public int wavesToText;
    public SpawnWave spawnWave;
    private bool _waitEndUnits = false;
    private int _wavesCount = 0;

    private int DIFFERENCE_BETWEEN_END_AND_START_LVL = 10;
    /// <summary>
    /// Read once from level 10's data when the component is created. JumpToSomeLevel adds it to the
    /// multiplier for jumps that skip whole ten-level passes.
    /// </summary>
    private float MULTIPLIER_AFTER_END_LEVEL = SurvivalModeLevels.GetLevelData(10).WaveRewardMultiplier;

    public string goopaloCutsceneAnim = "Walk";

    private int _levelId = 1;

    public void Init(GameController _gc)
    {
        gameController = _gc;
        currentLevelData = SurvivalModeLevels.GetLevelData(levelID);

        _wavesCount = currentLevelData.WavesToRandom.Count;

        // Sub-wave 0 is used here, so the counter below becomes 1 and the next SpawnNextWave
        // continues from index 1.
        Waves.CurrentUsedWaveId = currentLevelData.WavesToRandom[0].Wave;
        Wave firstWave = ChangeWaveDataAfterRestart();

        gameController.LoadAssets(Waves.Instance.GetLevelAssets(currentLevelData.WavesToRandom));

        _subWaveCount++;

        gameController.WaveCountUi.text = CurrentWave.ToString();
        GetSkipWaveCards();
        InitFastTravelCards();

        gameController.SurvivalFastTravelButtonsHolder.SetActive(true);

        // The handle is kept so that SpawnWave can cancel this delayed first spawn if a
        // fast-travel jump happens while the cards are still shown.
        StartDelayCorutine = StartCoroutine(ShowFastTravel(firstWave));
    }

    private IEnumerator SpawnNextWaveCorutine()
    {
        // A level change waits until no units remain on the map. _waitEndUnits marks that waiting
        // phase.
        if (gameController.GetUnitsCountOnMap() > 0)
        {
            _waitEndUnits = true;
            yield return new WaitUntil(() => gameController.GetUnitsCountOnMap() <= 0);
            _waitEndUnits = false;
        }

        gameController.cutscene = true;
        gameController.goopAnim.Play(goopaloCutsceneAnim);
        gameController.WaveAnim.Play();
        // The parallax component sits four parents above the goop animation. Its MAX_ANGLE is
        // lowered to 0.1 for the cutscene, and the saved value is restored after the wait below.
        var paralax = gameController.goopAnim.transform.parent.parent.parent.parent.GetComponent<parallax>();
        var MAX_ANGLE = paralax.MAX_ANGLE;
        paralax.MAX_ANGLE = 0.1f;

        gameController.mainCameraAnim.Play("MainCameraZoomIn");
        gameController.spawn = false;
        UIManager.Instance.SetUnityUIActive(false);
        // The bool cast uses Unity's object-existence check, so an invite that was destroyed is
        // skipped.
        if ((bool)gameController.CurrentTrindunInvite)
        {
            gameController.CurrentTrindunInvite.gameObject.SetActive(false);
        }
        gameController.TrindunUi.SetActive(false);

        yield return new WaitForSeconds(timeBeforeClear);

        gameController.ClearBetweenWaves();
        // Unloading comes after ClearBetweenWaves, so assets used only by the cleared wave can be
        // released.
        Resources.UnloadUnusedAssets();

        ChangeBackground();

        // ChangeBackground has just set CurrentUsedWaveId from _subWaveCount. That index is 0 on
        // every path into this coroutine, so sub-wave 0 is built here and the counter then moves
        // to 1.
        Wave currWave = ChangeWaveDataAfterRestart();

        _subWaveCount++;
        wavesCounter++;

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(1.5f);
        gameController.goopAnim.Play("Idle", PlayMode.StopAll);
        paralax.MAX_ANGLE = MAX_ANGLE;
        if (gameController.ObjectsTutorial != null)
            gameController.ObjectsTutorial();
        gameController.spawn = true;
        gameController.cutscene = false;
        UIManager.Instance.SetUnityUIActive(true);
        // The previous spawn coroutine is stopped first, so two Spawn routines never drive
        // spawnWave at the same time.
        if (spawnWave.SpawnCoroutine != null)
            StopCoroutine(spawnWave.SpawnCoroutine);
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(currWave, gameController, EnemyStats.Instance.GetAllUnitsStats(currWave.EnemyLvl, currWave.WorldType)));
    }

    /// <summary>
    /// Sets up the new level. It picks a random background from the survival pool for the player's
    /// SurvivalType and sets CurrentWorld from it. It then reloads the level data, resets the kill
    /// counter, loads wave assets and spawns the environment.
    /// </summary>
    private void ChangeBackground()
    {
        gameController.WaveCountUi.text = CurrentWave.ToString();
        // SpawnNextWave compares this counter with zero to decide when the level is finished.
        gameController.ReverseCounter = SurvivalModeLevels.CurrentSurvivalLevelData.NeedToKill;

        List<StoryLevelData> bgDatas = new List<StoryLevelData>(StoryModeLevels.Instance.GetSurvivalPool(PlayerData.Instance.SurvivalType));

        StoryLevelData NextBgDatas = bgDatas[UnityEngine.Random.Range(0, bgDatas.Count)];

        Debug.Log("Randomed background lvl = " + NextBgDatas.id);

        PlayerData.Instance.CurrentWorld = NextBgDatas.WorldType;

        currentLevelData = SurvivalModeLevels.GetLevelData(levelID);

        Debug.Log("levelID  = " + SurvivalModeLevels.CurrentSurvivalLevelData.id);

        _wavesCount = currentLevelData.WavesToRandom.Count;

        Waves.CurrentUsedWaveId = currentLevelData.WavesToRandom[_subWaveCount].Wave;
        Wave currWave = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);


        gameController.LoadAssets(Waves.Instance.GetLevelAssets(currentLevelData.WavesToRandom));

        gameController.spawnEnvironment.Spawn(NextBgDatas.id, Waves.CurrentUsedWaveId);

        if (PlayerData.Instance.CurrentWorld.Equals(WorldType.WaterWorld))
        {
            gameController.SetWaterLvl();
        }
    }

    List<SkipWaveCard> _cards;

    void GetSkipWaveCards()
    {
        // The list keeps child order. Card i is matched by index with JumpLvls[i],
        // SkipSurvivalWaves[i] and FastTravels[i].
        _cards = new List<SkipWaveCard>(gameController.SurvivalFastTravelButtonsHolder.GetComponentsInChildren<SkipWaveCard>());
    }

    void InitFastTravelCards()
    {

        // The bought flags stay true only while the matching FastTravels entry is true. If that
        // entry is false, the flag is cleared.
        if (PlayerData.SurvivalFirstFastTravelIsUnlockBought)
        {
            PlayerData.SurvivalFirstFastTravelIsUnlockBought = PlayerData.FastTravels[0];
        }

        if (PlayerData.SurvivalSecondFastTravelIsUnlockBought)
        {
            PlayerData.SurvivalSecondFastTravelIsUnlockBought = PlayerData.FastTravels[1];
        }

        // JumpLvls, SkipSurvivalWaves and FastTravels need at least as many entries as there are
        // cards, or the indexing fails.
        for (int i = 0; i < _cards.Count; i++)
        {
            _cards[i].TravelTolvl = SurvivalModeLevels.JumpLvls[i];
            _cards[i].Cost = PricesModel.Instance.SkipSurvivalWaves[i];

            FastTravelButtonInit(_cards[i].Button, i);
            _cards[i].Init();
            // A locked card gets its button disabled and its closed visuals shown. Its text is the
            // localized string "549" formatted with the target level.
            if (!PlayerData.FastTravels[i])
            {
                _cards[i].Button.enabled = false;
                _cards[i].open.SetActive(false);
                _cards[i].close.SetActive(true);
                _cards[i].SetSpriteLockColor();
                _cards[i].closeText.text = string.Format(PlayerData.Instance.GetLocalization("549"), _cards[i].TravelTolvl);
            }
            _cards[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The tk2dButton sends messageName to targetObject. Only indices 0 and 1 are given an action;
    /// any other card only logs an error.
    /// </summary>
    void FastTravelButtonInit(tk2dButton button, int index)
    {
        switch (index)
        {
            case 0:
                button.targetObject = this.gameObject;
                button.messageName = "SpawnFirstJumpWave";
                break;
            case 1:
                button.targetObject = this.gameObject;
                button.messageName = "SpawnSecondJumpWave";
                break;
            default:
                Debug.LogError("for " + index + "index button action did`n setted");
                break;
        }
    }

    public void SpawnFirstJumpWave()
    {

        // UseAccorn returns true when the price was paid. Only then are the cards hidden and the
        // jump performed.
        if (PlayerData.Instance.UseAccorn(PricesModel.Instance.SkipSurvivalWaves[0]))
        {
            gameController.SurvivalFastTravelButtonsHolder.SetActive(false);
            JumpToSomeLevel(SurvivalModeLevels.JumpLvls[0]);
            // Unless the unlock was bought, the card's unlock is spent after one use.
            if (!PlayerData.SurvivalFirstFastTravelIsUnlockBought)
            {
                PlayerData.SurvivalFirstFastTravelIsUnlock = false;
            }
            gameController.GoogleAnalytics().LogEvent(new EventHitBuilder()
                .SetEventCategory("Booster")
                .SetEventAction("Bought")
                .SetEventLabel("Skiped_" + SurvivalModeLevels.JumpLvls[0] + "_Waves"));
        }
        else
        {
            NotEnoughtMoney();
        }

    }

    public void JumpToSomeLevel(int level)
    {
        // Level 25 gives passes = 2. Both bonuses then grow by 4, and the multiplier grows by
        // MULTIPLIER_AFTER_END_LEVEL + 0.2. Targets up to 10 give 0, so no bonus is added.
        int passes = FindIncreaserOfLevelUpByRestart(level);
        if (passes != 0)
        {
            currentLvlUpByRestart += (passes * 2);
            currentComplexityByrestart += (passes * 2);
            currentMultiplierByRestart += MULTIPLIER_AFTER_END_LEVEL + (0.1f * passes);
            isLastTenlevelrestart = true;
        }
        Debug.Log("level increaser = " + passes);

        // The jump target is mapped back into the level table by whole passes of ten. For example,
        // level 25 gives passes = 2 and levelID 5, while CurrentWave shows 25.
        levelID = level - (DIFFERENCE_BETWEEN_END_AND_START_LVL * passes);

        Debug.Log("level id after jump" + levelID);
        // CurrentWave keeps the absolute level shown to the player, while levelID points into the
        // level table.
        CurrentWave = level;

        SpawnWave(levelID);
    }

    /// <summary>
    /// Counts how many ten-level passes to subtract so that the remainder falls within ten. Level
    /// 25: incr 1 leaves 15, which is over 10, so incr 1 becomes 2; incr 2 leaves 5, so it returns
    /// 2. Level 5 leaves -5, so it returns 0. The counter stops the loop after nine steps, so any
    /// level above 100 returns 10.
    /// </summary>
    int FindIncreaserOfLevelUpByRestart(int level)
    {
        int counter = 0;
        int incr = 1;
        int remainingLevels = 0;
        bool done = false;
        while (!done)
        {
            counter++;
            if(counter == 10)
            {
                Debug.Log("break by counter");
                break;
            }
            remainingLevels = level - (DIFFERENCE_BETWEEN_END_AND_START_LVL * incr);
            if(remainingLevels <= DIFFERENCE_BETWEEN_END_AND_START_LVL)
            {
                if(remainingLevels < 0)
                {
                    incr = 0;
                }
                done = true;
            }
            else
            {
                incr++;
            }
        }

        return incr;
    }

    public void SpawnSecondJumpWave()
    {
        if (PlayerData.Instance.UseAccorn(PricesModel.Instance.SkipSurvivalWaves[1]))
        {
            gameController.SurvivalFastTravelButtonsHolder.SetActive(false);
            JumpToSomeLevel(SurvivalModeLevels.JumpLvls[1]);
            if (!PlayerData.SurvivalSecondFastTravelIsUnlockBought)
            {
                PlayerData.SurvivalSecondFastTravelIsUnlock = false;
            }
            gameController.GoogleAnalytics().LogEvent(new EventHitBuilder()
                .SetEventCategory("Booster")
                .SetEventAction("Bought")
                .SetEventLabel("Skiped_" + SurvivalModeLevels.JumpLvls[1] + "_Waves"));
        }
        else
        {
            NotEnoughtMoney();
        }

    }

    void NotEnoughtMoney()
    {
        // The flag is cleared first, so each conditional below picks its acorn branch: the small
        // acorns pack image and text "591".
        PlayerData.Instance.IsNotEnoughCoins = false;
        UIManager.Instance.Pause();
        PlayerData.Instance.MoneyNotificationCount += 1;
        Debug.Log(gameController.notificationController);
        // The first callback (close) unpauses and clears the current window. The second (OK) opens
        // the shop's specials page and unpauses when the shop closes.
        gameController.notificationController.CreateNotificationWindow(
        () =>
        {
            Debug.Log("CLOSE!");
            UIManager.Instance.CurrentOpenedWindow = null;
            UIManager.Instance.UnPause();
        },
        () =>
        {
            UIManager.Instance.Shop.gameObject.SetActive(true);
            UIManager.Instance.Shop.ChangeMenuToSpecials();
            UIManager.Instance.Shop.OnCloseShop += UIManager.Instance.UnPause;
            Debug.Log("OK!");
        },
        null)
        .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
        .SetImage(new Vector3(0, 0.7f), new Vector3(1.5f, 1.5f, 1f), Color.white, (PlayerData.Instance.IsNotEnoughCoins) ? "VerySmallCointsPack" : "SmallAcornsPack", (PlayerData.Instance.IsNotEnoughCoins) ? "MainMenuCollection" : "NewUICollection")
        .SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)
        .SetWindow(new Vector3(0, 0, -3f), new Vector3(1.5f, 1.5f, 1.5f))
        .ShowWindow(true)
        .SetCloseButton()
        .SetOkButton(new Vector3(0f, -2.6f, -0.001f), new Vector3(1.4f, 1f, 1f))
        .SetOKText(PlayerData.Instance.GetLocalization("4"), false, TextAnchor.MiddleCenter)
        .SetTitleAndText(
            PlayerData.Instance.GetLocalization("105"),
            (PlayerData.Instance.IsNotEnoughCoins) ? PlayerData.Instance.GetLocalization("106") : PlayerData.Instance.GetLocalization("591")
            , TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// The fast-travel cards stay up only while the holder's Animation plays. After that the first
    /// wave built in Init is spawned.
    /// </summary>
    IEnumerator ShowFastTravel(Wave currWave)
    {
        yield return new WaitWhile(() => gameController.SurvivalFastTravelButtonsHolder.GetComponent<Animation>().isPlaying);
        gameController.SurvivalFastTravelButtonsHolder.SetActive(false);
        if (spawnWave.SpawnCoroutine != null)
            StopCoroutine(spawnWave.SpawnCoroutine);
        spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(currWave, gameController, EnemyStats.Instance.GetAllUnitsStats(currWave.EnemyLvl, currWave.WorldType)));
    }

    /// <summary>
    /// Cancelling the delayed start keeps the wave built in Init from spawning after a jump. The
    /// jump target then goes through the full transition coroutine.
    /// </summary>
    private void SpawnWave(int wave)
    {
        if(StartDelayCorutine != null)
            StopCoroutine(StartDelayCorutine);
        levelID = wave;
        _subWaveCount = 0;
        StartCoroutine(SpawnNextWaveCorutine());
    }

    private Coroutine StartDelayCorutine;

    /// <summary>
    /// Calls are ignored until spawnWave reports that the current wave has finished spawning.
    /// </summary>
    public void SpawnNextWave()
    {
        if (!spawnWave.isWaveSpawned)
            return;
        if (gameController.ReverseCounter == 0)
        {
            levelID++;
            CurrentWave++;
            _subWaveCount = 0;
            // Wrapping past END_LEVEL raises both restart bonuses by the EnemyStats steps while
            // they are below 10 and 14. ChangeWaveDataAfterRestart clamps the final values anyway.
            if (levelID > EnemyStats.END_LEVEL)
            {
                if (currentLvlUpByRestart < 10)
                {
                    currentLvlUpByRestart += EnemyStats.LEVEL_INCREASER_AFTER_RESTART;
                }
                if (currentComplexityByrestart < 14)
                {
                    currentComplexityByrestart += EnemyStats.COMPLEXITY_AFTER_RESTART;
                }
                // Only the first wrap seeds the multiplier from the current level's value. After
                // the flag is set, it grows by 0.1 per built wave.
                if (!isLastTenlevelrestart)
                {
                    currentMultiplierByRestart = currentLevelData.WaveRewardMultiplier;
                }



                levelID = EnemyStats.START_LEVEL;
                _subWaveCount = 0;
                isLastTenlevelrestart = true;
            }
            StartCoroutine(SpawnNextWaveCorutine());
        }
        else
        {
            // When every sub-wave in the list has been used, the index wraps to 0 and the list
            // repeats until the kill counter reaches zero.
            if (_subWaveCount > currentLevelData.WavesToRandom.Count - 1)
            {
                Debug.Log("Array ends");
                _subWaveCount = 0;
            }
            Waves.CurrentUsedWaveId = currentLevelData.WavesToRandom[_subWaveCount].Wave;
            Wave currWave = ChangeWaveDataAfterRestart();

            _subWaveCount++;

            if (spawnWave.SpawnCoroutine != null)
                StopCoroutine(spawnWave.SpawnCoroutine);
            spawnWave.SpawnCoroutine = StartCoroutine(spawnWave.Spawn(currWave, gameController, EnemyStats.Instance.GetAllUnitsStats(currWave.EnemyLvl, currWave.WorldType)));
        }
    }

    /// <summary>
    /// Builds the wave for CurrentUsedWaveId with the restart bonuses added and clamped. An
    /// EnemyLvl of 7 with a bonus of 4 gives 11, which is capped at 10. Complexity is capped at 14.
    /// After a restart, each call also raises the reward multiplier by 0.1 and writes it into
    /// currentLevelData.
    /// </summary>
    private Wave ChangeWaveDataAfterRestart()
    {
        Wave savedWave = Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
        savedWave.EnemyLvl += currentLvlUpByRestart;
        savedWave.waveComplexity += currentComplexityByrestart;
        if (savedWave.EnemyLvl > 10)
        {
            savedWave.EnemyLvl = 10;
        }
        if (savedWave.waveComplexity > 14)
        {
            savedWave.waveComplexity = 14;
        }

        if (isLastTenlevelrestart)
        {
            currentMultiplierByRestart += 0.1f;
            currentLevelData.WaveRewardMultiplier = currentMultiplierByRestart;
        }

        Debug.Log("savedwave.ID = " + savedWave.id +
            "\nsavedwave.EnemyLvl = " + savedWave.EnemyLvl +
            "\nsavedwave.waveComplexity = " + savedWave.waveComplexity +
            "\ncurrentLevelData.WaveRewardMultiplier = " + currentLevelData.WaveRewardMultiplier); ;

        return savedWave;
    }

    public void SpawnNextWave(int id)
    {
    }

    static Action sw;
    static Action sx;

    /// <summary>
    /// The transition, delayed-start and spawn coroutines were all started on this component, so
    /// the first call stops them. The second stops anything spawnWave runs itself.
    /// </summary>
    public void StopSpawning()
    {
        StopAllCoroutines();
        spawnWave.StopAllCoroutines();
    }
}
