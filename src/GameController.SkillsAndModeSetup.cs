/*
 * Runs the player's super skills and sets up each round. Start loads a mode controller prefab
 * chosen by the current game mode. InitGame then sets up that mode's HUD and calls Init, which
 * loads assets, sets gravity and the world from the first wave, spawns the environment and resets
 * round state. Each skill uses one charge, taken from supersFromBooster first and from the stored
 * booster count otherwise, then starts or restarts a coroutine. Area effects copy each unit
 * dictionary before hitting its units, so a loop still works if a hit unit leaves its dictionary.
 * Time mode counts down in a coroutine and ends in EndOfTimeMode, which sends the kill count to
 * the leaderboards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Phys;
using CodeStage.AntiCheat.ObscuredTypes;
using DefaultNamespace;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


public partial class GameController : MonoBehaviour, IGoogleAnalytics
{
    /// <summary>
    /// Hits every water and air unit once. Types whose UnitClicked takes a damage value get the
    /// given damage; the others use the parameterless click.
    /// </summary>
    private void WaterNuclear(int damage)
    {
        // The loop runs over a copy of the values, so it still works if a unit removes itself from
        // _submarines when hit.
        var submarines = new List<Submarine>(_submarines.Values);
        foreach (var e in submarines)
            e.UnitClicked();
        var submarineBosses = new List<SubmarineBoss>(_submarineBosses.Values);
        foreach (var e in submarineBosses)
            e.UnitClicked(damage);
        var smallShips = new List<SmallShip>(_smallShips.Values);
        foreach (var e in smallShips)
            e.UnitClicked();
        var bigShips = new List<BigShip>(_bigShips.Values);
        foreach (var e in bigShips)
            e.UnitClicked(damage);
        var piranhas = new List<Piranha>(_piranhas.Values);
        foreach (var e in piranhas)
            e.UnitClicked();
        var torpedes = new List<Torpede>(_torpedes.Values);
        foreach (var e in torpedes)
            e.UnitClicked();
        var wSwordsmans = new List<WaterSwordsman>(_waterSwordsmans.Values);
        foreach (var wSwordsman in wSwordsmans)
            wSwordsman.UnitClicked(damage);
        var wPistolers = new List<WaterPistoler>(_waterPistolers.Values);
        foreach (var wPistoler in wPistolers)
            wPistoler.UnitClicked(damage);
        var wRiffliman = new List<WaterRifleman>(_waterRiflemans.Values);
        foreach (var waterRifleman in wRiffliman)
            waterRifleman.UnitClicked(damage);
        var wTnts = new List<WaterTntMan>(_waterTntMans.Values);
        foreach (var waterTntMan in wTnts)
        {
            // Unity's bool conversion is false for a destroyed object, so destroyed entries still
            // in the dictionary are skipped.
            if (!waterTntMan)
                continue;
            // The flag is set before the click so that the click handler already sees it.
            waterTntMan.isNuclear = true;
            waterTntMan.UnitClicked(damage);
        }
        var bPlaners = new List<BomberPlaner>(_planers.Values);
        foreach (var groundEnemy in bPlaners)
            groundEnemy.UnitClicked();
        var heavyCopters = new List<HeavyCopter>(HeavyCopters.Values);
        foreach (var heavyCopter in heavyCopters)
            heavyCopter.UnitClicked(damage);
        var missiles = new List<Missile>(_missiles.Values);
        foreach (var missile in missiles)
        {
            // Same destroyed-object skip as for tnt men, with the flag set before the click.
            if (!missile)
                continue;
            missile.isNuclear = true;
            missile.UnitClicked();
        }
    }

    /// <summary>
    /// Ends the nuclear super. A dead player returns at once, so taps and spawning are not turned
    /// back on. Spawning resumes only when freezeCount is zero or less, so a running freeze keeps
    /// spawning paused. The button comes back with the spAttackDelay cooldown only while Nuclear
    /// charges remain.
    /// </summary>
    private void NuclearEnd()
    {
        if (GoopaloCurrentHealth <= 0)
            return;
        inSuper = false;
        CanTap = true;
        if (freezeCount <= 0)
            spawn = true;
        if (BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurentBoosterCount > 0u)
        {
            UIManager.Instance.NuclearButtonOn(spAttackDelay);
        }
    }

    public void UseFurySkill()
    {
        if (GoopaloCurrentHealth <= 0)
            return;
        // A charge granted under "brush" is used before the stored Fury count. The entry is
        // removed when it reaches zero, so the next use falls to the booster count. With a value
        // of 1, this use drops it to 0 and removes it.
        if (supersFromBooster.ContainsKey("brush"))
        {
            supersFromBooster["brush"] -= 1;
            if (supersFromBooster["brush"] <= 0)
                supersFromBooster.Remove("brush");
            Debug.Log("BRUSH FROM BOOSTER!");
        }
        else
            BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount -= 1;
        GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Booster").SetEventAction("Used").SetEventLabel("Fury"));
        // The flag is set before UseFury starts the coroutine.
        isActivatingFury = true;
        UseFury();
        if (BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount > 0u)
        {
            // The button delay is spAttackDelay plus _furySeconds, so it covers the fury's length
            // on top of the normal delay.
            UIManager.Instance.FuryButtonOn(spAttackDelay + _furySeconds);
        }
    }

    /// <summary>
    /// Keeps at most one FuryBooster coroutine through this handle. A second use stops the running
    /// one and starts it again from the beginning.
    /// </summary>
    public void UseFury()
    {
        if (FuryRepickController == null)
        {
            FuryRepickController = StartCoroutine(FuryBooster());
        }
        else
        {
            StopCoroutine(FuryRepickController);
            FuryRepickController = StartCoroutine(FuryBooster());
        }
    }

    /// <summary>
    /// Plays the sound and effect, then waits 0.35 s. It then hits every copter, heavy copter,
    /// missile and bomber planer. After 0.2 s more, BrushEnd closes the super.
    /// </summary>
    private IEnumerator Brush()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HitAir"), false, 0, float.MaxValue, float.MaxValue, default(Vector3));
        brushEffect.gameObject.SetActive(true);
        brushEffect.Play();
        yield return new WaitForSeconds(.35f);
        // Only the keys are copied, and each unit is looked up by key as the loop goes.
        var keys = new List<int>(_copters.Keys);
        foreach (var key in keys)
            _copters[key].UnitClicked();
        keys = new List<int>(HeavyCopters.Keys);
        foreach (var key in keys)
            HeavyCopters[key].UnitClicked();
        keys = new List<int>(_missiles.Keys);
        foreach (var key in keys)
            _missiles[key].UnitClicked();
        keys = new List<int>(_planers.Keys);
        foreach (var key in keys)
            _planers[key].UnitClicked();


        yield return new WaitForSeconds(.2f);
        BrushEnd();
    }

    /// <summary>
    /// Hides the brush effect and re-enables tapping. The weapon is reset to None only when the
    /// fury booster is off, so an active fury keeps its weapon.
    /// </summary>
    private void BrushEnd()
    {
        brushEffect.gameObject.SetActive(false);
        CanTap = true;
        inSuper = false;
        if (!BoosterFuryActivated)
            goopController.SetWeapon(WeaponType.None);
    }
    /// <summary>
    /// Uses the same charge order as UseFurySkill, with the "globe" entry before the stored
    /// Immortal count. Unlike fury, no button is re-armed here.
    /// </summary>
    public void UseImmortalSkill()
    {
        if (GoopaloCurrentHealth <= 0)
            return;

        if (supersFromBooster.ContainsKey("globe"))
        {
            supersFromBooster["globe"] -= 1;
            if (supersFromBooster["globe"] <= 0)
                supersFromBooster.Remove("globe");
            Debug.Log("GLOBE FROM BOOSTER!");
        }
        else
            BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount -= 1;
        GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Booster").SetEventAction("Used").SetEventLabel("Shield"));
        isActivatingImmortal = true;
        UseImmortal();
    }
    /// <summary>
    /// The handle is the IEnumerator itself, so StopCoroutine can stop that exact run. A new
    /// enumerator is built each time, so each use restarts the full immortalseconds.
    /// </summary>
    public void UseImmortal(float immortalseconds, bool useButton = true)
    {
        if (ImmortalRepickController == null)
        {
            ImmortalRepickController = ImmortalBooster(immortalseconds, useButton);
            StartCoroutine(ImmortalRepickController);
        }
        else
        {
            StopCoroutine(ImmortalRepickController);
            ImmortalRepickController = ImmortalBooster(immortalseconds, useButton);
            StartCoroutine(ImmortalRepickController);
        }
    }
    /// <summary>
    /// Uses the default _immortalSeconds and keeps the button enabled.
    /// </summary>
    public void UseImmortal()
    {
        UseImmortal(_immortalSeconds);
    }

    /// <summary>
    /// Waits 0.44 s before showing the effect; Brush shows its effect first. Light tanks are always
    /// hit. Pistolers, riflemen, tnt men, swordsmen and wolves are hit only when not inAir, so
    /// airborne ones are untouched.
    /// </summary>
    IEnumerator Globe()
    {
      SoundManager.PlaySFX(SoundManager.LoadFromGroup("HitAir"), false, 0, float.MaxValue, float.MaxValue, default(Vector3));
      yield return new WaitForSeconds(0.44f);
      globeEffect.gameObject.SetActive(true);
      globeEffect.Play();
      var keys = new List<int>(_lightTanks.Keys);
      foreach (var key in keys)
          _lightTanks[key].UnitClicked();
      keys = new List<int>(_pistolers.Keys);
      foreach (var key in keys)
      {
          if (!_pistolers[key].inAir)
              _pistolers[key].UnitClicked();
      }
      keys = new List<int>(_riflemans.Keys);
      foreach (var key in keys)
      {
          if (!_riflemans[key].inAir)
              _riflemans[key].UnitClicked();
      }
      keys = new List<int>(_tntMans.Keys);
      foreach (var key in keys)
      {
          if (!_tntMans[key].inAir)
              _tntMans[key].UnitClicked();
      }
      keys = new List<int>(_swordsmans.Keys);
      foreach (var key in keys)
      {
          if (!_swordsmans[key].inAir)
              _swordsmans[key].UnitClicked();
      }
      keys = new List<int>(_wolves.Keys);
      foreach (var key in keys)
      {
        if (!_wolves[key].inAir)
          _wolves[key].UnitClicked();
      }
        
        yield return new WaitForSeconds(.2f);
        GlobeEnd();

    }

    /// <summary>
    /// Mirrors BrushEnd for the globe effect.
    /// </summary>
    void GlobeEnd()
    {
        globeEffect.gameObject.SetActive(false);
        CanTap = true;
        inSuper = false;
        if(!BoosterFuryActivated)
            goopController.SetWeapon(WeaponType.None);
    }

    /// <summary>
    /// Unity calls this once. It caches the analytics component found by the "GoogleAnalytics" tag,
    /// then loads the mode controller prefab from Resources. Any mode other than story or time
    /// falls to the survival controller. Time mode also hides the "Healths" object.
    /// </summary>
    void Start()
    {
        Resources.UnloadUnusedAssets();
        _googleAnalytics = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        _playerData = PlayerData.Instance;
        UIManager.Instance.SetUnityUIActive(false);

        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
        {
            GoogleAnalytics().LogScreen("StoryMode");
            modeController = Instantiate(Resources.Load("GameModes/StoryModeController")) as GameObject;
            _gameModeController = modeController.GetComponent<StoryModeController>();
        }
        else if (_playerData.CurrentGameMode == GameModeType.TimeMode)
        {
            GameObject.Find("Healths").SetActive(false);
            GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>().LogScreen("TimeMode");
            modeController = Instantiate(Resources.Load("GameModes/TimeModeController")) as GameObject;
            _gameModeController = modeController.GetComponent<TimeModeController>();
        }
        else
        {
            GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>().LogScreen("SuvivalMode");
            modeController = Instantiate(Resources.Load("GameModes/SurvivalModeController")) as GameObject;
            _gameModeController = modeController.GetComponent<SurvivalModeController>();
        }
        // SurviveBotKilled uses this cached animation.
        _killedCountAnim = _killedCountUi.GetComponent<Animation>();
        InitGame();
    }
  
    /// <summary>
    /// Sets up only the mode's HUD, then hands world setup to Init. Story mode shows the current
    /// level text with trailing CR and LF removed. Survival starts its wave counter at "1". Time
    /// mode hides the wave display and shows the timer.
    /// </summary>
    public void InitGame()
    {
        switch (_playerData.CurrentGameMode)
        {
            case GameModeType.StoryMode:
                _waveText.text = _playerData.GetLocalization("133");
                WaveCountUi.text = _playerData.CurrentLevelText.TrimEnd('\r', '\n');
                TimeGO.SetActive(false);
                ScoreGO.SetActive(false);
                break;
            case GameModeType.SurvivalMode:
                counterReverse.gameObject.SetActive(true);
                _waveText.text = _playerData.GetLocalization("48");
                WaveCountUi.text = "1";
                TimeGO.SetActive(false);
                ScoreGO.SetActive(false);
                break;
            case GameModeType.TimeMode:
                counterReverse.gameObject.SetActive(true);
                waveGo.SetActive(false);
                TimeText.text = 90.ToString();
                TimeGO.SetActive(true);
                break;
        }
        Init();
    }

    /// <summary>
    /// Sets up the world and round state; NewGame calls it again on restart. The "General" and
    /// "City" asset groups are always loaded. In story mode, the first wave in the level's wavesIDs
    /// decides gravity and CurrentWorld.
    /// </summary>
    public void Init()
    {
        UIManager.Instance.Init();
        Debug.Log("INIT");
        LoadAssets(new[] { "General", "City" });


        if (_playerData.CurrentGameMode == GameModeType.StoryMode)
        {
            storyLevelData = StoryModeLevels.Instance.GetLevelData(_playerData.CurrentLevel.LevelNumber);
            var waveData = Waves.Instance.GetWaveData(storyLevelData.wavesIDs[0]);
            LoadAssets(Waves.Instance.GetLevelAssets(storyLevelData.wavesIDs));
            Waves.CurrentUsedWaveId = waveData.id;
            if (waveData.WorldType == WorldType.CityWorld)
            {
                Physics2D.gravity = new Vector2(0f, -9.81f);
                PlayerData.Instance.CurrentWorld = WorldType.CityWorld;
            }
            else if (waveData.WorldType == WorldType.SpaceWorld)
            {
                // This cast needs a SpaceWorld wave to be a SpaceWave instance, or it throws
                // InvalidCastException.
                var data = (SpaceWave)waveData;
                Physics2D.gravity = data.SpaceGravity;
                PlayerData.Instance.CurrentWorld = WorldType.SpaceWorld;
            }
            else if (waveData.WorldType == WorldType.WaterWorld)
            {
                Physics2D.gravity = new Vector2(0f, -9.81f);
                PlayerData.Instance.CurrentWorld = WorldType.WaterWorld;
            }
            // Spawn must run before SetWaterLvl, which reads the spawned foreground position.
            spawnEnvironment.Spawn(storyLevelData.id, storyLevelData.wavesIDs[0]);
            if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
            {
                SetWaterLvl();
            }
        }
        else if (_playerData.CurrentGameMode == GameModeType.TimeMode)
        {
            TimemodeSetting();
        }
        else
        {
            SurvivalSettings();
        }

        // Runs once per Init, so restarts through NewGame also count down.
        _playerData.AdsDelayCounter -= 1;
        lastChanceUseCount = 0;
        roundFinished = false;
        trindunHealth = EnemyStats.Instance.TrindunHeals;

        // "soundSettings" marks a first run; all three defaults are written only when it is
        // missing.
        if (!ObscuredPrefs.HasKey("soundSettings"))
        {
            ObscuredPrefs.SetInt("soundSettings", 1);
            ObscuredPrefs.SetInt("parallaxSettings", 1);
            ObscuredPrefs.SetBool("VibrationSettings", true);
        }
        Vibration.VibrationOn = ObscuredPrefs.GetBool("VibrationSettings");


        nuclearEffect.gameObject.SetActive(false);
        goopController.SetWeapon(WeaponType.None);
        goopAnim.gameObject.SetActive(true);
        isInitialized = true;
        SetParalaxSettings();
        // The handle is kept so that Update can cancel the wait on the first input.
        _firstClickCorutine = StartCoroutine(WaitFirstClick());
    }
    /// <summary>
    /// Moves the water line and the parent of the "PiranhaHitZone" tagged object to the spawned
    /// foreground position. It needs spawnEnvironment to have spawned already.
    /// </summary>
    public void SetWaterLvl()
    {
        waterLine.transform.position = spawnEnvironment._spaceForground.transform.position;
        GameObject.FindGameObjectWithTag("PiranhaHitZone").transform.parent.position = spawnEnvironment._spaceForground.transform.position;
    }

    /// <summary>
    /// Applies world rules for a new wave. Any running air check is stopped first, so only one
    /// CheckOutAir loop runs at a time. City and low water reset the asphyxia face. Space waves,
    /// and only high water among water waves, start the air check, but not in time mode. An unknown
    /// world only logs and leaves gravity as it was.
    /// </summary>
    public void SetWaveSettings(Wave wave)
    {
        if (AirCheckCorutine != null)
            StopCoroutine(AirCheckCorutine);
        switch (wave.WorldType)
        {
            case WorldType.CityWorld:
                Physics2D.gravity = new Vector2(0f, -9.81f);

                if (GoopaloEmotions.CurrentFace.Equals(GoopaloEmotions.GoopaloFace.Axphyxia))
                    GoopaloEmotions.SetNormalFace();

                break;
            case WorldType.SpaceWorld:
                var data = (SpaceWave)wave;
                Physics2D.gravity = data.SpaceGravity;
                if (PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
                    AirCheckCorutine = StartCoroutine(CheckOutAir(wave.WithOutAirDamage));
                break;
            case WorldType.WaterWorld:
                Physics2D.gravity = new Vector2(0f, -9.81f);
                var wdata = (WaterWave)wave;
                if (wdata.waterType == WaterType.High)
                {
                    if (PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
                        AirCheckCorutine = StartCoroutine(CheckOutAir(wave.WithOutAirDamage));
                }
                else if (GoopaloEmotions.CurrentFace.Equals(GoopaloEmotions.GoopaloFace.Axphyxia))
                    GoopaloEmotions.SetNormalFace();

                break;
            default:
                Debug.LogError("for " + wave.WorldType + "WorldTypeSettings did`t setted!");
                break;
        }
    }

    /// <summary>
    /// Waits until armor is gone, then until spawning is on, then withoutAirDamage.x seconds. It
    /// then deals withoutAirDamage.y damage and starts itself again, storing the new handle for
    /// SetWaveSettings to stop. Each cycle checks armor again. For (3, 5), the player takes 5
    /// damage about every 3 s while armor stays at 0.
    /// </summary>
    private IEnumerator CheckOutAir(Vector2 withoutAirDamage)
    {
        yield return new WaitUntil(() => GoopaloCurrentArmor <= 0);
        var delay = withoutAirDamage.x;
        yield return new WaitUntil(() => spawn);
        yield return new WaitForSeconds(delay);
        // The asphyxia face is not shown over either fury face.
        if (GoopaloEmotions.CurrentFace.Equals(GoopaloEmotions.GoopaloFace.Fury) || GoopaloEmotions.CurrentFace.Equals(GoopaloEmotions.GoopaloFace.HelmetFury))
        {
        }
        else
            GoopaloEmotions.SetAsphyxiaFace();

        // The cast truncates; a y of 5.9 deals 5.
        GoopGetDamage((int)withoutAirDamage.y, HitReactionType.None, false);
        AirCheckCorutine = StartCoroutine(CheckOutAir(withoutAirDamage));
    }

    /// <summary>
    /// Picks a background level at random from the survival pool; Random.Range's int upper bound is
    /// exclusive, so the index stays in range. CurrentWorld is first set from that level, then
    /// replaced by the first wave's world. The wave decides gravity and world; the level decides
    /// only the environment. Level data 1 and its first WavesToRandom entry are always used.
    /// </summary>
    private void SurvivalSettings()
    {
        var pullofLevels = new List<StoryLevelData>(StoryModeLevels.Instance.GetSurvivalPool(_playerData.SurvivalType));
        var selectedLevel = pullofLevels[Random.Range(0, pullofLevels.Count)];
        Debug.Log("Randomed background lvl = " + selectedLevel.id);
        Debug.Log(selectedLevel.id);
        _playerData.CurrentWorld = selectedLevel.WorldType;

        survivalLevelData = SurvivalModeLevels.GetLevelData(1);
        var waveData = Waves.Instance.GetWaveData(survivalLevelData.WavesToRandom[0].Wave);
        Waves.CurrentUsedWaveId = waveData.id;
        spawnEnvironment.Spawn(selectedLevel.id, Waves.CurrentUsedWaveId);

        if (waveData.WorldType == WorldType.CityWorld)
        {
            Physics2D.gravity = new Vector2(0f, -9.81f);
            PlayerData.Instance.CurrentWorld = WorldType.CityWorld;
        }
        else if (waveData.WorldType == WorldType.SpaceWorld)
        {
            var data = (SpaceWave)waveData;
            Physics2D.gravity = data.SpaceGravity;
            PlayerData.Instance.CurrentWorld = WorldType.SpaceWorld;
        }
        else if (waveData.WorldType == WorldType.WaterWorld)
        {
            Physics2D.gravity = new Vector2(0f, -9.81f);
            PlayerData.Instance.CurrentWorld = WorldType.WaterWorld;
        }
        if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
        {
            SetWaterLvl();
        }
    }
    /// <summary>
    /// Same flow as SurvivalSettings, but with time mode level data 1.
    /// </summary>
    private void TimemodeSetting()
    {
        var pullofLevels = new List<StoryLevelData>(StoryModeLevels.Instance.GetSurvivalPool(_playerData.SurvivalType));
        var selectedLevel = pullofLevels[Random.Range(0, pullofLevels.Count)];
        Debug.Log("Randomed background lvl = " + selectedLevel.id);
        Debug.Log(selectedLevel.id);
        _playerData.CurrentWorld = selectedLevel.WorldType;

        timeLevelData = TimeModeLevels.GetLevelData(1);
        var waveData = Waves.Instance.GetWaveData(timeLevelData.WavesToRandom[0].Wave);
        Waves.CurrentUsedWaveId = waveData.id;
        spawnEnvironment.Spawn(selectedLevel.id, Waves.CurrentUsedWaveId);
        if (waveData.WorldType == WorldType.CityWorld)
        {
            Physics2D.gravity = new Vector2(0f, -9.81f);
            PlayerData.Instance.CurrentWorld = WorldType.CityWorld;
        }
        else if (waveData.WorldType == WorldType.SpaceWorld)
        {
            var data = (SpaceWave)waveData;
            Physics2D.gravity = data.SpaceGravity;
            PlayerData.Instance.CurrentWorld = WorldType.SpaceWorld;
        }
        else if (waveData.WorldType == WorldType.WaterWorld)
        {
            Physics2D.gravity = new Vector2(0f, -9.81f);
            PlayerData.Instance.CurrentWorld = WorldType.WaterWorld;
        }
        if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
        {
            SetWaterLvl();
        }
    }

    /// <summary>
    /// Real time, so timeScale does not affect the 5 s. Update runs the same steps on earlier
    /// input, and both paths clear _firstClickCorutine, so only one path runs.
    /// </summary>
    private IEnumerator WaitFirstClick()
    {
        yield return new WaitForSecondsRealtime(5);
        Debug.Log("Time Pass");
        _firstClickCorutine = null;
        StartCoroutine(ShowVideo());
        enemiesCount = needToKill;
    }

    /// <summary>
    /// PlayMode.StopAll stops other clips on that Animation, so the count animation restarts on
    /// each kill.
    /// </summary>
    public void SurviveBotKilled()
    {
        survivalBotKilledNumbers++;
        _killedCountAnim.Play(PlayMode.StopAll);
        _killedCountUi.text = survivalBotKilledNumbers.ToString();
    }

    void Update()
    {
        if (_firstClickCorutine != null && Input.anyKeyDown)
        {
            StopCoroutine(_firstClickCorutine);
            _firstClickCorutine = null;
            StartCoroutine(ShowVideo());
            enemiesCount = needToKill;
        }
        // Time mode shows the Killed count every frame.
        if (PlayerData.Instance.CurrentGameMode.Equals(GameModeType.TimeMode))
        {
            _killedCountUi.text = Killed.ToString();
        }
    }

    /// <summary>
    /// Builds a report of empty waves and level-to-wave checks for the current mode. It logs the
    /// report as an error, and Debug.Break pauses the editor.
    /// </summary>
    private void CheckUnusedWaves()
    {
        var result = string.Empty;
        switch (PlayerData.Instance.CurrentGameMode)
        {
            case GameModeType.SurvivalMode:
                result = CheckZeroWaves(SurvivalModeWaves.GetSurvivalWaves()) + "\n";
                result += SurvivalModeLevels.Instance.CheckLevelsAndWaves();
                break;
            case GameModeType.StoryMode:
                result = CheckZeroWaves(StoryModeWaves.GetStoryWaves()) + "\n";
                result += StoryModeLevels.Instance.CheckLevelsAndWaves();
                break;
            case GameModeType.TimeMode:
                result = CheckZeroWaves(TimeModeWaves.GetTimeWaves()) + "\n";
                result += TimeModeLevels.Instance.CheckLevelsAndWaves();
                break;
        }
        Debug.LogError(result);
        Debug.Break();
    }

    /// <summary>
    /// Adds one line per empty wave, such as "wave 7 is empty\n". No empty waves, or no waves at
    /// all, gives an empty string.
    /// </summary>
    private string CheckZeroWaves(Dictionary<int, Wave> waves)
    {
        var result = string.Empty;
        foreach (var key in waves.Keys)
        {
            if (Waves.CheckToEmpty(waves[key]))
            {
                result += "wave " + key + " is empty\n";
            }
        }
        return result;
    }

    public float GameTime
    {
        get { return gameTime; }
        // Negative values are ignored, so the time never drops below zero. At 0.01, subtracting
        // 0.016 would give -0.006, which is rejected, so the time stays at 0.01.
        set
        {
            if (value >= 0)
            {
                gameTime = value;
            }
        }
    }

    /// <summary>
    /// Does nothing unless the fury booster is active, and always switches both mace colliders
    /// together.
    /// </summary>
    public void SetMaceAttackState(bool CanAttack)
    {
        if (!BoosterFuryActivated)
            return;
        if (CanAttack)
        {
            _lMaceCollider.enabled = true;
            _rMaceCollider.enabled = true;
        }
        else
        {
            _lMaceCollider.enabled = false;
            _rMaceCollider.enabled = false;
        }

    }
    /// <summary>
    /// Counts down from 60 s each frame and shows the truncated whole seconds. The end fires once
    /// the time drops below 1; 0.98, for example, shows 0.
    /// </summary>
    IEnumerator TimeModTimeClick()
    {
        GameTime = 60;
        TimeText.text = GameTime.ToString();
        while (true)
        {
            GameTime -= Time.deltaTime;
            var IntTime = (int)GameTime;
            TimeText.text = IntTime.ToString();
            if (IntTime == 0)
            {
                CanTap = false;
                // Win is started after StopAllCoroutines, so it is not among the coroutines
                // stopped.
                StopAllCoroutines();
                goopController.ReturnHandBack();
                goopAnim.Play("Dead");
                StartCoroutine(Win());
            }
            yield return null;
        }
    }

    /// <summary>
    /// Sends the score to the daily, monthly and all-time statistics. Local best scores change only
    /// when the new score is higher. Afterwards it shows the leaderboard when online and the win
    /// screen otherwise.
    /// </summary>
    public void EndOfTimeMode()
    {
        CheckTimeSkipOpen(Killed, WaitUntilNotificationClosed);
        PlayerData.Instance.GameCount++;
        timeScore = 0;
        timeScore = Killed;

        PlayerData.Instance.UseEnergy(1);
        _playerData.CalculateEnergy();
        PlayerData.Instance.MaxTimeScore = timeScore;
        PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.DailyTime), timeScore);
        PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.MonthlyTime), timeScore);
        PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.AlltimeTime), timeScore);
        Debug.Log("TimeScore :" + timeScore);
        if (PlayerData.Instance.TimeLeaderBoardScore < timeScore)
        {
            PlayerData.Instance.TimeLeaderBoardScore = timeScore;
        }
        if (PlayerData.Instance.TimeLeaderBoardMounthlyScore < timeScore)
        {
            PlayerData.Instance.TimeLeaderBoardMounthlyScore = timeScore;
        }
        Clear();
        if (PlayerData.Instance.Online)
        {
            UIManager.Instance.leaderboardInGame.ShowSurvival(LeaderboardMode.Time);
        }
        else
        {
            ShowTimeModeWinScreen();
        }
    }

    /// <summary>
    /// The callback passed to CheckTimeSkipOpen; it takes the same online or offline branch as the
    /// end of EndOfTimeMode.
    /// </summary>
    void WaitUntilNotificationClosed()
    {
        if (PlayerData.Instance.Online)
        {
            UIManager.Instance.leaderboardInGame.ShowSurvival(LeaderboardMode.Time);
        }
        else
        {
            ShowTimeModeWinScreen();
        }
    }

    /// <summary>
    /// Shows an ad every third game (3, 6, 9 and so on) when ads are not turned off and
    /// LastOpenLevel is above 8. Coins are added before the win screen shows them.
    /// </summary>
    public void ShowTimeModeWinScreen()
    {
        Debug.Log("GameCount = " + PlayerData.Instance.GameCount);
        if (PlayerData.Instance.GameCount % 3 == 0 && !PlayerData.Instance.NoADS && PlayerData.Instance.LastOpenLevel > 8)
        {
            Debug.Log("ADS");
            WatchAdsThird();
        }

        var coin = GetTimeModeReward();
        _playerData.AddCoins(coin);
        UIManager.Instance.winScreen.ShowSurvival(coin, Killed, TimeModeController.CurrentWave, KilledWithSuper, killedWithCombo);
    }

    /// <summary>
    /// Loads the prefab at a Resources path and instantiates it. The `as` cast gives null if the
    /// copy is not a GameObject.
    /// </summary>
    public GameObject CreateGameObject(string objectName)
    {
        var prefObj = Instantiate(Resources.Load(objectName)) as GameObject;
        return prefObj;
    }

    /// <summary>
    /// Init runs in the first fade's completion callback, and the second fade starts after it.
    /// </summary>
    public void NewGame()
    {
        UIManager.Instance.BlackScreenFade(false, 1.0f, () =>
        {
            Init();
            UIManager.Instance.BlackScreenFade(true, 1.0f);
        });
    }

    /// <summary>
    /// Starts the fade without a callback and runs Init at once, without waiting for the fade.
    /// </summary>
    public void NewGameWithBlackScreen()
    {
        UIManager.Instance.BlackScreenFade(true, 2.0f);
        Init();
    }

    /// <summary>
    /// Sets the BoostersChanceUp charge count to zero.
    /// </summary>
    public void ReCalculateBoosters()
    {
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount = 0;
    }
}
