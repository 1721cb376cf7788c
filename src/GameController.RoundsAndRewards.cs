using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DefaultNamespace;
using UnityEngine;

/// <summary>
/// The round itself: its start after the first touch, the creature's health and armour, the kill
/// count and score, and its end, won when a story level's kills are reached or lost after the last
/// chance.
/// </summary>
[RequireComponent(typeof(NotificationWindowController), typeof(NarrativeController), typeof(TutorialPopupController))]
[RequireComponent(typeof(GoopaloEmotions))]
public partial class GameController : MonoBehaviour, IGoogleAnalytics
{
    /// <summary>
    /// Stars come from the share of health left at the win: two thirds or more gives 3, a third or
    /// more gives 2, less gives 1. A round won after a revive gives 1.
    /// </summary>
    private const float THREE_STARS_HEALTH_SHARE = 2f / 3f;
    private const float TWO_STARS_HEALTH_SHARE = 1f / 3f;

    private bool _roundStarted;
    private bool _levelEnded;

    private void Awake()
    {
        // The scene's GameController object carries Unity's GameController tag; TutorialSimple
        // finds it by that tag.
        gameObject.tag = "GameController";
        notificationController = GetComponent<NotificationWindowController>();
        _randomVideo = new RandomVideo();
        _healsValueAnim = _healthText.GetComponent<Animation>();
        _lMaceCollider = _l_mace.GetComponent<CapsuleCollider2D>();
        _rMaceCollider = _r_mace.GetComponent<CapsuleCollider2D>();
        scoreAdding = 1;
        // What boosters and windows put up starts hidden.
        SetBlackAntiClickWindow = false;
        AddTimer.SetActive(false);
        shield.SetActive(false);
        fury.SetActive(false);
        _l_mace.SetActive(false);
        _r_mace.SetActive(false);
    }

    /// <summary>
    /// Touches reach the field only while this is on; supers and the round's end switch it off.
    /// </summary>
    public bool CanTap
    {
        get { return _canTap; }
        set { _canTap = value; }
    }

    /// <summary>
    /// Never below 0 and not capped above. While armour is on, the counter keeps showing the
    /// armour.
    /// </summary>
    public int GoopaloCurrentHealth
    {
        get { return _goopaloCurrentHealth; }
        set
        {
            _goopaloCurrentHealth = Mathf.Max(0, value);
            if (_goopaloCurrentArmor <= 0)
            {
                SetGoopaloHealthUi();
            }
        }
    }

    /// <summary>
    /// Armour takes whole hits and does not go below 0. When it runs out the suit comes off and the
    /// counter shows health again.
    /// </summary>
    public int GoopaloCurrentArmor
    {
        get { return _goopaloCurrentArmor; }
        set
        {
            _goopaloCurrentArmor = Mathf.Max(0, value);
            SetGoopaloArmorUi();
            if (_goopaloCurrentArmor <= 0 && isIronMan)
            {
                isIronMan = false;
                goopController.IronMan(false);
                SetGoopaloHealthUi();
            }
        }
    }

    /// <summary>
    /// In a story level, the kills still needed to pass it; units lower it as they die, and
    /// reaching 0 checks for the win. The other modes keep their own counters.
    /// </summary>
    public int NeedToKill
    {
        get { return needToKill; }
        set
        {
            int before = needToKill;
            needToKill = value;
            if (_playerData == null || _playerData.CurrentGameMode != GameModeType.StoryMode)
            {
                return;
            }
            // A story count stops at 0: a blast may kill more units than are left.
            needToKill = Mathf.Max(0, value);
            _killingCountUi.text = needToKill.ToString();
            // A death ends the round first; the revive checks for the win itself.
            if (before > 0 && needToKill <= 0 && !roundFinished)
            {
                CheckForWin();
            }
        }
    }

    /// <summary>
    /// True while the level's boss wave is still to come: reaching the kills then starts the boss
    /// wave instead of ending the level.
    /// </summary>
    public bool IsBossWave
    {
        get { return isBossWave; }
        set { isBossWave = value; }
    }

    /// <summary>
    /// The multiplier on every score gain: 1, or 3 while the score booster runs.
    /// </summary>
    public int ScoreAdding
    {
        get { return scoreAdding; }
        set { scoreAdding = value; }
    }

    public void AddScore(int points)
    {
        score += points * ScoreAdding;
        if (_playerData.CurrentGameMode == GameModeType.StoryMode)
        {
            _playerData.CurrentLevel.Score = score;
        }
        if (ScoreChanged != null)
        {
            ScoreChanged(score);
        }
    }

    /// <summary>
    /// Puts on the iron suit, or adds to it, with that much armour.
    /// </summary>
    public void FindArmor(int armor)
    {
        if (armor <= 0)
        {
            return;
        }
        if (!isIronMan)
        {
            isIronMan = true;
            goopController.IronMan(true);
            healthSprite.SetSprite("normal_hemlet");
            healthSprite.scale = new Vector3(0.7f, 0.7f, 1);
        }
        GoopaloCurrentArmor += armor;
    }

    /// <summary>
    /// The creature reels from a blow that does not cost it health: the field and the background
    /// shake as for a hit.
    /// </summary>
    public void GoopGotDamageAnimation()
    {
        ShakeDead();
        ShakeGround();
    }

    public void PlayGoopaloEmotionAnimation(string animName, string soundName)
    {
        StartCoroutine(DelayBeforeAnimation(animName, soundName));
    }

    /// <summary>
    /// Switches every background layer's parallax on or off as the saved setting says.
    /// </summary>
    public void SetParalaxSettings()
    {
        bool parallaxOn = ObscuredPrefs.GetInt("parallaxSettings") == 1;
        foreach (parallax layer in Parallaxs)
        {
            layer.enabled = parallaxOn;
        }
    }

    /// <summary>
    /// Runs once the player has touched the screen or 5 seconds have passed: the round is set up,
    /// the loading screen goes, the between-games ad plays if one is due, and then the round
    /// starts (after the level's opening dialogue, if it has one).
    /// </summary>
    private IEnumerator ShowVideo()
    {
        PrepareRound();
        loadingScreen.Hide();
        if (!SkipRandomVideo && _randomVideo.ShowIfDue())
        {
            GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Ads").SetEventAction("Shown").SetEventLabel("BetweenGames"));
            yield return null;
        }
        levelReady = true;
        if (_playerData.CurrentGameMode == GameModeType.StoryMode && _playerData.CurrentLevel.StarCount == 0)
        {
            // A level's opening dialogue plays until the level is first passed.
            NarrativeController.OnNarrativeEnd = () => StartSpawnUnits(0.5f);
            showNarrative = NarrativeController.CheckNarrativeForLvl(_playerData.CurrentLevel.LevelNumber);
            if (showNarrative)
            {
                yield break;
            }
            NarrativeController.OnNarrativeEnd = null;
        }
        StartSpawnUnits(0f);
    }

    /// <summary>
    /// Starts the round after delay seconds: touches and the booster buttons come on and the mode
    /// controller spawns its first wave. A round starts once; a new game starts a new one.
    /// </summary>
    public void StartSpawnUnits(float delay)
    {
        if (_roundStarted)
        {
            return;
        }
        _roundStarted = true;
        StartCoroutine(StartSpawnUnitsAfter(delay));
    }

    private IEnumerator StartSpawnUnitsAfter(float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        spawn = true;
        CanTap = true;
        UIManager.Instance.SetUnityUIActive(true);
        // The scenery's object tutorials (stones, defences, covers) show as the first wave comes,
        // as the survival and time modes show them at each new level.
        if (ObjectsTutorial != null)
        {
            ObjectsTutorial();
        }
        _gameModeController.Init(this);
        SpawnNextWave();
        if (_playerData.CurrentGameMode == GameModeType.StoryMode)
        {
            StartCoroutine(BaseTutorial());
        }
    }

    /// <summary>
    /// Fresh state for a round: full health, the armour held from the shop, no kills or score,
    /// and the counters of the current mode.
    /// </summary>
    private void PrepareRound()
    {
        _roundStarted = false;
        _levelEnded = false;
        isGameEnd = false;
        TimeBeforeShowWinScreen = 3;
        _killed = 0;
        killedWithCombo = 0;
        killedWithSuper = 0;
        score = 0;
        ScoreAdding = 1;
        tapCount = 0;
        swipeCount = 0;
        spawnedCount = 0;
        GoopaloCurrentHealth = _playerData.GetCurrentGoopaloHealth;
        BoosterData armor = BoostersModel.Instance.GetBoosterData(Booster.Armor);
        if (armor.IsUnlock && armor.CurentBoosterCount > 0)
        {
            FindArmor((int)armor.CurentBoosterCount - GoopaloCurrentArmor);
        }
        switch (_playerData.CurrentGameMode)
        {
            case GameModeType.StoryMode:
                IsBossWave = storyLevelData.bossWaveId != -1;
                NeedToKill = storyLevelData.killsAmount;
                _playerData.CurrentLevel.Score = 0;
                break;
            case GameModeType.SurvivalMode:
                NeedToKill = 0;
                ReverseCounter = survivalLevelData.NeedToKill;
                break;
            case GameModeType.TimeMode:
                NeedToKill = 0;
                timeParamsCounter = 1;
                TimeModeEnemyCounter = timeLevelData.NeedToKill;
                TimeModeCounter = EnemyStats.Instance.TimeModeStats[timeParamsCounter].Kills;
                break;
        }
    }

    /// <summary>
    /// Called when a story level's kills are reached: the boss wave comes next if the level has
    /// one; otherwise the creature celebrates and the level ends.
    /// </summary>
    public void CheckForWin()
    {
        if (_levelEnded || GoopaloCurrentHealth <= 0 || NeedToKill > 0 ||
            _playerData.CurrentGameMode != GameModeType.StoryMode)
        {
            return;
        }
        if (!IsBossWave)
        {
            GoopaloEmotions.SetNormalFace();
            PlayGoopaloEmotionAnimation(_playerData.GoopaloWinAnims[Random.Range(0, _playerData.GoopaloWinAnims.Length)], "Win");
        }
        EndLevel();
    }

    /// <summary>
    /// Ends a passed story level once: spawning and touches stop and the win is shown after
    /// TimeBeforeShowWinScreen. While the boss wave is still to come it starts that wave instead.
    /// </summary>
    public void EndLevel()
    {
        if (_levelEnded)
        {
            return;
        }
        if (IsBossWave)
        {
            IsBossWave = false;
            SpawnBossWave();
            return;
        }
        _levelEnded = true;
        isGameEnd = true;
        roundFinished = true;
        spawn = false;
        CanTap = false;
        _gameModeController.StopSpawning();
        if (_spawnCorutine != null)
        {
            StopCoroutine(_spawnCorutine);
        }
        UIManager.Instance.SetUnityUIActive(false);
        StartCoroutine(Win());
    }

    /// <summary>
    /// The boss wave's own units become what is left to kill.
    /// </summary>
    private void SpawnBossWave()
    {
        Wave bossWave = Waves.Instance.GetWaveData(storyLevelData.bossWaveId);
        NeedToKill = Waves.CalcAmount(bossWave);
        _gameModeController.SpawnNextWave(storyLevelData.bossWaveId);
    }

    /// <summary>
    /// Shows the result of a won round. A story level saves its stars (the best so far) and score,
    /// opens the next level and what its progress unlocks and pays the coins for the stars earned;
    /// a time round goes through EndOfTimeMode.
    /// </summary>
    public IEnumerator Win()
    {
        yield return new WaitForSeconds(TimeBeforeShowWinScreen);
        if (_playerData.CurrentGameMode == GameModeType.TimeMode)
        {
            EndOfTimeMode();
            yield break;
        }

        LevelModel level = _playerData.CurrentLevel;
        int stars = CountStars();
        int coins = CoinsForStars(stars);
        // A chapter ends on a level with a boss wave: its first win makes the chapter's reward due.
        if (storyLevelData.bossWaveId != -1 && level.StarCount == 0)
        {
            _playerData.IsChapterRewardShowed = false;
        }
        if (stars > level.StarCount)
        {
            level.StarCount = stars;
        }
        if (score > level.LevelScore)
        {
            level.LevelScore = score;
        }
        level.OpenNextLevel();
        // Progress opens the booster page from its level, each booster on its LvlToUnlock level,
        // time mode after level 8 and survival after level 30.
        BoostersModel.Instance.BoostersIsOpen |= level.LevelNumber >= BoostersModel.Instance.BoosterMenuUnlocklvl;
        foreach (BoosterData booster in BoostersModel.Instance.BoosterDatas.Values)
        {
            booster.IsUnlock |= booster.LvlToUnlock == level.LevelNumber;
        }
        _playerData.TimeModeLvlIsUnlock |= level.LevelNumber >= 8;
        PlayerData.SurvivalLvlIsUnlock |= level.LevelNumber >= 30;
        _playerData.AddCoins(coins);
        _playerData.UseEnergy(1);
        _playerData.GameCount++;
        CalculateWinRate('w');
        GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Story").SetEventAction(_playerData.CurrentWorld.ToString() + level.LevelNumber).SetEventLabel("Win").SetEventValue(stars));
        Adjust.TrackEvent("level_passed", level.LevelNumber);
        if (_playerData.GameCount % 3 == 0 && !_playerData.NoADS && _playerData.LastOpenLevel > 8)
        {
            WatchAdsThird();
        }

        if (NarrativeController.CheckLvlEndNarrative(level.LevelNumber))
        {
            bool narrativeEnded = false;
            NarrativeController.OnNarrativeEnd = () => narrativeEnded = true;
            yield return new WaitUntil(() => narrativeEnded);
        }
        UIManager.Instance.winScreen.Show(stars, coins, Killed);
    }

    private int CountStars()
    {
        if (lastChanceUseCount > 0)
        {
            return 1;
        }
        float healthShare = (float)GoopaloCurrentHealth / Mathf.Max(1, _playerData.GetCurrentGoopaloHealth);
        if (healthShare >= THREE_STARS_HEALTH_SHARE)
        {
            return 3;
        }
        return healthShare >= TWO_STARS_HEALTH_SHARE ? 2 : 1;
    }

    private int CoinsForStars(int stars)
    {
        switch (stars)
        {
            case 3:
                return storyLevelData.coinsFor3Star;
            case 2:
                return storyLevelData.coinsFor2Star;
            default:
                return storyLevelData.coinsFor1Star;
        }
    }

    /// <summary>
    /// A lost story level: the round is cleared, the death counted and the lose screen shown,
    /// naming what killed the creature.
    /// </summary>
    public void Lose()
    {
        isGameEnd = true;
        roundFinished = true;
        Clear();
        _playerData.DeathCount++;
        _playerData.GameCount++;
        _playerData.UseEnergy(1);
        GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Story").SetEventAction(_playerData.CurrentWorld.ToString() + _playerData.CurrentLevel.LevelNumber).SetEventLabel("Lose"));
        Adjust.TrackEvent("level_failed", _playerData.CurrentLevel.LevelNumber);
        if (_playerData.GameCount % 3 == 0 && !_playerData.NoADS && _playerData.LastOpenLevel > 8)
        {
            WatchAdsThird();
        }
        UIManager.Instance.SetUnityUIActive(false);
        UIManager.Instance.BlackScreenFade(true, 0.5f);
        UIManager.Instance.loseScreen.Show(TrindunDead ? DieFrom.Trindun : DieFrom.HealsEnd);
    }

    /// <summary>
    /// Keeps the last five story results ('w' or 'l'), newest first, in winOrLose and in the saved
    /// WinLoseGames, and saves the share of wins among them as WinRate.
    /// </summary>
    public void CalculateWinRate(char result)
    {
        string games = result + ObscuredPrefs.GetString(ServerKeys.WinLoseGames.ToString());
        if (games.Length > winOrLose.Length)
        {
            games = games.Substring(0, winOrLose.Length);
        }
        ObscuredPrefs.SetString(ServerKeys.WinLoseGames.ToString(), games);

        int wins = 0;
        for (int i = 0; i < winOrLose.Length; i++)
        {
            winOrLose[i] = i < games.Length ? games[i] : '\0';
            if (winOrLose[i] == 'w')
            {
                wins++;
            }
        }
        if (result == 'w')
        {
            ObscuredPrefs.SetInt(ServerKeys.WimGameCount.ToString(), ObscuredPrefs.GetInt(ServerKeys.WimGameCount.ToString()) + 1);
        }
        ObscuredPrefs.SetFloat(ServerKeys.WinRate.ToString(), (float)wins / games.Length);
    }

    /// <summary>
    /// The coins a survival run pays: its kills, combo kills and super kills by the mode's
    /// coefficients, times the reward multiplier of the level reached.
    /// </summary>
    public int GetSurvivalReward()
    {
        PricesModel prices = PricesModel.Instance;
        return Mathf.RoundToInt((Killed * prices.SurvivalKilledCoef + killedWithCombo * prices.SurvivalComboCoef + killedWithSuper * prices.SurvivalSuperCoef) * SurvivalModeController.currentLevelData.WaveRewardMultiplier);
    }

    /// <summary>
    /// The coins a time run pays: its kills, combo kills and super kills by the mode's
    /// coefficients, times the reward multiplier of the level reached.
    /// </summary>
    public int GetTimeModeReward()
    {
        PricesModel prices = PricesModel.Instance;
        return Mathf.RoundToInt((Killed * prices.TimeModeKilledCoef + killedWithCombo * prices.TimeModeComboCoef + killedWithSuper * prices.TimeModeSuperCoef) * TimeModeController.currentLevelData.WaveRewardMultiplier);
    }

    /// <summary>
    /// The ad shown every third game.
    /// </summary>
    public void WatchAdsThird()
    {
        if (_randomVideo.Show())
        {
            GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Ads").SetEventAction("Shown").SetEventLabel("EveryThirdGame"));
        }
    }

    /// <summary>
    /// Ends the round's action: no more spawning or touches, and every unit left is removed.
    /// </summary>
    public void Clear()
    {
        spawn = false;
        CanTap = false;
        _gameModeController.StopSpawning();
        if (_spawnCorutine != null)
        {
            StopCoroutine(_spawnCorutine);
        }
        ClearBetweenWaves();
    }

    /// <summary>
    /// Removes every unit on the field and forgets them, so the next level starts on an empty map.
    /// </summary>
    public void ClearBetweenWaves()
    {
        foreach (GameObject unit in new List<GameObject>(CreatedObjects.Values))
        {
            if (unit != null)
            {
                Destroy(unit);
            }
        }
        foreach (UnitControl unit in new List<UnitControl>(_spawnedUnits.Values))
        {
            if (unit != null && unit.UnitParent != null)
            {
                Destroy(unit.UnitParent);
            }
        }
        ClearAllObjectLists();
        _bikers.Clear();
        _snipers.Clear();
        _dinos.Clear();
        _pygmyGods.Clear();
        _pygmis.Clear();
        _pygmyDemons.Clear();
        _katyushas.Clear();
        _crabs.Clear();
        _crabSmall.Clear();
        _cows.Clear();
        _beesTroops.Clear();
        _piranhas.Clear();
        _torpedes.Clear();
        _katyushaRockets.Clear();
        _spaceTrinduns.Clear();
        MagicUnitSpawned = false;
        UnitDied = false;
    }
}
