/*
 * Keeps one shared table of wave definitions keyed by wave id, loaded for one game mode at a time.
 * SetAnotherWavesData swaps the table when the mode changes, and GetWaveData calls it with the
 * player's current mode before every lookup. GetWaveData then builds a new wave object of the
 * matching world type from the stored one, falls back to a per-world fallback wave when a wave is
 * missing or has no units, and forces complexity to at least 1. GetLevelAssets turns wave ids into
 * distinct unit type names, and CalcAmount and CheckToEmpty count a wave's units.
 */
using System.Collections.Generic;
using System.Linq;

public class Waves {
    private static Waves instance;

    private Dictionary<int,Wave> wavesDictionary;

    /// <summary>
    /// Records which mode's waves are in wavesDictionary, so a repeated call with the same mode
    /// keeps the loaded table.
    /// </summary>
    private GameModeType currGameType;

    public Waves() {
    }

    public static Waves Instance {
        get {
            // Created on first access; the constructor does not load any waves.
            if (instance == null) {
                instance = new Waves();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Collects the wave id of each random entry and reuses the id-based overload; an empty list
    /// gives an empty array.
    /// </summary>
    public string[] GetLevelAssets(List<RandomWave> randomWaves){
        int[] ids = new int[randomWaves.Count];
        for (int i = 0;i < randomWaves.Count;i++)
        {
            ids[i] = randomWaves[i].Wave;
        }
        
        return GetLevelAssets(ids);
    }

    public string[] GetTimeLevelAssets(List<RandomTimeWave> randomWaves){
        int[] ids = new int[randomWaves.Count];
        for (int i = 0;i < randomWaves.Count;i++)
        {
            ids[i] = randomWaves[i].Wave;
        }
        
        return GetLevelAssets(ids);
    }

    /// <summary>
    /// Reads wavesDictionary directly without calling SetAnotherWavesData, so a mode must already
    /// be loaded and every id must be a key, or the indexer throws KeyNotFoundException.
    /// </summary>
    public string[] GetLevelAssets(int[] waveIDs){
        List<UnitType> types = new List<UnitType>();

        for (int i = 0;i< waveIDs.Length;i++)
        {
            types.AddRange(SpawnWave.ActiveTypes(wavesDictionary[waveIDs[i]]));
        }

        // Removes repeats across waves: if two waves yield types A,B and B,C, three names result.
        types = types.Distinct().ToList();

        string[] assetNames = new string[types.Count];
        for (int i =0;i<assetNames.Length;i++)
        {
            // Each asset name is the enum member's name.
            assetNames[i] = types[i].ToString();
        }

        return assetNames;
    }

    public void SetAnotherWavesData(GameModeType gameType) {
        // Any mode other than the three handled ones still updates currGameType but leaves the
        // emptied dictionary in place.
        if (currGameType != gameType) {
            if (wavesDictionary != null) {
                // Empties the previous mode's table before the reference is replaced.
                wavesDictionary.Clear();
            }
            currGameType = gameType;
            if (gameType == GameModeType.StoryMode) {
                wavesDictionary = StoryModeWaves.GetStoryWaves();
                return;
            } else if (gameType == GameModeType.SurvivalMode) {
                wavesDictionary = SurvivalModeWaves.GetSurvivalWaves();
                return;
            } else if (gameType == GameModeType.TimeMode) {
                wavesDictionary = TimeModeWaves.GetTimeWaves();
                return;
            }
        }
    }

    public Wave GetWaveData(int id) {
        // Reloads only when the player's mode differs from the loaded one, so repeated lookups in
        // one mode reuse the table.
        SetAnotherWavesData(PlayerData.Instance.CurrentGameMode);
        if (wavesDictionary.ContainsKey(id)) {
            // The world type picks the concrete class, and the stored entry must be of that class
            // for the cast to succeed.
            switch (wavesDictionary[id].WorldType) {
                case WorldType.CityWorld:
                    // The new object is what gets checked and has its complexity adjusted, and it
                    // is what the caller receives.
                    ClassicWave classicWave = new ClassicWave((ClassicWave)wavesDictionary[id]);
                    if (CheckToEmpty(classicWave)) {
                        UnityEngine.Debug.LogError("Wave " + id + " Did`n contains enemy!");
                        // The fallback wave is returned without the empty or complexity checks.
                        return new ClassicWave((ClassicWave)wavesDictionary[PlainWaves.CityFallbackId]);
                    }
                    // Zero or negative complexity is logged and replaced by 1.
                    if (classicWave.waveComplexity <= 0) {
                        UnityEngine.Debug.LogError("waveComplexity <= 0 in " + classicWave.id + "wave");
                        classicWave.waveComplexity = 1;
                    }
                    return classicWave;
                case WorldType.SpaceWorld:
                    SpaceWave spaceWave = new SpaceWave((SpaceWave)wavesDictionary[id]);
                    if (CheckToEmpty(spaceWave)) {
                        UnityEngine.Debug.LogError("Wave" + id + " Did`n contains enemy!");
                        return new SpaceWave((SpaceWave)wavesDictionary[PlainWaves.SpaceFallbackId]);
                    }
                    if (spaceWave.waveComplexity <= 0) {
                        UnityEngine.Debug.LogError("waveComplexity <= 0 in " + spaceWave.id + "wave");
                        spaceWave.waveComplexity = 1;
                    }

                    return spaceWave;
                case WorldType.WaterWorld:
                    WaterWave waterWave = new WaterWave((WaterWave)wavesDictionary[id]);


                    if (CheckToEmpty(waterWave)) {
                        UnityEngine.Debug.LogError("Wave " + id + " Did`n contains enemy!");
                        return new WaterWave((WaterWave)wavesDictionary[PlainWaves.WaterFallbackId]);
                    }
                    if (waterWave.waveComplexity <= 0) {
                        UnityEngine.Debug.LogError("waveComplexity <= 0 in " + waterWave.id + "wave");
                        waterWave.waveComplexity = 1;
                    }

                    return waterWave;

                // A world type with no case here gets the city fallback wave.
                default:
                    UnityEngine.Debug.LogError("For " + wavesDictionary[id].WorldType + " Dont Setted Debug!");
                    return new ClassicWave((ClassicWave)wavesDictionary[PlainWaves.CityFallbackId]);
            }
        }
        else {
            UnityEngine.Debug.LogError("Dictinoray Did`n contatins  " + id + "  Wave id");
            // An unknown id also gets the city fallback, whatever world the caller expects.
            return new ClassicWave((ClassicWave)wavesDictionary[PlainWaves.CityFallbackId]);
        }
    }

    public static readonly UnityEngine.Vector2 GlobalSpaceGravity = new UnityEngine.Vector2(0f, -0.5f);
    public static readonly UnityEngine.Vector2 GlobalWithOutAirDamage = new UnityEngine.Vector2(4, 2);

    private static int _currentUsedWaveId = 0;

    /// <summary>
    /// Static and shared by all callers, with no validation on set.
    /// </summary>
    public static int CurrentUsedWaveId
    {
        get{ return _currentUsedWaveId;}
        set{ _currentUsedWaveId = value;}
    }

    /// <summary>
    /// Adds every unit count field of the wave's world type. Copter lists add their element count,
    /// and a null list adds nothing. For example, a city wave with lighttank 2, three Copters
    /// entries and all else 0 gives 5.
    /// </summary>
    public static int CalcAmount(Wave wave) {
        int amount = 0;

        switch (wave.WorldType) {
        case WorldType.CityWorld:

            ClassicWave cWave = (ClassicWave)wave;

            amount += cWave.lighttank;
            amount += cWave.HeavyTank;
            amount += cWave.Zeppelin;
            if (cWave.HeavyCopters != null) {
                amount += cWave.HeavyCopters.Count;
            }
            if (cWave.Copters != null) {
                amount += cWave.Copters.Count;
            }
            amount += cWave.missle;
            amount += cWave.pistoler;
            amount += cWave.Rifleman;
            amount += cWave.plane;
            amount += cWave.rider;
            amount += cWave.swordsman;
            amount += cWave.wolf;
            amount += cWave.tntman;
            amount += cWave.BeesTroop;
            amount += cWave.Biker;
            amount += cWave.Sniper;
            amount += cWave.Dino;
            amount += cWave.Katyusha;
            amount += cWave.Crab;
            amount += cWave.PygmyGod;
            amount += cWave.Pygmy;
            amount += cWave.PygmyDemon;
            amount += cWave.CrabSmall;
            

            return amount;
        case WorldType.SpaceWorld:
            SpaceWave svWave = (SpaceWave)wave;

            amount += svWave.SpaceShip;
            amount += svWave.MeteoriteSmall;
            amount += svWave.MeteoriteMedium;
            amount += svWave.MeteoriteBig;
            amount += svWave.SpaceSwordsman;
            amount += svWave.SpacePistoler;
            amount += svWave.SpaceRifleman;
            amount += svWave.SpaceTntMan;
            amount += svWave.SpaceZeppelin;
            amount += svWave.SpaceMissile;
            amount += svWave.MeteoriteBoss;
            amount += svWave.Tesla;

            return amount;
        case WorldType.WaterWorld:
            WaterWave wtWave = (WaterWave)wave;

            amount += wtWave.PiranhaTroop;
            amount += wtWave.Submarine;
            amount += wtWave.SmallShip;
            amount += wtWave.BigShip;
            amount += wtWave.SubmarineBoss;
            amount += wtWave.WaterSwordsman;
            amount += wtWave.WaterPistoler;
            amount += wtWave.WaterRifleman;
            amount += wtWave.WaterTntMan;
            // Only the heavy copter list is counted for water waves, and a null list counts as
            // zero.
            if (wtWave.HeavyCopters != null) {
                    amount += wtWave.HeavyCopters.Count;
            }
            amount += wtWave.missle;
            amount += wtWave.plane;

            return amount;
        // An unhandled world type counts as 0, so CheckToEmpty reports it as empty.
        default:
            UnityEngine.Debug.LogError("For " + wave.WorldType + " Dont Setted CalcAmount return!");
            return 0;
        }
    }

    /// <summary>
    /// True exactly when CalcAmount is 0; GetWaveData uses this to pick the fallback wave.
    /// </summary>
    public static bool CheckToEmpty(Wave wave) {
        return (CalcAmount(wave) == 0) ? true : false;
    }
    
}
