using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the plain wave the stand-in wave tables (StoryModeWaves, SurvivalModeWaves,
/// TimeModeWaves) use for every id, since the game's own wave data is missing: one unit of the
/// wave's world at enemy level 1, complexity 1, the default delay and spawn sides. A city wave
/// brings one type, taken in turn by its id from the types the city spawner holds (a civilian
/// comes beside two pistolers, a copter and a bee troop with the counts and units their code
/// reads); a city boss wave brings its boss. Each call makes a new wave, so no two table entries
/// share an object.
/// </summary>
public static class PlainWaves
{
    /// <summary>
    /// Waves.GetWaveData falls back to these ids when a wave is missing or empty, so every table
    /// holds them.
    /// </summary>
    public const int CityFallbackId = 9999;
    public const int SpaceFallbackId = 19999;
    public const int WaterFallbackId = 29999;

    public const int EnemyLevel = 1;
    public const float Complexity = 1f;

    /// <summary>
    /// The city boss waves (the bossWaveIds of the city story levels, in level order) and the
    /// boss each brings, in the order of the Boss enum. PygmyGod, the sixth city boss, has no boss
    /// wave left: it comes in the last wave of level 119, the last city level.
    /// </summary>
    public static readonly Dictionary<int, UnitType> CityBosses = new Dictionary<int, UnitType>
    {
        { 100001, UnitType.Biker },
        { 100002, UnitType.Sniper },
        { 100003, UnitType.Dino },
        { 100004, UnitType.Katyusha },
        { 100006, UnitType.Crab },
        { 864, UnitType.PygmyGod },
    };

    /// <summary>
    /// The city types a plain wave brings, one a wave id in turn: wave id 1 brings the first.
    /// </summary>
    public static readonly UnitType[] CityTypes =
    {
        UnitType.Pistoler, UnitType.Rifleman, UnitType.Swordsman, UnitType.TNTMan, UnitType.Wolf,
        UnitType.Rider, UnitType.LightTank, UnitType.HeavyTank, UnitType.Zeppelin, UnitType.Plane,
        UnitType.Copter, UnitType.HeavyCopter, UnitType.Missle, UnitType.Bee, UnitType.Trindun,
        UnitType.Cow, UnitType.Pygmy, UnitType.PygmyDemon, UnitType.CrabSmall,
    };

    /// <summary>The units a copter drops, each as likely.</summary>
    static readonly AirbornUnits[] Airborne = { AirbornUnits.Swordsman, AirbornUnits.TntMan, AirbornUnits.Pistoler, AirbornUnits.Rifleman };
    static readonly float[] AirborneWeights = { 5f, 5f, 5f, 5f };

    public static ClassicWave City(int id)
    {
        var wave = new ClassicWave()
        {
            id = id,
            WorldType = WorldType.CityWorld,
            EnemyLvl = EnemyLevel,
            waveComplexity = Complexity,
        };
        UnitType type = CityBosses.TryGetValue(id, out UnitType boss) ? boss : CityTypes[(id - 1 + CityTypes.Length) % CityTypes.Length];
        switch (type)
        {
            case UnitType.Pistoler: wave.pistoler = 1; break;
            case UnitType.Rifleman: wave.Rifleman = 1; break;
            case UnitType.Swordsman: wave.swordsman = 1; break;
            case UnitType.TNTMan: wave.tntman = 1; break;
            case UnitType.Wolf: wave.wolf = 1; break;
            case UnitType.Rider: wave.rider = 1; break;
            case UnitType.LightTank: wave.lighttank = 1; break;
            case UnitType.HeavyTank: wave.HeavyTank = 1; break;
            case UnitType.Zeppelin: wave.Zeppelin = 1; break;
            case UnitType.Plane: wave.plane = 1; break;
            // A copter drops two or three of the four airborne units, 0.5 to 1 s apart.
            case UnitType.Copter: wave.Copters = new Copters(1, new Vector2(2, 4), new Vector2(0.5f, 1f), Airborne, AirborneWeights); break;
            case UnitType.HeavyCopter: wave.HeavyCopters = new HeavyCopters(1, new Vector2(2, 4), Airborne, AirborneWeights); break;
            case UnitType.Missle: wave.missle = 1; break;
            // A troop of three to five bees.
            case UnitType.Bee: wave.BeesTroop = 1; wave.BeesTroopCount = new Vector2(3, 6); break;
            // A civilian is no kill: it comes beside two pistolers, so the wave is not empty.
            case UnitType.Trindun: wave.civillian = 1; wave.pistoler = 2; break;
            case UnitType.Cow: wave.Cow = 1; wave.pistoler = 2; break;
            case UnitType.Pygmy: wave.Pygmy = 1; break;
            case UnitType.PygmyDemon: wave.PygmyDemon = 1; break;
            case UnitType.CrabSmall: wave.CrabSmall = 1; break;
            case UnitType.Biker: wave.Biker = 1; break;
            case UnitType.Sniper: wave.Sniper = 1; break;
            case UnitType.Dino: wave.Dino = 1; break;
            case UnitType.Katyusha: wave.Katyusha = 1; break;
            case UnitType.Crab: wave.Crab = 1; break;
            case UnitType.PygmyGod: wave.PygmyGod = 1; break;
        }
        return wave;
    }

    /// <summary>
    /// A space wave brings one type of the space spawner, in turn by wave id (id % 12): the soldiers,
    /// the ship, the zeppelin, the missile, the three meteorites, and the civilians (cow, trindun),
    /// each beside a soldier, as a wave of civilians alone counts as empty. The space boss waves
    /// bring their boss instead.
    /// </summary>
    public static SpaceWave Space(int id)
    {
        var wave = new SpaceWave()
        {
            id = id,
            WorldType = WorldType.SpaceWorld,
            EnemyLvl = EnemyLevel,
            waveComplexity = Complexity,
        };
        if (SpaceBosses.TryGetValue(id, out UnitType boss))
        {
            wave.MeteoriteBoss = boss == UnitType.MeteoriteBoss ? 1 : 0;
            // Level 90's Tesla wave brings its second phase, which SpawnWave raises for a count of 2.
            wave.Tesla = boss != UnitType.Tesla ? 0 : id == 100007 ? 2 : 1;
            return wave;
        }
        switch (id % 12)
        {
            case 0: wave.SpacePistoler = 1; break;
            case 1: wave.SpaceRifleman = 1; break;
            case 2: wave.SpaceSwordsman = 1; break;
            case 3: wave.SpaceTntMan = 1; break;
            case 4: wave.SpaceMissile = 1; break;
            case 5: wave.MeteoriteMedium = 1; break;
            case 6: wave.MeteoriteBig = 1; break;
            case 7: wave.SpaceShip = 1; break;
            case 8: wave.SpaceZeppelin = 1; break;
            case 9: wave.MeteoriteSmall = 1; break;
            case 10: wave.Cow = 1; wave.SpacePistoler = 1; break;
            default: wave.SpaceTrindun = 1; wave.SpacePistoler = 1; break;
        }
        return wave;
    }

    /// <summary>
    /// The boss each space boss wave (the bossWaveId of a space story level) brings: the space bosses
    /// of the code, in turn (level 18: 100005, 60: 100009, 90: 100007, 120: 100008).
    /// </summary>
    static readonly Dictionary<int, UnitType> SpaceBosses = new Dictionary<int, UnitType>()
    {
        { 100005, UnitType.Tesla },
        { 100009, UnitType.MeteoriteBoss },
        { 100007, UnitType.Tesla },
        { 100008, UnitType.MeteoriteBoss },
    };

    /// <summary>
    /// A water wave brings one type of the water spawner, in turn by wave id (id % 14): the
    /// soldiers, the small and big ships, the submarine and its boss, a piranha troop of two to four,
    /// the civilians (cow, trindun), each beside a soldier, and the air units it shares with the city
    /// (plane, missile, heavy copter).
    /// </summary>
    public static WaterWave Water(int id)
    {
        var wave = new WaterWave()
        {
            id = id,
            WorldType = WorldType.WaterWorld,
            EnemyLvl = EnemyLevel,
            waveComplexity = Complexity,
        };
        switch (id % 14)
        {
            case 0: wave.Cow = 1; wave.WaterPistoler = 1; break;
            case 1: wave.plane = 1; break;
            case 2: wave.missle = 1; break;
            case 3: wave.HeavyCopters = new HeavyCopters(1, new Vector2(2, 4), Airborne, AirborneWeights); break;
            case 4: wave.Trindun = 1; wave.WaterPistoler = 1; break;
            case 5: wave.SmallShip = 1; break;
            case 6: wave.PiranhaTroop = 1; wave.PiranhaTroopCount = new Vector2(2, 5); break;
            case 7: wave.WaterPistoler = 1; break;
            case 8: wave.Submarine = 1; break;
            case 9: wave.WaterRifleman = 1; break;
            case 10: wave.WaterSwordsman = 1; break;
            case 11: wave.WaterTntMan = 1; break;
            case 12: wave.BigShip = 1; break;
            default: wave.SubmarineBoss = 1; break;
        }
        return wave;
    }

    /// <summary>
    /// Adds the three fallback waves, each in its own world. Throws ArgumentException if the table
    /// already holds one of their ids.
    /// </summary>
    public static void AddFallbacks(Dictionary<int, Wave> waves)
    {
        waves.Add(CityFallbackId, City(CityFallbackId));
        waves.Add(SpaceFallbackId, Space(SpaceFallbackId));
        waves.Add(WaterFallbackId, Water(WaterFallbackId));
    }
}
