/*
 * Drives the spawning of one wave as a coroutine. Spawn stores the wave and controller, waits the
 * wave's delay, then loops while the current game mode still has units to place. Each pass draws a
 * random type from those the wave still counts above zero, rolls for a magic unit, waits out that
 * type's cooldown and any complexity or map limit, picks a side, decrements the wave's count and
 * asks the GameController to spawn it. Because the wave object itself is decremented, the pool of
 * active types shrinks as counts reach zero. Start must seed the per-type cooldown table before
 * Spawn reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnWave : MonoBehaviour
{
    private int _unitsCount;
    /// <summary>
    /// Wave being spawned; set first thing in Spawn and read by Amount, ComplCheck and
    /// GetRandomEnemy, so those need Spawn to have started.
    /// </summary>
    private Wave currWave;
    /// <summary>
    /// Booster percentage read once in Start and added to each wave's magic chance inside Spawn.
    /// </summary>
    private uint magicBotBoosterChance;
    private GameController _gameController;
    public Coroutine SpawnCoroutine;
    private int amount = -1;
    public int UnitsCount
    {
        get => _unitsCount;
        set => _unitsCount = value;
    }
    /// <summary>
    /// The getter returns 0 once the current mode's remaining counter on the controller hits 0,
    /// otherwise the value Waves.CalcAmount gives for the current wave; it needs _gameController
    /// and currWave set by Spawn.
    /// </summary>
    public int Amount
    {
        get
        {
            // Survival checks ReverseCounter, Story checks NeedToKill and Time checks
            // TimeModeEnemyCounter; any other mode goes straight to CalcAmount.
            if (PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode)
            {
                if (_gameController.ReverseCounter == 0)
                    return 0;
            }
            else if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
            {
                if (_gameController.NeedToKill == 0)
                    return 0;


            }
            else if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
            {
                if (_gameController.TimeModeEnemyCounter == 0)
                    return 0;
            }

            return Waves.CalcAmount(currWave);
        }
        set => amount = value;
    }

    /// <summary>
    /// Earliest Time.time at which each unit type may spawn again; seeded with 0 for every
    /// UnitType, so a type's first unit needs no wait.
    /// </summary>
    private Dictionary<UnitType, float> nextUnitSpawnTime = new Dictionary<UnitType, float>();
    public List<int> unitsToSpawn = new List<int>();

    private void Start()
    {
        magicBotBoosterChance = BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue;
        SetLastUnitSpawnData();
    }

    /// <summary>
    /// Dictionary.Add throws on an existing key, so this may run only once per instance; Start
    /// makes that call.
    /// </summary>
    public void SetLastUnitSpawnData()
    {
        foreach (UnitType unitType in Enum.GetValues(typeof(UnitType)))
        {
            nextUnitSpawnTime.Add(unitType, 0);
        }
    }

    /// <summary>
    /// Maps the city, water and space variant of each infantry kind to one wave flag, e.g.
    /// WaterPistoler gets a helmet when PistolerHelmet is set; every other type returns false.
    /// </summary>
    private bool UnitHasHelmet(Wave wave, UnitType unitType)
    {
        if ((unitType == UnitType.Swordsman ||
             unitType == UnitType.WaterSwordsman ||
             unitType == UnitType.SpaceSwordsman) && wave.SwordsmanHelmet)
        {
            return true;
        }

        if ((unitType == UnitType.Pistoler ||
             unitType == UnitType.WaterPistoler ||
             unitType == UnitType.SpacePistoler) && wave.PistolerHelmet)
        {
            return true;
        }
        if ((unitType == UnitType.Rifleman ||
                unitType == UnitType.WaterRifleman ||
                unitType == UnitType.SpaceRifleman) && wave.RiflemanHelmet)
        {
            return true;
        }
        if ((unitType == UnitType.TNTMan ||
             unitType == UnitType.WaterTntMan ||
             unitType == UnitType.SpaceTntMan) && wave.TntManHelmet)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// False only while Spawn's loop is running; true before the first wave and after each wave's
    /// last unit is handed over.
    /// </summary>
    public bool isWaveSpawned = true;
    private List<int[]> sides = new List<int[]>();
    /// <summary>
    /// allStats must hold an entry for every type the wave can produce, since the chosen type's
    /// stats are looked up by indexer just before spawning.
    /// </summary>
    public IEnumerator Spawn(Wave wave, GameController gameController, Dictionary<UnitType, Stats> allStats)
    {
        currWave = wave;
        _gameController = gameController;
        _gameController.SetWaveSettings(currWave);

        isWaveSpawned = false;
        float delay = currWave.delay;
        // Complexity is sampled at the top of each pass, before any waits, and that earlier value
        // chooses the gap after the spawn.
        float unitsCompl = 0;

        yield return new WaitForSeconds(delay);

        while (UnitsCheck())
        {
            unitsCompl = _gameController.GetUnitsComplexity();
            // The type is fixed before the cooldown wait; if a later check restarts the pass, a
            // new type is drawn and nothing is subtracted for this one.
            UnitType currType = GetRandomEnemy();
            float magicCubeRoll = UnityEngine.Random.Range(0f, 1f);
            float magicBotChanse = 0;

            // Both chances are percentages: a wave chance of 10 plus a booster of 15 gives 0.25,
            // so a roll of 0.2 makes the unit magic if its type allows it; 80 plus 40 clamps to 1.
            magicBotChanse = Mathf.Clamp01((currWave.magicBotChance / 100f) + ((float)magicBotBoosterChance / 100f));
            bool thisIsMagicUnit = magicCubeRoll < magicBotChanse && UnitCanBeMagic(currType);

            // Waits until the type's cooldown has passed: with a stored time of 12.5 and Time.time
            // 11 it waits 1.5 s, and Max keeps the wait at 0 once that time is past.
            yield return new WaitForSeconds(Mathf.Max(nextUnitSpawnTime[currType] - Time.time, 0));

            // When the map is at the wave's complexity or unit limit, waits for a death, then
            // clears UnitDied so the next wait cannot pass on the same stale flag, and restarts
            // the pass.
            if (ComplCheck())
            {
                yield return new WaitUntil(() => _gameController.UnitDied);
                _gameController.UnitDied = false;
                continue;
            }
            // Spawning is paused on the controller; waits for it to resume and then draws a fresh
            // type.
            if (!_gameController.spawn)
            {
                yield return new WaitUntil(() => _gameController.spawn);
                continue;
            }
            // Only one trindun of each world may be alive: if the matching list is non-empty,
            // waits a frame and redraws, so the loop polls every frame until it clears or another
            // type is drawn.
            if ((currType == UnitType.Trindun && _gameController._trinduns.Count > 0) ||
                (currType == UnitType.WaterTrindun && _gameController._waterTrinduns.Count > 0) ||
                (currType == UnitType.SpaceTrindun && _gameController._spaceTrinduns.Count > 0))
            {
                yield return null;
                continue;
            }
            // All three cow variants share the single _cows list, so any live cow blocks every cow
            // type from spawning.
            if (currType == UnitType.Cow || currType == UnitType.WaterCow || currType == UnitType.SpaceCow)
                if (_gameController._cows.Count > 0)
                {
                    yield return null;
                    continue;
                }
            // Raised before SpawnUnitOnScene is called, so the flag is already set when that spawn
            // runs.
            if (thisIsMagicUnit)
                _gameController.MagicUnitSpawned = true;

            bool isLeft = false;
            bool isUp = false;

            switch (wave.horizontalSpawn)
            {
                case HorizontalSpawn.Random:
                    // Range with int arguments excludes the upper bound, so this yields 0 or 1
                    // with equal odds, which Convert turns into false or true; the vertical switch
                    // below works the same way.
                    isLeft = Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
                    break;
                case HorizontalSpawn.Left:
                    isLeft = true;
                    break;
                case HorizontalSpawn.Right:
                    isLeft = false;
                    break;
            }

            switch (wave.verticalSpawn)
            {
                case VerticalSpawn.Random:
                    isUp = Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
                    break;
                case VerticalSpawn.Up:
                    isUp = true;
                    break;
                case VerticalSpawn.Bottom:
                    isUp = false;
                    break;
            }

            // When a Tesla is picked, a Tesla count of exactly 2 is consumed down to 1 here and
            // raises the monster Tesla flag for this spawn; a Tesla with any other count clears it.
            if (wave is SpaceWave)
            {
                SpaceWave spaceWave = (SpaceWave)wave;
                if (currType == UnitType.Tesla && spaceWave.Tesla == 2)
                {
                    spaceWave.Tesla = 1;
                    PlayerData.Instance.IsMonsterTesla = true;
                    Debug.Log("Now this is my tesla ");
                }
                else if (currType == UnitType.Tesla) PlayerData.Instance.IsMonsterTesla = false;
            }
            // Decrementing here, before the spawn call, is what removes a type from ActiveTypes
            // once its count reaches 0, and the next draw sees the reduced count.
            SubtractUnit(wave, currType);

            
            _gameController.SpawnUnitOnScene(currType, allStats[currType], thisIsMagicUnit, isLeft, isUp, UnitHasHelmet(wave, currType));

            // The cooldown restarts from the moment of this spawn, using the per-type delay from
            // EnemyStats.
            nextUnitSpawnTime[currType] = Time.time + EnemyStats.Instance.GetDelayBetweenSimilars(currType);

            // Spawns come quickly while the map was under half the wave's complexity: with
            // waveComplexity 40, a sampled 15 is below 20 and gives 0.05 s, while 25 gives 0.2 s.
            if (unitsCompl < wave.waveComplexity / 2f)
                delay = 0.05f;
            else
                delay = 0.2f;

            // When Amount is already 0 the gap is skipped and UnitsCheck ends the loop at once,
            // since every branch there requires Amount above 0.
            if (Amount > 0)
                yield return new WaitForSeconds(delay);
        }

        // Set only after the loop ends, so a coroutine stopped from outside leaves it false.
        isWaveSpawned = true;
        yield return null;
    }

    /// <summary>
    /// Keeps the loop going only while Amount is positive and the mode's own units-left-to-spawn
    /// query on the controller is above 0.
    /// </summary>
    private bool UnitsCheck()
    {
        switch (PlayerData.Instance.CurrentGameMode)
        {
            case GameModeType.SurvivalMode:
                return Amount > 0 && _gameController.UnitsLeftToSpawWithReversedCounter() > 0;

            case GameModeType.StoryMode:
                return Amount > 0 && _gameController.UnitsLeftToSpawn() > 0;

            case GameModeType.TimeMode:
                return Amount > 0 && _gameController.UnitsLeftToSpawWithTimeModeCounter() > 0;

            // An unknown mode logs an error and returns false, so Spawn exits without spawning
            // anything.
            default:
                Debug.LogError(PlayerData.Instance.CurrentGameMode + "is Unexpacted");
                return false;
        }
    }
    /// <summary>
    /// True means spawning must wait: the map's total complexity has reached the wave's
    /// waveComplexity, or the units on the map already match the mode's counter, e.g. NeedToKill 3
    /// with 3 units alive in StoryMode. An unknown mode never blocks.
    /// </summary>
    private bool ComplCheck()
    {
        float currComplexity = _gameController.GetUnitsComplexity();

        switch (PlayerData.Instance.CurrentGameMode)
        {
            case GameModeType.StoryMode:

                return currComplexity >= currWave.waveComplexity || _gameController.GetUnitsCountOnMap() >= _gameController.NeedToKill;

            case GameModeType.SurvivalMode:
                return currComplexity >= currWave.waveComplexity || _gameController.GetUnitsCountOnMap() >= _gameController.ReverseCounter;

            case GameModeType.TimeMode:
                return currComplexity >= currWave.waveComplexity || _gameController.GetUnitsCountOnMap() >= _gameController.TimeModeCounter;

            default:
                return false;
        }

    }

    /// <summary>
    /// A deny list: the listed types always return false and every other UnitType returns true, so
    /// a newly added type can be magic unless it is listed here.
    /// </summary>
    private bool UnitCanBeMagic(UnitType currentType)
    {
        if (currentType.Equals(UnitType.Trindun)         ||
            currentType.Equals(UnitType.Missle)          ||
            currentType.Equals(UnitType.TNTMan)          ||
            currentType.Equals(UnitType.Bee)             ||
            currentType.Equals(UnitType.Piranha)         ||
            currentType.Equals(UnitType.Wolf)            ||
            currentType.Equals(UnitType.Zeppelin)        ||
            currentType.Equals(UnitType.HeavyCopter)     ||
            currentType.Equals(UnitType.Cow)             ||
            currentType.Equals(UnitType.HeavyTank)       ||
            currentType.Equals(UnitType.SpaceShip)       ||
            currentType.Equals(UnitType.MeteoriteSmall)  ||
            currentType.Equals(UnitType.MeteoriteMedium) ||
            currentType.Equals(UnitType.MeteoriteBig)    ||
            currentType.Equals(UnitType.SpaceZeppelin)   ||
            currentType.Equals(UnitType.WaterCow)        ||
            currentType.Equals(UnitType.SpaceCow)        ||
            currentType.Equals(UnitType.WaterTrindun)    ||
            currentType.Equals(UnitType.SpaceTrindun)    ||
            currentType.Equals(UnitType.SubmarineBoss)   ||
            currentType.Equals(UnitType.SpaceMissile)    ||
            currentType.Equals(UnitType.MeteoriteBoss)   ||
            currentType.Equals(UnitType.Tesla)           ||
            currentType.Equals(UnitType.Sniper)          ||
            currentType.Equals(UnitType.Crab)            ||
            currentType.Equals(UnitType.Biker)           ||
            currentType.Equals(UnitType.Dino)            ||
            currentType.Equals(UnitType.PygmyGod)        ||
            currentType.Equals(UnitType.Katyusha))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Dispatches on WorldType and casts with as, so a wave whose class does not match its
    /// WorldType reaches the helper as null; an unlisted world logs an error and returns null.
    /// </summary>
    public static List<UnitType> ActiveTypes(Wave wave)
    {
        switch (wave.WorldType)
        {
            case WorldType.CityWorld:
                return ActiveClassicTypes(wave as ClassicWave);
            case WorldType.SpaceWorld:
                return ActiveSpaceTypes(wave as SpaceWave);
            case WorldType.WaterWorld:
                return ActiveWaterTypes(wave as WaterWave);
            default:
                Debug.LogError("Active Types for " + wave.WorldType + " did`n setted");
                return null;

        }
    }
    /// <summary>
    /// Builds the draw pool in a fixed order, adding a type whenever its count on the wave is
    /// positive; a wave with every count at 0 gives an empty list.
    /// </summary>
    private static List<UnitType> ActiveClassicTypes(ClassicWave wave)
    {
        List<UnitType> unitTypes = new List<UnitType>();
        if (wave.civillian > 0)
            unitTypes.Add(UnitType.Trindun);
        if (wave.Cow > 0)
            unitTypes.Add(UnitType.Cow);
        // Copters and HeavyCopters are objects carrying their own Count, so a null entry simply
        // leaves the type out.
        if (wave.Copters != null)
            if (wave.Copters.Count > 0)
                unitTypes.Add(UnitType.Copter);
        if (wave.HeavyCopters != null)
            if (wave.HeavyCopters.Count > 0)
                unitTypes.Add(UnitType.HeavyCopter);
        if (wave.lighttank > 0)
            unitTypes.Add(UnitType.LightTank);
        if (wave.HeavyTank > 0)
            unitTypes.Add(UnitType.HeavyTank);
        if (wave.Zeppelin > 0)
            unitTypes.Add(UnitType.Zeppelin);
        if (wave.missle > 0)
            unitTypes.Add(UnitType.Missle);
        if (wave.pistoler > 0)
            unitTypes.Add(UnitType.Pistoler);
        if (wave.Rifleman > 0)
            unitTypes.Add(UnitType.Rifleman);
        if (wave.plane > 0)
            unitTypes.Add(UnitType.Plane);
        if (wave.rider > 0)
            unitTypes.Add(UnitType.Rider);
        if (wave.swordsman > 0)
            unitTypes.Add(UnitType.Swordsman);
        if (wave.Biker > 0)
            unitTypes.Add(UnitType.Biker);
        if (wave.Sniper > 0)
            unitTypes.Add(UnitType.Sniper);
        if (wave.Dino > 0)
            unitTypes.Add(UnitType.Dino);
        if (wave.PygmyGod > 0)
            unitTypes.Add(UnitType.PygmyGod);
        if (wave.Pygmy > 0)
            unitTypes.Add(UnitType.Pygmy);
        if (wave.PygmyDemon > 0)
            unitTypes.Add(UnitType.PygmyDemon);
        if (wave.CrabSmall > 0)
            unitTypes.Add(UnitType.CrabSmall);
        if (wave.Katyusha > 0)
            unitTypes.Add(UnitType.Katyusha);
        if (wave.Crab > 0)
            unitTypes.Add(UnitType.Crab);
        if (wave.wolf > 0)
            unitTypes.Add(UnitType.Wolf);
        if (wave.tntman > 0)
            unitTypes.Add(UnitType.TNTMan);
        if (wave.BeesTroop > 0)
            unitTypes.Add(UnitType.Bee);

        return unitTypes;

    }

    /// <summary>
    /// The wave's plain Cow and Trindun counts are offered as their water variants, matching the
    /// cases SubstractWaterUnit decrements.
    /// </summary>
    private static List<UnitType> ActiveWaterTypes(WaterWave wave)
    {
        List<UnitType> unitTypes = new List<UnitType>();
        if (wave.PiranhaTroop > 0)
            unitTypes.Add(UnitType.Piranha);
        if (wave.Submarine > 0)
            unitTypes.Add(UnitType.Submarine);
        if (wave.SmallShip > 0)
            unitTypes.Add(UnitType.SmallShip);
        if (wave.BigShip > 0)
            unitTypes.Add(UnitType.BigShip);
        if (wave.SubmarineBoss > 0)
            unitTypes.Add(UnitType.SubmarineBoss);
        if (wave.WaterSwordsman > 0)
            unitTypes.Add(UnitType.WaterSwordsman);
        if (wave.WaterPistoler > 0)
            unitTypes.Add(UnitType.WaterPistoler);
        if (wave.WaterRifleman > 0)
            unitTypes.Add(UnitType.WaterRifleman);
        if (wave.WaterTntMan > 0)
            unitTypes.Add(UnitType.WaterTntMan);
        if (wave.plane > 0)
            unitTypes.Add(UnitType.Plane);
        if (wave.missle > 0)
            unitTypes.Add(UnitType.Missle);
        if (wave.HeavyCopters != null)
            if (wave.HeavyCopters.Count > 0)
                unitTypes.Add(UnitType.HeavyCopter);
        if (wave.Cow > 0)
            unitTypes.Add(UnitType.WaterCow);
        if (wave.Trindun > 0)
            unitTypes.Add(UnitType.WaterTrindun);
        return unitTypes;
    }
    /// <summary>
    /// Space waves offer their Cow count as SpaceCow; every other field maps to the type of the
    /// same name.
    /// </summary>
    private static List<UnitType> ActiveSpaceTypes(SpaceWave wave)
    {
        List<UnitType> unitTypes = new List<UnitType>();
        if (wave.SpaceShip > 0)
            unitTypes.Add(UnitType.SpaceShip);
        if (wave.MeteoriteSmall > 0)
            unitTypes.Add(UnitType.MeteoriteSmall);
        if (wave.MeteoriteMedium > 0)
            unitTypes.Add(UnitType.MeteoriteMedium);
        if (wave.MeteoriteBig > 0)
            unitTypes.Add(UnitType.MeteoriteBig);
        if (wave.SpaceSwordsman > 0)
            unitTypes.Add(UnitType.SpaceSwordsman);
        if (wave.SpacePistoler > 0)
            unitTypes.Add(UnitType.SpacePistoler);
        if (wave.SpaceRifleman > 0)
            unitTypes.Add(UnitType.SpaceRifleman);
        if (wave.SpaceTntMan > 0)
            unitTypes.Add(UnitType.SpaceTntMan);
        if (wave.SpaceZeppelin > 0)
            unitTypes.Add(UnitType.SpaceZeppelin);
        if (wave.Cow > 0)
            unitTypes.Add(UnitType.SpaceCow);
        if (wave.SpaceTrindun > 0)
            unitTypes.Add(UnitType.SpaceTrindun);
        if (wave.SpaceMissile > 0)
            unitTypes.Add(UnitType.SpaceMissile);
        if (wave.MeteoriteBoss > 0)
            unitTypes.Add(UnitType.MeteoriteBoss);
        if (wave.Tesla > 0)
            unitTypes.Add(UnitType.Tesla);
        if (wave.Tesla > 0)
            unitTypes.Add(UnitType.Tesla);
        return unitTypes;
    }

    /// <summary>
    /// Uses the same world dispatch as ActiveTypes, so the field that made a type eligible is the
    /// one decremented.
    /// </summary>
    private void SubtractUnit(Wave wave, UnitType type)
    {
        switch (wave.WorldType)
        {
            case WorldType.CityWorld:
                SubstractClassicUnit(wave as ClassicWave, type);
                break;
            case WorldType.SpaceWorld:
                SubstractSpaceUnit(wave as SpaceWave, type);
                break;
            case WorldType.WaterWorld:
                SubstractWaterUnit(wave as WaterWave, type);
                break;
            default:
                Debug.LogError("Subtract Unit for " + wave.WorldType + " did`n setted");
                break;

        }
    }
    /// <summary>
    /// Has no default branch, so a type not listed leaves the wave unchanged without any log.
    /// </summary>
    private void SubstractClassicUnit(ClassicWave wave, UnitType type)
    {
        switch (type)
        {
            case UnitType.Pistoler:
                wave.pistoler--;
                break;
            case UnitType.Rifleman:
                wave.Rifleman--;
                break;
            case UnitType.Swordsman:
                wave.swordsman--;
                break;
            case UnitType.Biker:
                wave.Biker--;
                break;
            case UnitType.Sniper:
                wave.Sniper--;
                break;
            case UnitType.Katyusha:
                wave.Katyusha--;
                break;
            case UnitType.Dino:
                wave.Dino--;
                break;
            case UnitType.Crab:
                wave.Crab--;
                break;
            case UnitType.PygmyGod:
                wave.PygmyGod--;
                break;
            case UnitType.Pygmy:
                wave.Pygmy--;
                break;
            case UnitType.CrabSmall:
                wave.CrabSmall--;
                break;
            case UnitType.PygmyDemon:
                wave.PygmyDemon--;
                Debug.Log("NOW HE IS DEATH AND THAT IS ALL");
                break;
            case UnitType.Wolf:
                wave.wolf--;
                break;
            case UnitType.Rider:
                wave.rider--;
                break;
            case UnitType.TNTMan:
                wave.tntman--;
                break;
            case UnitType.LightTank:
                wave.lighttank--;
                break;
            case UnitType.HeavyTank:
                wave.HeavyTank--;
                break;
            case UnitType.Zeppelin:
                wave.Zeppelin--;
                break;
            case UnitType.Plane:
                wave.plane--;
                break;
            case UnitType.Copter:
                // Copter counts live on the Copters object, so this decrements that object's Count
                // member rather than a field on the wave.
                wave.Copters.Count--;
                break;
            case UnitType.HeavyCopter:
                wave.HeavyCopters.Count--;
                break;
            case UnitType.Missle:
                wave.missle--;
                break;
            case UnitType.Bee:
                wave.BeesTroop--;
                break;
            case UnitType.Trindun:
                wave.civillian--;
                break;
            case UnitType.Cow:
                wave.Cow--;
                break;
        }
    }

    /// <summary>
    /// Unlike the classic version, an unmatched type is logged as an error and the wave is left
    /// unchanged.
    /// </summary>
    private void SubstractSpaceUnit(SpaceWave wave, UnitType type)
    {
        switch (type)
        {
            case UnitType.SpaceShip:
                wave.SpaceShip--;
                break;
            case UnitType.MeteoriteSmall:
                wave.MeteoriteSmall--;
                break;
            case UnitType.MeteoriteMedium:
                wave.MeteoriteMedium--;
                break;
            case UnitType.MeteoriteBig:
                wave.MeteoriteBig--;
                break;
            case UnitType.SpaceSwordsman:
                wave.SpaceSwordsman--;
                break;
            case UnitType.SpacePistoler:
                wave.SpacePistoler--;
                break;
            case UnitType.SpaceRifleman:
                wave.SpaceRifleman--;
                break;
            case UnitType.SpaceTntMan:
                wave.SpaceTntMan--;
                break;
            case UnitType.SpaceZeppelin:
                wave.SpaceZeppelin--;
                break;
            case UnitType.SpaceCow:
                wave.Cow--;
                break;
            case UnitType.SpaceTrindun:
                wave.SpaceTrindun--;
                break;
            case UnitType.SpaceMissile:
                wave.SpaceMissile--;
                break;
            case UnitType.MeteoriteBoss:
                wave.MeteoriteBoss--;
                break;
            case UnitType.Tesla:
                wave.Tesla--;
                break;
            default:
                Debug.LogError(type + "unit is Unexpected");
                break;
        }
    }
    /// <summary>
    /// HeavyCopter, Missle and Plane are the same UnitType values used in city waves but are
    /// decremented here through the water wave's own fields.
    /// </summary>
    private void SubstractWaterUnit(WaterWave wave, UnitType type)
    {
        switch (type)
        {
            case UnitType.Piranha:
                wave.PiranhaTroop--;
                break;
            case UnitType.Submarine:
                wave.Submarine--;
                break;
            case UnitType.SmallShip:
                wave.SmallShip--;
                break;
            case UnitType.BigShip:
                wave.BigShip--;
                break;
            case UnitType.SubmarineBoss:
                wave.SubmarineBoss--;
                break;
            case UnitType.WaterSwordsman:
                wave.WaterSwordsman--;
                break;
            case UnitType.WaterPistoler:
                wave.WaterPistoler--;
                break;
            case UnitType.WaterRifleman:
                wave.WaterRifleman--;
                break;
            case UnitType.WaterTntMan:
                wave.WaterTntMan--;
                break;
            case UnitType.HeavyCopter:
                wave.HeavyCopters.Count--;
                break;
            case UnitType.Missle:
                wave.missle--;
                break;
            case UnitType.Plane:
                wave.plane--;
                break;
            case UnitType.WaterCow:
                wave.Cow--;
                break;
            case UnitType.WaterTrindun:
                wave.Trindun--;
                break;
            default:
                Debug.LogError(type + "unit is Unexpected");
                break;
        }
    }

    /// <summary>
    /// Draws uniformly over the entries of the current pool, which is rebuilt on each call from the
    /// wave's live counts.
    /// </summary>
    private UnitType GetRandomEnemy()
    {
        UnitType result;
        var unitTypes = ActiveTypes(currWave);
        // Int Range excludes its upper bound, so rn is always a valid index; an empty pool makes
        // Range return 0 and the indexer throw.
        int rn = UnityEngine.Random.Range(0, unitTypes.Count);
        result = unitTypes[rn];
        return result;
    }

    private void FillSides()
    {
        sides.Add(new int[2] { 0, 0 });
        sides.Add(new int[2] { 0, 1 });
        sides.Add(new int[2] { 1, 0 });
        sides.Add(new int[2] { 1, 1 });
    }

    private int[] GetRandomSide()
    {
        if (sides.Count == 0)
            FillSides();

        int[] result;
        int rn = UnityEngine.Random.Range(0, sides.Count);
        result = sides[rn];
        sides.RemoveAt(rn);

        return result;
    }
}
