/*
 * Builds balance tables for many enemy kinds, keyed by enemy level, plus a small time-mode table
 * and a set of private boss damage and heal constants. Field initializers run first, filling
 * TimeModeStats and the readonly ints. The constructor body then assigns each enemy table in turn,
 * so the tables exist only once an EnemyStats object has been constructed. Each entry is a
 * concrete stats subclass filled by an object initializer and stored under the base Stats type.
 * Many of its members come from UnityEngine.Random.Range, drawn once at that moment, so the stored
 * entry keeps that single result. Most tables cover levels 1 to 11 and the cow table stops at 10;
 * the dictionary indexer throws KeyNotFoundException for any level that has no entry.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class EnemyStats
{
    #region BossNuclearDamages
    /// <summary>
    /// Boss nuclear and fury values, held as private readonly ints, so they can only be set here or
    /// inside a constructor. Under the nuclear names, the heavy tank gets 12, the zeppelin 9, the
    /// heavy copter 5, the submarine boss 11 and the big ship 10, and each fury value is 1. Some
    /// names carry a leading underscore and others don't; they are referenced exactly as spelled.
    /// </summary>
    readonly private int _heavyTankNuclearDamage = 12;
    readonly private int _zeppelinNuclearDamage = 9;
    readonly private int _heavyTankFuryDamage = 1;
    readonly private int _zeppelinFuryDamage = 1;
    /// <summary>
    /// A health value of 2 placed among the boss damage constants. Like its neighbours it is
    /// readonly, so the 2 is fixed once construction finishes.
    /// </summary>
    readonly private int helmetHealth = 2;
    readonly private int _heavyCopterFuryDamage = 1;
    readonly private int _submarineBossFuryDamage = 1;
    /// <summary>
    /// The heavy copter's nuclear value of 5 is the smallest in this group; the heavy tank's 12 is
    /// the largest.
    /// </summary>
    readonly private int _heavyCopterNuclearDamage = 5;
    /// <summary>
    /// Spelled without the underscore used by the matching fury field above; both names must be
    /// used exactly as written.
    /// </summary>
    readonly private int submarineBossNuclearDamage = 11;
    readonly private int bigShipNuclearDamage = 10;
    readonly private int bigShipFuryDamage = 1;
    #endregion


    #region TimeModeStats

    /// <summary>
    /// Public and not readonly, so other code can replace the whole dictionary or edit its entries
    /// after construction. It is built by a field initializer, which runs before the constructor
    /// body. An instance field initializer can't read instance members, so KILL_STEP_IN_TIME_MODE
    /// must be a constant or a static member. Keys run from 1 to 5, and the second constructor
    /// argument drops by 10 per step: key 1 gives 60, key 3 gives 40 and key 5 gives 20. Key 0 or
    /// key 6 has no entry, so the indexer throws for them.
    /// </summary>
    public Dictionary<int, TimeModeParams> TimeModeStats = new Dictionary<int, TimeModeParams>()
    {
        {
            1,
            new TimeModeParams(KILL_STEP_IN_TIME_MODE, 60)
        },
        {
            2,
            new TimeModeParams(KILL_STEP_IN_TIME_MODE, 50)
        },
        {
            3,
            new TimeModeParams(KILL_STEP_IN_TIME_MODE, 40)
        },
        {
            4,
            new TimeModeParams(KILL_STEP_IN_TIME_MODE, 30)
        },
        {
            5,
            new TimeModeParams(KILL_STEP_IN_TIME_MODE, 20)
        }
    };

    #endregion


    #region BossDamages&Heals

    /// <summary>
    /// Trindun heal amount, fixed at 30. Neither Trindun table below sets Heals, so this value
    /// stands outside the per-level tables.
    /// </summary>
    readonly private int _trindunHeals = 30;
    /// <summary>
    /// This is a field initializer, so TeslaNuclearDamage must be a constant or a static member.
    /// Because it is an int, its value is copied into this field when the object is built; if it is
    /// a mutable static that changes later, this field keeps the old value.
    /// </summary>
    readonly private int _trindunTapDamage = TeslaNuclearDamage;

    #endregion

    /// <summary>
    /// Assigns every per-level table in sequence, and each construction creates fresh dictionaries
    /// and freshly rolled values. Code that still holds a table from an older EnemyStats instance
    /// keeps that older table's numbers. UnityEngine.Random draws from one shared generator. If a
    /// seed has been set before construction, adding, removing or reordering any Random.Range call
    /// here changes every value drawn after it. Float overloads of Random.Range include both
    /// bounds. Int overloads exclude the upper bound, which matters for every integer count below.
    /// </summary>
    public EnemyStats()
    {
        // Pistoler rows keep Heals 1, damage 2 and Score 100 at every level; hit count, attack
        // delay and speed vary. hitCount uses the int overload, so its upper bound is never
        // reached. Level 1 is fixed at 1, and level 2's Random.Range(1, 3) gives 1 or 2. Level 6's
        // Random.Range(2, 5) gives 2 to 4, and levels 10 and 11 give 4 or 5. Every
        // AttackDelayRange pair here is 0.4 wide, sliding from (0.7, 1.1) down to (0.5, 0.9).
        // Level 11 copies level 10 in every argument, but it is drawn separately.
        PistolerStats = new Dictionary<int, Stats>()
        {
            { 1, new PistolerStats{EnemyLevel = 1, Heals = 1, damage = 2, hitCount = 1, AttackDelayRange = new Vector2(0.7f, 1.1f), speed = Random.Range(0.58f, 0.6f), Score = 100 }},
            { 2, new PistolerStats{EnemyLevel = 2, Heals = 1, damage = 2, hitCount = Random.Range(1, 3), AttackDelayRange = new Vector2(0.68f, 1.08f), speed = Random.Range(0.6f, 0.62f), Score = 100 }},
            { 3, new PistolerStats{EnemyLevel = 3, Heals = 1, damage = 2, hitCount = Random.Range(1, 4), AttackDelayRange = new Vector2(0.66f, 1.06f), speed = Random.Range(0.52f, 0.64f), Score = 100 }},
            { 4, new PistolerStats{EnemyLevel = 4, Heals = 1, damage = 2, hitCount = Random.Range(1, 4), AttackDelayRange = new Vector2(0.64f, 1.04f), speed = Random.Range(0.54f, 0.67f), Score = 100 }},
            { 5, new PistolerStats{EnemyLevel = 5, Heals = 1, damage = 2, hitCount = Random.Range(2, 4), AttackDelayRange = new Vector2(0.62f, 1.02f), speed = Random.Range(0.67f, 0.69f), Score = 100 }},
            { 6, new PistolerStats{EnemyLevel = 6, Heals = 1, damage = 2, hitCount = Random.Range(2, 5), AttackDelayRange = new Vector2(0.60f, 1.00f), speed = Random.Range(0.69f, 0.72f), Score = 100 }},
            { 7, new PistolerStats{EnemyLevel = 7, Heals = 1, damage = 2, hitCount = Random.Range(3, 5), AttackDelayRange = new Vector2(0.58f, 0.98f), speed = Random.Range(0.62f, 0.74f), Score = 100 }},
            { 8, new PistolerStats{EnemyLevel = 8, Heals = 1, damage = 2, hitCount = Random.Range(2, 6), AttackDelayRange = new Vector2(0.56f, 0.96f), speed = Random.Range(0.74f, 0.76f), Score = 100 }},
            { 9, new PistolerStats{EnemyLevel = 9, Heals = 1, damage = 2, hitCount = Random.Range(3, 6), AttackDelayRange = new Vector2(0.53f, 0.93f), speed = Random.Range(0.76f, 0.79f), Score = 100 }},
            { 10, new PistolerStats{EnemyLevel = 10, Heals = 1, damage = 2, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.50f, 0.90f), speed = Random.Range(0.79f, 0.82f), Score = 100 }},
            { 11, new PistolerStats{EnemyLevel = 11, Heals = 1, damage = 2, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.50f, 0.90f), speed = Random.Range(0.79f, 0.82f), Score = 100 }},

        };

        // Uses the same Heals, damage, hitCount bounds and attack delay pairs as the Pistoler
        // table, so the two kinds differ only in speed. Speed starts between 0.48 and 0.52 at
        // level 1 and rises to between 0.78 and 0.82 at levels 10 and 11. Each row still rolls its
        // own hitCount and speed, so matching arguments don't mean matching stored values.
        WaterPistolerStats = new Dictionary<int, Stats>()
        {
            { 1, new WaterPistolerStats{EnemyLevel = 1, Heals = 1, damage = 2, hitCount = 1, AttackDelayRange = new Vector2(0.7f, 1.1f), speed = Random.Range(0.48f, 0.52f), Score = 100 }},
            { 2, new WaterPistolerStats{EnemyLevel = 2, Heals = 1, damage = 2, hitCount = Random.Range(1, 3), AttackDelayRange = new Vector2(0.68f, 1.08f), speed = Random.Range(0.51f, 0.55f), Score = 100 }},
            { 3, new WaterPistolerStats{EnemyLevel = 3, Heals = 1, damage = 2, hitCount = Random.Range(1, 4), AttackDelayRange = new Vector2(0.66f, 1.06f), speed = Random.Range(0.54f, 0.58f), Score = 100 }},
            { 4, new WaterPistolerStats{EnemyLevel = 4, Heals = 1, damage = 2, hitCount = Random.Range(1, 4), AttackDelayRange = new Vector2(0.64f, 1.04f), speed = Random.Range(0.57f, 0.61f), Score = 100 }},
            { 5, new WaterPistolerStats{EnemyLevel = 5, Heals = 1, damage = 2, hitCount = Random.Range(2, 4), AttackDelayRange = new Vector2(0.62f, 1.02f), speed = Random.Range(0.6f, 0.64f), Score = 100 }},
            { 6, new WaterPistolerStats{EnemyLevel = 6, Heals = 1, damage = 2, hitCount = Random.Range(2, 5), AttackDelayRange = new Vector2(0.60f, 1.00f), speed = Random.Range(0.64f, 0.7f), Score = 100 }},
            { 7, new WaterPistolerStats{EnemyLevel = 7, Heals = 1, damage = 2, hitCount = Random.Range(3, 5), AttackDelayRange = new Vector2(0.58f, 0.98f), speed = Random.Range(0.67f, 0.71f), Score = 100 }},
            { 8, new WaterPistolerStats{EnemyLevel = 8, Heals = 1, damage = 2, hitCount = Random.Range(2, 6), AttackDelayRange = new Vector2(0.56f, 0.96f), speed = Random.Range(0.71f, 0.75f), Score = 100 }},
            { 9, new WaterPistolerStats{EnemyLevel = 9, Heals = 1, damage = 2, hitCount = Random.Range(3, 6), AttackDelayRange = new Vector2(0.53f, 0.93f), speed = Random.Range(0.74f, 0.78f), Score = 100 }},
            { 10, new WaterPistolerStats{EnemyLevel = 10, Heals = 1, damage = 2, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.50f, 0.90f), speed = Random.Range(0.78f, 0.82f), Score = 100 }},
            { 11, new WaterPistolerStats{EnemyLevel = 11, Heals = 1, damage = 2, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.50f, 0.90f), speed = Random.Range(0.78f, 0.82f), Score = 100 }},
        };

        // Hit counts match the Pistoler table, but every attack delay pair here is only 0.2 wide,
        // from (0.7, 0.9) down to (0.5, 0.7), so the gap between attacks varies less. Speeds are
        // higher throughout, starting between 0.65 and 0.67 and rising to between 0.92 and 0.96 at
        // levels 10 and 11.
        SpacePistolerStats = new Dictionary<int, Stats>()
        {
            { 1, new SpacePistolerStats{EnemyLevel = 1, Heals = 1, damage = 2, hitCount = 1, AttackDelayRange = new Vector2(0.7f, 0.9f), speed = Random.Range(0.65f, 0.67f), Score = 100 }},
            { 2, new SpacePistolerStats{EnemyLevel = 2, Heals = 1, damage = 2, hitCount = Random.Range(1, 3), AttackDelayRange = new Vector2(0.68f, 0.88f), speed = Random.Range(0.68f, 0.7f), Score = 100 }},
            { 3, new SpacePistolerStats{EnemyLevel = 3, Heals = 1, damage = 2, hitCount = Random.Range(1, 4), AttackDelayRange = new Vector2(0.66f, 0.86f), speed = Random.Range(0.71f, 0.73f), Score = 100 }},
            { 4, new SpacePistolerStats{EnemyLevel = 4, Heals = 1, damage = 2, hitCount = Random.Range(1, 4), AttackDelayRange = new Vector2(0.64f, 0.84f), speed = Random.Range(0.74f, 0.76f), Score = 100 }},
            { 5, new SpacePistolerStats{EnemyLevel = 5, Heals = 1, damage = 2, hitCount = Random.Range(2, 4), AttackDelayRange = new Vector2(0.62f, 0.82f), speed = Random.Range(0.77f, 0.79f), Score = 100 }},
            { 6, new SpacePistolerStats{EnemyLevel = 6, Heals = 1, damage = 2, hitCount = Random.Range(2, 5), AttackDelayRange = new Vector2(0.60f, 0.80f), speed = Random.Range(0.8f, 0.82f), Score = 100 }},
            { 7, new SpacePistolerStats{EnemyLevel = 7, Heals = 1, damage = 2, hitCount = Random.Range(3, 5), AttackDelayRange = new Vector2(0.58f, 0.78f), speed = Random.Range(0.83f, 0.85f), Score = 100 }},
            { 8, new SpacePistolerStats{EnemyLevel = 8, Heals = 1, damage = 2, hitCount = Random.Range(2, 6), AttackDelayRange = new Vector2(0.56f, 0.76f), speed = Random.Range(0.86f, 0.88f), Score = 100 }},
            { 9, new SpacePistolerStats{EnemyLevel = 9, Heals = 1, damage = 2, hitCount = Random.Range(3, 6), AttackDelayRange = new Vector2(0.53f, 0.73f), speed = Random.Range(0.89f, 0.91f), Score = 100 }},
            { 10, new SpacePistolerStats{EnemyLevel = 10, Heals = 1, damage = 2, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.50f, 0.70f), speed = Random.Range(0.92f, 0.96f), Score = 100 }},
            { 11, new SpacePistolerStats{EnemyLevel = 11, Heals = 1, damage = 2, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.50f, 0.70f), speed = Random.Range(0.92f, 0.96f), Score = 100 }},
        };

        // Riflemen set damage 1 and a Bursts count drawn with the int overload, which excludes the
        // upper bound. Level 1's Random.Range(1, 2) is always 1, and level 3's Random.Range(2, 3)
        // is always 2. Level 7's Random.Range(3, 7) gives 3 to 6, and levels 10 and 11 give 4 to
        // 7. shootsInBurst is stored as a Vector2 pair and is not drawn in this constructor; it
        // widens from (2,3) at level 1 to (4,8) at level 10. The attack delay pairs start at
        // (0.55, 0.95) and tighten to (0.42, 0.68).
        RiflemanStats = new Dictionary<int, Stats>()
        {
            { 1, new RiflemanStats{EnemyLevel = 1, Heals = 1, damage = 1, Bursts = Random.Range(1, 2), shootsInBurst = new Vector2(2,3), AttackDelayRange = new Vector2(0.55f, 0.95f), speed = Random.Range(0.48f, 0.50f), Score = 100}},
            { 2, new RiflemanStats{EnemyLevel = 2, Heals = 1, damage = 1, Bursts = Random.Range(1, 3), shootsInBurst = new Vector2(2,4), AttackDelayRange = new Vector2(0.58f, 0.92f), speed = Random.Range(0.50f, 0.52f), Score = 100}},
            { 3, new RiflemanStats{EnemyLevel = 3, Heals = 1, damage = 1, Bursts = Random.Range(2, 3), shootsInBurst = new Vector2(2,5), AttackDelayRange = new Vector2(0.56f, 0.89f), speed = Random.Range(0.52f, 0.54f), Score = 100}},
            { 4, new RiflemanStats{EnemyLevel = 4, Heals = 1, damage = 1, Bursts = Random.Range(2, 4), shootsInBurst = new Vector2(2,5), AttackDelayRange = new Vector2(0.54f, 0.86f), speed = Random.Range(0.54f, 0.56f), Score = 100}},
            { 5, new RiflemanStats{EnemyLevel = 5, Heals = 1, damage = 1, Bursts = Random.Range(3, 5), shootsInBurst = new Vector2(2,6), AttackDelayRange = new Vector2(0.52f, 0.83f), speed = Random.Range(0.56f, 0.58f), Score = 100}},
            { 6, new RiflemanStats{EnemyLevel = 6, Heals = 1, damage = 1, Bursts = Random.Range(3, 6), shootsInBurst = new Vector2(2,6), AttackDelayRange = new Vector2(0.50f, 0.80f), speed = Random.Range(0.59f, 0.61f), Score = 100}},
            { 7, new RiflemanStats{EnemyLevel = 7, Heals = 1, damage = 1, Bursts = Random.Range(3, 7), shootsInBurst = new Vector2(3,6), AttackDelayRange = new Vector2(0.48f, 0.77f), speed = Random.Range(0.61f, 0.63f), Score = 100}},
            { 8, new RiflemanStats{EnemyLevel = 8, Heals = 1, damage = 1, Bursts = Random.Range(4, 6), shootsInBurst = new Vector2(3,7), AttackDelayRange = new Vector2(0.46f, 0.74f), speed = Random.Range(0.63f, 0.65f), Score = 100}},
            { 9, new RiflemanStats{EnemyLevel = 9, Heals = 1, damage = 1, Bursts = Random.Range(4, 7), shootsInBurst = new Vector2(4,7), AttackDelayRange = new Vector2(0.44f, 0.71f), speed = Random.Range(0.65f, 0.67f), Score = 100}},
            { 10, new RiflemanStats{EnemyLevel = 10, Heals = 1, damage = 1, Bursts = Random.Range(4, 8), shootsInBurst = new Vector2(4,8), AttackDelayRange = new Vector2(0.42f, 0.68f), speed = Random.Range(0.67f, 0.70f), Score = 100}},
            { 11, new RiflemanStats{EnemyLevel = 11, Heals = 1, damage = 1, Bursts = Random.Range(4, 8), shootsInBurst = new Vector2(4,8), AttackDelayRange = new Vector2(0.42f, 0.68f), speed = Random.Range(0.67f, 0.70f), Score = 100}},
        };

        // Bursts and attack delay pairs match the Rifleman table, but shootsInBurst starts higher
        // at (3,4) and reaches (5,10) at levels 10 and 11. The pair does not grow steadily: level
        // 3 has (3,6) and level 4 goes back to (3,5). Speed runs from 0.46–0.50 at level 1 to
        // 0.73–0.77 at levels 10 and 11.
        WaterRiflemanStats = new Dictionary<int, Stats>()
        {
            { 1, new WaterRiflemanStats{EnemyLevel = 1, Heals = 1, damage = 1, Bursts = Random.Range(1, 2), shootsInBurst = new Vector2(3,4), AttackDelayRange = new Vector2(0.55f, 0.95f), speed = Random.Range(0.46f, 0.50f), Score = 100}},
            { 2, new WaterRiflemanStats{EnemyLevel = 2, Heals = 1, damage = 1, Bursts = Random.Range(1, 3), shootsInBurst = new Vector2(3,5), AttackDelayRange = new Vector2(0.58f, 0.92f), speed = Random.Range(0.49f, 0.53f), Score = 100}},
            { 3, new WaterRiflemanStats{EnemyLevel = 3, Heals = 1, damage = 1, Bursts = Random.Range(2, 3), shootsInBurst = new Vector2(3,6), AttackDelayRange = new Vector2(0.56f, 0.89f), speed = Random.Range(0.52f, 0.56f), Score = 100}},
            { 4, new WaterRiflemanStats{EnemyLevel = 4, Heals = 1, damage = 1, Bursts = Random.Range(2, 4), shootsInBurst = new Vector2(3,5), AttackDelayRange = new Vector2(0.54f, 0.86f), speed = Random.Range(0.55f, 0.59f), Score = 100}},
            { 5, new WaterRiflemanStats{EnemyLevel = 5, Heals = 1, damage = 1, Bursts = Random.Range(3, 5), shootsInBurst = new Vector2(3,6), AttackDelayRange = new Vector2(0.52f, 0.83f), speed = Random.Range(0.58f, 0.62f), Score = 100}},
            { 6, new WaterRiflemanStats{EnemyLevel = 6, Heals = 1, damage = 1, Bursts = Random.Range(3, 6), shootsInBurst = new Vector2(3,7), AttackDelayRange = new Vector2(0.50f, 0.80f), speed = Random.Range(0.61f, 0.65f), Score = 100}},
            { 7, new WaterRiflemanStats{EnemyLevel = 7, Heals = 1, damage = 1, Bursts = Random.Range(3, 7), shootsInBurst = new Vector2(4,8), AttackDelayRange = new Vector2(0.48f, 0.77f), speed = Random.Range(0.64f, 0.68f), Score = 100}},
            { 8, new WaterRiflemanStats{EnemyLevel = 8, Heals = 1, damage = 1, Bursts = Random.Range(4, 6), shootsInBurst = new Vector2(4,9), AttackDelayRange = new Vector2(0.46f, 0.74f), speed = Random.Range(0.67f, 0.71f), Score = 100}},
            { 9, new WaterRiflemanStats{EnemyLevel = 9, Heals = 1, damage = 1, Bursts = Random.Range(4, 7), shootsInBurst = new Vector2(5,9), AttackDelayRange = new Vector2(0.44f, 0.71f), speed = Random.Range(0.70f, 0.74f), Score = 100}},
            { 10, new WaterRiflemanStats{EnemyLevel = 10, Heals = 1, damage = 1, Bursts = Random.Range(4, 8), shootsInBurst = new Vector2(5,10), AttackDelayRange = new Vector2(0.42f, 0.68f), speed = Random.Range(0.73f, 0.77f), Score = 100}},
            { 11, new WaterRiflemanStats{EnemyLevel = 11, Heals = 1, damage = 1, Bursts = Random.Range(4, 8), shootsInBurst = new Vector2(5,10), AttackDelayRange = new Vector2(0.42f, 0.68f), speed = Random.Range(0.73f, 0.77f), Score = 100}},
        };

        // Bursts, shootsInBurst and attack delay pairs are the same as in WaterRiflemanStats, row
        // for row. Only speed differs: it starts between 0.66 and 0.70 and ends between 0.93 and
        // 0.97. Every row gives each draw its own Random.Range call, so two instances rarely end
        // up with identical numbers.
        SpaceRiflemanStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceRiflemanStats{EnemyLevel = 1, Heals = 1, damage = 1, Bursts = Random.Range(1, 2), shootsInBurst = new Vector2(3,4), AttackDelayRange = new Vector2(0.55f, 0.95f), speed = Random.Range(0.66f, 0.70f), Score = 100}},
            { 2, new SpaceRiflemanStats{EnemyLevel = 2, Heals = 1, damage = 1, Bursts = Random.Range(1, 3), shootsInBurst = new Vector2(3,5), AttackDelayRange = new Vector2(0.58f, 0.92f), speed = Random.Range(0.69f, 0.73f), Score = 100}},
            { 3, new SpaceRiflemanStats{EnemyLevel = 3, Heals = 1, damage = 1, Bursts = Random.Range(2, 3), shootsInBurst = new Vector2(3,6), AttackDelayRange = new Vector2(0.56f, 0.89f), speed = Random.Range(0.72f, 0.76f), Score = 100}},
            { 4, new SpaceRiflemanStats{EnemyLevel = 4, Heals = 1, damage = 1, Bursts = Random.Range(2, 4), shootsInBurst = new Vector2(3,5), AttackDelayRange = new Vector2(0.54f, 0.86f), speed = Random.Range(0.75f, 0.79f), Score = 100}},
            { 5, new SpaceRiflemanStats{EnemyLevel = 5, Heals = 1, damage = 1, Bursts = Random.Range(3, 5), shootsInBurst = new Vector2(3,6), AttackDelayRange = new Vector2(0.52f, 0.83f), speed = Random.Range(0.78f, 0.82f), Score = 100}},
            { 6, new SpaceRiflemanStats{EnemyLevel = 6, Heals = 1, damage = 1, Bursts = Random.Range(3, 6), shootsInBurst = new Vector2(3,7), AttackDelayRange = new Vector2(0.50f, 0.80f), speed = Random.Range(0.81f, 0.85f), Score = 100}},
            { 7, new SpaceRiflemanStats{EnemyLevel = 7, Heals = 1, damage = 1, Bursts = Random.Range(3, 7), shootsInBurst = new Vector2(4,8), AttackDelayRange = new Vector2(0.48f, 0.77f), speed = Random.Range(0.84f, 0.88f), Score = 100}},
            { 8, new SpaceRiflemanStats{EnemyLevel = 8, Heals = 1, damage = 1, Bursts = Random.Range(4, 6), shootsInBurst = new Vector2(4,9), AttackDelayRange = new Vector2(0.46f, 0.74f), speed = Random.Range(0.87f, 0.91f), Score = 100}},
            { 9, new SpaceRiflemanStats{EnemyLevel = 9, Heals = 1, damage = 1, Bursts = Random.Range(4, 7), shootsInBurst = new Vector2(5,9), AttackDelayRange = new Vector2(0.44f, 0.71f), speed = Random.Range(0.90f, 0.94f), Score = 100}},
            { 10, new SpaceRiflemanStats{EnemyLevel = 10, Heals = 1, damage = 1, Bursts = Random.Range(4, 8), shootsInBurst = new Vector2(5,10), AttackDelayRange = new Vector2(0.42f, 0.68f), speed = Random.Range(0.93f, 0.97f), Score = 100}},
            { 11, new SpaceRiflemanStats{EnemyLevel = 11, Heals = 1, damage = 1, Bursts = Random.Range(4, 8), shootsInBurst = new Vector2(5,10), AttackDelayRange = new Vector2(0.42f, 0.68f), speed = Random.Range(0.93f, 0.97f), Score = 100}},
        };

        // Swordman rows set no attack delay or hit count, only Heals 1, damage 2, speed and Score
        // 100. Speed bands rise each level, from 0.90–0.92 at level 1 to 1.27–1.29 at level 11.
        // Unlike most tables here, level 11 does not repeat level 10, which uses 1.23–1.27.
        SwordmanStats = new Dictionary<int, Stats>()
        {
            { 1, new SwordmanStats{EnemyLevel = 1, Heals = 1, damage = 2, speed = Random.Range(0.9f, 0.92f), Score = 100}},
            { 2, new SwordmanStats{EnemyLevel = 2, Heals = 1, damage = 2, speed = Random.Range(0.94f, 0.96f), Score = 100}},
            { 3, new SwordmanStats{EnemyLevel = 3, Heals = 1, damage = 2, speed = Random.Range(0.98f, 0.99f), Score = 100}},
            { 4, new SwordmanStats{EnemyLevel = 4, Heals = 1, damage = 2, speed = Random.Range(0.99f, 1.04f), Score = 100}},
            { 5, new SwordmanStats{EnemyLevel = 5, Heals = 1, damage = 2, speed = Random.Range(1.04f, 1.07f), Score = 100}},
            { 6, new SwordmanStats{EnemyLevel = 6, Heals = 1, damage = 2, speed = Random.Range(1.07f, 1.10f), Score = 100}},
            { 7, new SwordmanStats{EnemyLevel = 7, Heals = 1, damage = 2, speed = Random.Range(1.10f, 1.14f), Score = 100}},
            { 8, new SwordmanStats{EnemyLevel = 8, Heals = 1, damage = 2, speed = Random.Range(1.14f, 1.19f), Score = 100}},
            { 9, new SwordmanStats{EnemyLevel = 9, Heals = 1, damage = 2, speed = Random.Range(1.19f, 1.23f), Score = 100}},
            { 10, new SwordmanStats{EnemyLevel = 10, Heals = 1, damage = 2, speed = Random.Range(1.23f, 1.27f), Score = 100}},
            { 11, new SwordmanStats{EnemyLevel = 11, Heals = 1, damage = 2, speed = Random.Range(1.27f, 1.29f), Score = 100}},
        };
        
        // Every row passes the same arguments: Heals 95, damage 20, speed between 1.85 and 1.95,
        // and Score 100. Each row makes its own speed draw, so two levels can still store
        // different speeds, for example 1.86 at level 2 and 1.94 at level 7.
        BikerStats = new Dictionary<int, Stats>()
        {
            { 1, new BikerStats{EnemyLevel = 1, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 2, new BikerStats{EnemyLevel = 2, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 3, new BikerStats{EnemyLevel = 3, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 4, new BikerStats{EnemyLevel = 4, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 5, new BikerStats{EnemyLevel = 5, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 6, new BikerStats{EnemyLevel = 6, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 7, new BikerStats{EnemyLevel = 7, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 8, new BikerStats{EnemyLevel = 8, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 9, new BikerStats{EnemyLevel = 9, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 10, new BikerStats{EnemyLevel = 10, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
            { 11, new BikerStats{EnemyLevel = 11, Heals = 95, damage = 20, speed = Random.Range(1.85f, 1.95f), Score = 100}},
        }; 

        // The only table here with no Random call at all. Every level stores Heals 85, damage 25,
        // speed 1.5 and Score 100, so changing any level's value means editing all eleven rows to
        // keep them equal.
        SniperStats = new Dictionary<int, Stats>()
        {
            { 1, new SniperStats{EnemyLevel = 1, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 2, new SniperStats{EnemyLevel = 2, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 3, new SniperStats{EnemyLevel = 3, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 4, new SniperStats{EnemyLevel = 4, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 5, new SniperStats{EnemyLevel = 5, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 6, new SniperStats{EnemyLevel = 6, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 7, new SniperStats{EnemyLevel = 7, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 8, new SniperStats{EnemyLevel = 8, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 9, new SniperStats{EnemyLevel = 9, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 10, new SniperStats{EnemyLevel = 10, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
            { 11, new SniperStats{EnemyLevel = 11, Heals = 85, damage = 25, speed = 1.5f, Score = 100}},
        };
        
        // Speeds are fixed literals, not draws. They climb by about 0.02 per level, from 0.48 at
        // level 1 to 0.65 at level 10. Level 11 leaves that pattern: it has Heals 5 instead of 3
        // and speed 0.55, which is slower than level 10.
        PygmyStats = new Dictionary<int, Stats>()
        {
            { 1, new PygmyStats{EnemyLevel = 1, Heals = 3, damage = 2, speed = 0.48f, Score = 100}},
            { 2, new PygmyStats{EnemyLevel = 2, Heals = 3, damage = 2, speed = 0.50f, Score = 100}},
            { 3, new PygmyStats{EnemyLevel = 3, Heals = 3, damage = 2, speed = 0.52f, Score = 100}},
            { 4, new PygmyStats{EnemyLevel = 4, Heals = 3, damage = 2, speed = 0.54f, Score = 100}},
            { 5, new PygmyStats{EnemyLevel = 5, Heals = 3, damage = 2, speed = 0.56f, Score = 100}},
            { 6, new PygmyStats{EnemyLevel = 6, Heals = 3, damage = 2, speed = 0.58f, Score = 100}},
            { 7, new PygmyStats{EnemyLevel = 7, Heals = 3, damage = 2, speed = 0.59f, Score = 100}},
            { 8, new PygmyStats{EnemyLevel = 8, Heals = 3, damage = 2, speed = 0.61f, Score = 100}},
            { 9, new PygmyStats{EnemyLevel = 9, Heals = 3, damage = 2, speed = 0.63f, Score = 100}},
            { 10, new PygmyStats{EnemyLevel = 10, Heals = 3, damage = 2, speed = 0.65f, Score = 100}},
            { 11, new PygmyStats{EnemyLevel = 11, Heals = 5, damage = 2, speed = 0.55f, Score = 100}}
        };

        // Heals 60, damage 3 and speed 0.8 are the same at every level. HitDelay is (1.8, 1.8)
        // throughout, so both parts of the pair hold the same number. ShootsAtPosition is (3, 5)
        // for levels 1 to 8, then (3, 3) at level 9 and (3, 4) at levels 10 and 11.
        CrabStats = new Dictionary<int, Stats>()
        {
            { 1, new CrabStats{EnemyLevel = 1, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 2, new CrabStats{EnemyLevel = 2, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 3, new CrabStats{EnemyLevel = 3, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 4, new CrabStats{EnemyLevel = 4, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 5, new CrabStats{EnemyLevel = 5, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 6, new CrabStats{EnemyLevel = 6, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 7, new CrabStats{EnemyLevel = 7, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 8, new CrabStats{EnemyLevel = 8, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 5), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 9, new CrabStats{EnemyLevel = 9, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 3), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 10, new CrabStats{EnemyLevel = 10, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 4), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 11, new CrabStats{EnemyLevel = 11, Heals = 60, damage = 3, ShootsAtPosition = new Vector2(3, 4), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
        };

        // Small crabs have Heals 1, damage 2, ShootsAtPosition (1, 1) and HitDelay (1.8, 1.8) at
        // every level. Only speed changes: it is a fixed literal rising from 0.8 to 0.94, in steps
        // of 0.02 up to level 6 and 0.01 after that.
        CrabSmallStats = new Dictionary<int, Stats>()
        {
            { 1, new CrabSmallStats{ EnemyLevel = 1, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.8f, Score = 100}},
            { 2, new CrabSmallStats{EnemyLevel = 2, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.82f, Score = 100}},
            { 3, new CrabSmallStats{EnemyLevel = 3, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.84f, Score = 100}},
            { 4, new CrabSmallStats{EnemyLevel = 4, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.86f, Score = 100}},
            { 5, new CrabSmallStats{EnemyLevel = 5, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.88f, Score = 100}},
            { 6, new CrabSmallStats{EnemyLevel = 6, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.89f, Score = 100}},
            { 7, new CrabSmallStats{EnemyLevel = 7, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.9f, Score = 100}},
            { 8, new CrabSmallStats{EnemyLevel = 8, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.91f, Score = 100}},
            { 9, new CrabSmallStats{EnemyLevel = 9, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.92f, Score = 100}},
            { 10, new CrabSmallStats{EnemyLevel = 10, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.93f, Score = 100}},
            { 11, new CrabSmallStats{EnemyLevel = 11, Heals = 1, damage = 2, ShootsAtPosition = new Vector2(1, 1), HitDelay = new Vector2(1.8f, 1.8f), speed = 0.94f, Score = 100}},
        };

        // Heals 40, damage 2 and speed 1.4 never change. The attack delay pair is (0.2, 0.9) for
        // levels 1 to 8. It jumps to (1.2, 1.5) at level 9, eases to (1.1, 1.3) at level 10, and
        // then drops to (0.7, 0.9) at level 11.
        DinoStats = new Dictionary<int, Stats>()
        {
            { 1, new DinoStats{EnemyLevel = 1, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 2, new DinoStats{EnemyLevel = 2, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 3, new DinoStats{EnemyLevel = 3, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 4, new DinoStats{EnemyLevel = 4, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 5, new DinoStats{EnemyLevel = 5, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 6, new DinoStats{EnemyLevel = 6, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 7, new DinoStats{EnemyLevel = 7, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 8, new DinoStats{EnemyLevel = 8, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.2f, 0.9f), speed = 1.4f, Score = 100}},
            { 9, new DinoStats{EnemyLevel = 9, Heals = 40, damage = 2, AttackDelayRange = new Vector2(1.2f, 1.5f), speed = 1.4f, Score = 100}},
            { 10, new DinoStats{EnemyLevel = 10, Heals = 40, damage = 2, AttackDelayRange = new Vector2(1.1f, 1.3f), speed = 1.4f, Score = 100}},
            { 11, new DinoStats{EnemyLevel = 11, Heals = 40, damage = 2, AttackDelayRange = new Vector2(0.7f, 0.9f), speed = 1.4f, Score = 100}},
        };

        // Heals 60 and damage 9 hold at every level, and speed is a fixed literal. Speed is 1.4 at
        // every level except level 9, which has 1.3, and level 11, which has 1.5.
        PygmyGodStats = new Dictionary<int, Stats>()
        {
            { 1, new PygmyGodStats{EnemyLevel = 1, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 2, new PygmyGodStats{EnemyLevel = 2, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 3, new PygmyGodStats{EnemyLevel = 3, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 4, new PygmyGodStats{EnemyLevel = 4, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 5, new PygmyGodStats{EnemyLevel = 5, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 6, new PygmyGodStats{EnemyLevel = 6, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 7, new PygmyGodStats{EnemyLevel = 7, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 8, new PygmyGodStats{EnemyLevel = 8, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 9, new PygmyGodStats{EnemyLevel = 9, Heals = 60, damage = 9, speed = 1.3f, Score = 100}},
            { 10, new PygmyGodStats{EnemyLevel = 10, Heals = 60, damage = 9, speed = 1.4f, Score = 100}},
            { 11, new PygmyGodStats{EnemyLevel = 11, Heals = 60, damage = 9, speed = 1.5f, Score = 100}},
        };
        
        // Heals 6 and damage 3 are fixed, and speed follows 0.68 + 0.01 × (level − 1). For
        // example, level 6 gives 0.68 + 0.05 = 0.73, and level 11 gives 0.78.
        PygmyDemonStats = new Dictionary<int, Stats>()
        {
            { 1, new PygmyDemonStats{EnemyLevel = 1, Heals = 6, damage = 3, speed = 0.68f, Score = 100}},
            { 2, new PygmyDemonStats{EnemyLevel = 2, Heals = 6, damage = 3, speed = 0.69f, Score = 100}},
            { 3, new PygmyDemonStats{EnemyLevel = 3, Heals = 6, damage = 3, speed = 0.70f, Score = 100}},
            { 4, new PygmyDemonStats{EnemyLevel = 4, Heals = 6, damage = 3, speed = 0.71f, Score = 100}},
            { 5, new PygmyDemonStats{EnemyLevel = 5, Heals = 6, damage = 3, speed = 0.72f, Score = 100}},
            { 6, new PygmyDemonStats{EnemyLevel = 6, Heals = 6, damage = 3, speed = 0.73f, Score = 100}},
            { 7, new PygmyDemonStats{EnemyLevel = 7, Heals = 6, damage = 3, speed = 0.74f, Score = 100}},
            { 8, new PygmyDemonStats{EnemyLevel = 8, Heals = 6, damage = 3, speed = 0.75f, Score = 100}},
            { 9, new PygmyDemonStats{EnemyLevel = 9, Heals = 6, damage = 3, speed = 0.76f, Score = 100}},
            { 10, new PygmyDemonStats{EnemyLevel = 10, Heals = 6, damage = 3, speed = 0.77f, Score = 100}},
            { 11, new PygmyDemonStats{EnemyLevel = 11, Heals = 6, damage = 3, speed = 0.78f, Score = 100}},
        };

        // Rows set only Heals 600, speed 0.5 and Score 100, which are the same at every level;
        // damage is not assigned, so it keeps whatever default the type provides. With no Random
        // calls, every EnemyStats instance builds identical entries here.
        MeteoriteBossStats = new Dictionary<int, Stats>()
        {
            { 1, new MeteoriteBossStats{EnemyLevel = 1, Heals = 600, speed = 0.5f, Score = 100}},
            { 2, new MeteoriteBossStats{EnemyLevel = 2, Heals = 600, speed = 0.5f, Score = 100}},
            { 3, new MeteoriteBossStats{EnemyLevel = 3, Heals = 600, speed = 0.5f, Score = 100}},
            { 4, new MeteoriteBossStats{EnemyLevel = 4, Heals = 600, speed = 0.5f, Score = 100}},
            { 5, new MeteoriteBossStats{EnemyLevel = 5, Heals = 600, speed = 0.5f, Score = 100}},
            { 6, new MeteoriteBossStats{EnemyLevel = 6, Heals = 600, speed = 0.5f, Score = 100}},
            { 7, new MeteoriteBossStats{EnemyLevel = 7, Heals = 600, speed = 0.5f, Score = 100}},
            { 8, new MeteoriteBossStats{EnemyLevel = 8, Heals = 600, speed = 0.5f, Score = 100}},
            { 9, new MeteoriteBossStats{EnemyLevel = 9, Heals = 600, speed = 0.5f, Score = 100}},
            { 10, new MeteoriteBossStats{EnemyLevel = 10, Heals = 600, speed = 0.5f, Score = 100}},
            { 11, new MeteoriteBossStats{EnemyLevel = 11, Heals = 600, speed = 0.5f, Score = 100}},
        };

        // Each Tesla row has a second set of values, with the same numbers at every level. Heals
        // goes from 60 to 65 in HealsSecond. Damage goes from 2 to 5 in DamageSecond, and speed
        // goes from 1.6 to 4.5 in SpeedSecond. Idle speed goes from 1.15 to 2.5. ShootsAtPosition
        // (2, 4) pairs with ShootsAtPositionSecond (3, 5), and monsterIdleTime is (1, 3). To
        // change a single level, edit just that row, because nothing here derives one level from
        // another.
        TeslaStats = new Dictionary<int, Stats>()
        {
            { 1, new TeslaStats{EnemyLevel = 1, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 2, new TeslaStats{EnemyLevel = 2, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 3, new TeslaStats{EnemyLevel = 3, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 4, new TeslaStats{EnemyLevel = 4, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 5, new TeslaStats{EnemyLevel = 5, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 6, new TeslaStats{EnemyLevel = 6, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 7, new TeslaStats{EnemyLevel = 7, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 8, new TeslaStats{EnemyLevel = 8, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 9, new TeslaStats{EnemyLevel = 9, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 10, new TeslaStats{EnemyLevel = 10, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
            { 11, new TeslaStats{EnemyLevel = 11, Heals = 60, HealsSecond = 65, damage = 2, DamageSecond = 5,  monsterIdleTime = new Vector2(1f, 3f), ShootsAtPosition = new Vector2(2f, 4f), ShootsAtPositionSecond = new Vector2(3f, 5f), SpeedSecond = 4.5f, speed = 1.6f, idleSpeed = 1.15f, idleSpeedSecond = 2.5f, Score = 100}},
        };

        // Heals 70, damage 8, speed 0.9 and torpedeAcceleration 0.01 are shared by every level.
        // torpedeStartSpeed is drawn once per row between 2.8 and 3.3. The spawn delay pairs hold
        // two equal numbers: 4.7 on the move and 4.5 on attack for levels 1 to 8. At level 9 the
        // move delay drops to 4.4 and the attack delay rises to 4.9. The move delay keeps dropping
        // by 0.1 per level, down to 4.2 at level 11.
        KatyushaStats = new Dictionary<int, Stats>()
        {
            { 1, new KatyushaStats{EnemyLevel = 1, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 2, new KatyushaStats{EnemyLevel = 2, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 3, new KatyushaStats{EnemyLevel = 3, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 4, new KatyushaStats{EnemyLevel = 4, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 5, new KatyushaStats{EnemyLevel = 5, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 6, new KatyushaStats{EnemyLevel = 6, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 7, new KatyushaStats{EnemyLevel = 7, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 8, new KatyushaStats{EnemyLevel = 8, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.7f, 4.7f), spawnDelayOnAttack = new Vector2(4.5f, 4.5f), Score = 100}},
            { 9, new KatyushaStats{EnemyLevel = 9, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.4f, 4.4f), spawnDelayOnAttack = new Vector2(4.9f, 4.9f), Score = 100}},
            { 10, new KatyushaStats{EnemyLevel = 10, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.3f, 4.3f), spawnDelayOnAttack = new Vector2(4.9f, 4.9f), Score = 100}},
            { 11, new KatyushaStats{EnemyLevel = 11, Heals = 70, damage = 8, speed = 0.9f, torpedeStartSpeed = Random.Range(2.8f, 3.3f), torpedeAcceleration = 0.01f, spawnDelayOnMove = new Vector2(4.2f, 4.2f), spawnDelayOnAttack = new Vector2(4.9f, 4.9f), Score = 100}},
        };

        // Each row passes the same Heals, damage, Score and speed bounds as SwordmanStats, from
        // 0.90–0.92 at level 1 to 1.27–1.29 at level 11. Editing one table does not change the
        // other, because the numbers are written out twice.
        WaterSwordmanStats = new Dictionary<int, Stats>()
        {
            { 1, new WaterSwordmanStats{EnemyLevel = 1, Heals = 1, damage = 2, speed = Random.Range(0.9f, 0.92f), Score = 100}},
            { 2, new WaterSwordmanStats{EnemyLevel = 2, Heals = 1, damage = 2, speed = Random.Range(0.94f, 0.96f), Score = 100}},
            { 3, new WaterSwordmanStats{EnemyLevel = 3, Heals = 1, damage = 2, speed = Random.Range(0.98f, 0.99f), Score = 100}},
            { 4, new WaterSwordmanStats{EnemyLevel = 4, Heals = 1, damage = 2, speed = Random.Range(0.99f, 1.04f), Score = 100}},
            { 5, new WaterSwordmanStats{EnemyLevel = 5, Heals = 1, damage = 2, speed = Random.Range(1.04f, 1.07f), Score = 100}},
            { 6, new WaterSwordmanStats{EnemyLevel = 6, Heals = 1, damage = 2, speed = Random.Range(1.07f, 1.10f), Score = 100}},
            { 7, new WaterSwordmanStats{EnemyLevel = 7, Heals = 1, damage = 2, speed = Random.Range(1.10f, 1.14f), Score = 100}},
            { 8, new WaterSwordmanStats{EnemyLevel = 8, Heals = 1, damage = 2, speed = Random.Range(1.14f, 1.19f), Score = 100}},
            { 9, new WaterSwordmanStats{EnemyLevel = 9, Heals = 1, damage = 2, speed = Random.Range(1.19f, 1.23f), Score = 100}},
            { 10, new WaterSwordmanStats{EnemyLevel = 10, Heals = 1, damage = 2, speed = Random.Range(1.23f, 1.27f), Score = 100}},
            { 11, new WaterSwordmanStats{EnemyLevel = 11, Heals = 1, damage = 2, speed = Random.Range(1.27f, 1.29f), Score = 100}},
        };

        // Speeds here run faster than the plain swordman's, from 0.98–1.03 at level 1 to
        // 1.38–1.42, and levels 10 and 11 share that top band. Between level 3 (1.07–1.12) and
        // level 4 (1.10–1.17), the bands overlap, so a level 3 entry can be drawn faster than a
        // level 4 entry.
        SpaceSwordmanStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceSwordmanStats{EnemyLevel = 1, Heals = 1, damage = 2, speed = Random.Range(0.98f, 1.03f), Score = 100}},
            { 2, new SpaceSwordmanStats{EnemyLevel = 2, Heals = 1, damage = 2, speed = Random.Range(1.03f, 1.07f), Score = 100}},
            { 3, new SpaceSwordmanStats{EnemyLevel = 3, Heals = 1, damage = 2, speed = Random.Range(1.07f, 1.12f), Score = 100}},
            { 4, new SpaceSwordmanStats{EnemyLevel = 4, Heals = 1, damage = 2, speed = Random.Range(1.10f, 1.17f), Score = 100}},
            { 5, new SpaceSwordmanStats{EnemyLevel = 5, Heals = 1, damage = 2, speed = Random.Range(1.17f, 1.19f), Score = 100}},
            { 6, new SpaceSwordmanStats{EnemyLevel = 6, Heals = 1, damage = 2, speed = Random.Range(1.22f, 1.24f), Score = 100}},
            { 7, new SpaceSwordmanStats{EnemyLevel = 7, Heals = 1, damage = 2, speed = Random.Range(1.24f, 1.29f), Score = 100}},
            { 8, new SpaceSwordmanStats{EnemyLevel = 8, Heals = 1, damage = 2, speed = Random.Range(1.29f, 1.32f), Score = 100}},
            { 9, new SpaceSwordmanStats{EnemyLevel = 9, Heals = 1, damage = 2, speed = Random.Range(1.32f, 1.38f), Score = 100}},
            { 10, new SpaceSwordmanStats{EnemyLevel = 10, Heals = 1, damage = 2, speed = Random.Range(1.38f, 1.42f), Score = 100}},
            { 11, new SpaceSwordmanStats{EnemyLevel = 11, Heals = 1, damage = 2, speed = Random.Range(1.38f, 1.42f), Score = 100}},
        };

        // The attack delay pairs shrink in two stages. The pair is (0.8, 1.1) at level 1 and
        // (0.72, 0.92) at level 5, then drops to (0.52, 0.84) at level 6. Levels 10 and 11 share
        // (0.41, 0.55). Speed bands mostly step about 0.07 per level. Level 11 uses
        // Random.Range(1.85f, 1.85f), and since the float overload includes both bounds, it always
        // stores exactly 1.85.
        WolfStats = new Dictionary<int, Stats>()
        {
            { 1, new WolfStats{EnemyLevel = 1, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.8f, 1.1f), speed = Random.Range(1.05f, 1.07f), Score = 100}},
            { 2, new WolfStats{EnemyLevel = 2, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.78f, 1.05f), speed = Random.Range(1.07f, 1.14f), Score = 100}},
            { 3, new WolfStats{EnemyLevel = 3, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.76f, 0.96f), speed = Random.Range(1.14f, 1.21f), Score = 100}},
            { 4, new WolfStats{EnemyLevel = 4, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.74f, 0.94f), speed = Random.Range(1.21f, 1.28f), Score = 100}},
            { 5, new WolfStats{EnemyLevel = 5, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.72f, 0.92f), speed = Random.Range(1.28f, 1.35f), Score = 100}},
            { 6, new WolfStats{EnemyLevel = 6, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.52f, 0.84f), speed = Random.Range(1.35f, 1.42f), Score = 100}},
            { 7, new WolfStats{EnemyLevel = 7, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.48f, 0.80f), speed = Random.Range(1.42f, 1.49f), Score = 100}},
            { 8, new WolfStats{EnemyLevel = 8, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.44f, 0.76f), speed = Random.Range(1.49f, 1.56f), Score = 100}},
            { 9, new WolfStats{EnemyLevel = 9, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.42f, 0.64f), speed = Random.Range(1.56f, 1.63f), Score = 100}},
            { 10, new WolfStats{EnemyLevel = 10, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.41f, 0.55f), speed = Random.Range(1.7f, 1.72f), Score = 100}},
            { 11, new WolfStats{EnemyLevel = 11, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.41f, 0.55f), speed = Random.Range(1.85f, 1.85f), Score = 100}},
        };

        // The table is named RiderStats, but its entries are SwordsmanRiderStats objects; other
        // code must use those names as written. Score is 150 and damage 3 at every level. Level
        // 10's Random.Range(2.05f, 2.05f) always gives 2.05, and level 11 jumps to a band of 2.7
        // to 2.8.
        RiderStats = new Dictionary<int, Stats>()
        {
            { 1, new SwordsmanRiderStats{EnemyLevel = 1, Heals = 1, damage = 3, speed = Random.Range(1.67f, 1.71f), Score = 150}},
            { 2, new SwordsmanRiderStats{EnemyLevel = 2, Heals = 1, damage = 3, speed = Random.Range(1.71f, 1.76f), Score = 150}},
            { 3, new SwordsmanRiderStats{EnemyLevel = 3, Heals = 1, damage = 3, speed = Random.Range(1.76f, 1.81f), Score = 150}},
            { 4, new SwordsmanRiderStats{EnemyLevel = 4, Heals = 1, damage = 3, speed = Random.Range(1.81f, 1.86f), Score = 150}},
            { 5, new SwordsmanRiderStats{EnemyLevel = 5, Heals = 1, damage = 3, speed = Random.Range(1.82f, 1.83f), Score = 150}},
            { 6, new SwordsmanRiderStats{EnemyLevel = 6, Heals = 1, damage = 3, speed = Random.Range(1.84f, 1.85f), Score = 150}},
            { 7, new SwordsmanRiderStats{EnemyLevel = 7, Heals = 1, damage = 3, speed = Random.Range(1.86f, 1.91f), Score = 150}},
            { 8, new SwordsmanRiderStats{EnemyLevel = 8, Heals = 1, damage = 3, speed = Random.Range(1.91f, 1.99f), Score = 150}},
            { 9, new SwordsmanRiderStats{EnemyLevel = 9, Heals = 1, damage = 3, speed = Random.Range(1.99f, 2.05f), Score = 150}},
            { 10, new SwordsmanRiderStats{EnemyLevel = 10, Heals = 1, damage = 3, speed = Random.Range(2.05f, 2.05f), Score = 150}},
            { 11, new SwordsmanRiderStats{EnemyLevel = 11, Heals = 1, damage = 3, speed = Random.Range(2.7f, 2.8f), Score = 150}},
        };
        
        // TNT carriers score 200 and deal 4 damage at every level, while speed climbs from
        // 0.36–0.40 to 0.64–0.68. Levels 10 and 11 pass the same band, but each makes its own
        // draw.
        TntManStats = new Dictionary<int, Stats>()
        {
            { 1, new TntManStats{EnemyLevel = 1, Heals = 1, damage = 4, speed = Random.Range(0.36f, 0.4f), Score = 200}},
            { 2, new TntManStats{EnemyLevel = 2, Heals = 1, damage = 4, speed = Random.Range(0.4f, 0.43f), Score = 200}},
            { 3, new TntManStats{EnemyLevel = 3, Heals = 1, damage = 4, speed = Random.Range(0.43f, 0.46f), Score = 200}},
            { 4, new TntManStats{EnemyLevel = 4, Heals = 1, damage = 4, speed = Random.Range(0.46f, 0.49f), Score = 200}},
            { 5, new TntManStats{EnemyLevel = 5, Heals = 1, damage = 4, speed = Random.Range(0.49f, 0.52f), Score = 200}},
            { 6, new TntManStats{EnemyLevel = 6, Heals = 1, damage = 4, speed = Random.Range(0.52f, 0.55f), Score = 200}},
            { 7, new TntManStats{EnemyLevel = 7, Heals = 1, damage = 4, speed = Random.Range(0.55f, 0.58f), Score = 200}},
            { 8, new TntManStats{EnemyLevel = 8, Heals = 1, damage = 4, speed = Random.Range(0.58f, 0.61f), Score = 200}},
            { 9, new TntManStats{EnemyLevel = 9, Heals = 1, damage = 4, speed = Random.Range(0.61f, 0.64f), Score = 200}},
            { 10, new TntManStats{EnemyLevel = 10, Heals = 1, damage = 4, speed = Random.Range(0.64f, 0.68f), Score = 200}},
            { 11, new TntManStats{EnemyLevel = 11, Heals = 1, damage = 4, speed = Random.Range(0.64f, 0.68f), Score = 200}},
        };
        
        // Shares Heals, damage and Score with TntManStats but with higher speed bands, from
        // 0.43–0.46 at level 1 to 0.75–0.79 at levels 10 and 11. Each band starts where the level
        // before it ends, so the bands touch but don't overlap.
        WaterTntManStats = new Dictionary<int, Stats>()
        {
            { 1, new WaterTntManStats{EnemyLevel = 1, Heals = 1, damage = 4, speed = Random.Range(0.43f, 0.46f), Score = 200}},
            { 2, new WaterTntManStats{EnemyLevel = 2, Heals = 1, damage = 4, speed = Random.Range(0.46f, 0.51f), Score = 200}},
            { 3, new WaterTntManStats{EnemyLevel = 3, Heals = 1, damage = 4, speed = Random.Range(0.51f, 0.54f), Score = 200}},
            { 4, new WaterTntManStats{EnemyLevel = 4, Heals = 1, damage = 4, speed = Random.Range(0.54f, 0.57f), Score = 200}},
            { 5, new WaterTntManStats{EnemyLevel = 5, Heals = 1, damage = 4, speed = Random.Range(0.57f, 0.61f), Score = 200}},
            { 6, new WaterTntManStats{EnemyLevel = 6, Heals = 1, damage = 4, speed = Random.Range(0.61f, 0.64f), Score = 200}},
            { 7, new WaterTntManStats{EnemyLevel = 7, Heals = 1, damage = 4, speed = Random.Range(0.64f, 0.68f), Score = 200}},
            { 8, new WaterTntManStats{EnemyLevel = 8, Heals = 1, damage = 4, speed = Random.Range(0.68f, 0.71f), Score = 200}},
            { 9, new WaterTntManStats{EnemyLevel = 9, Heals = 1, damage = 4, speed = Random.Range(0.71f, 0.75f), Score = 200}},
            { 10, new WaterTntManStats{EnemyLevel = 10, Heals = 1, damage = 4, speed = Random.Range(0.75f, 0.79f), Score = 200}},
            { 11, new WaterTntManStats{EnemyLevel = 11, Heals = 1, damage = 4, speed = Random.Range(0.75f, 0.79f), Score = 200}},
        };
        
        // Speeds here are far above the other TNT tables: 1.44–1.46 at level 1, rising about 0.03
        // per level, up to 1.73–1.75 at levels 10 and 11. Heals 1, damage 4 and Score 200 stay
        // fixed.
        SpaceTntManStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceTntManStats{EnemyLevel = 1, Heals = 1, damage = 4, speed = Random.Range(1.44f, 1.46f), Score = 200}},
            { 2, new SpaceTntManStats{EnemyLevel = 2, Heals = 1, damage = 4, speed = Random.Range(1.47f, 1.49f), Score = 200}},
            { 3, new SpaceTntManStats{EnemyLevel = 3, Heals = 1, damage = 4, speed = Random.Range(1.50f, 1.52f), Score = 200}},
            { 4, new SpaceTntManStats{EnemyLevel = 4, Heals = 1, damage = 4, speed = Random.Range(1.53f, 1.55f), Score = 200}},
            { 5, new SpaceTntManStats{EnemyLevel = 5, Heals = 1, damage = 4, speed = Random.Range(1.56f, 1.59f), Score = 200}},
            { 6, new SpaceTntManStats{EnemyLevel = 6, Heals = 1, damage = 4, speed = Random.Range(1.6f, 1.62f), Score = 200}},
            { 7, new SpaceTntManStats{EnemyLevel = 7, Heals = 1, damage = 4, speed = Random.Range(1.63f, 1.65f), Score = 200}},
            { 8, new SpaceTntManStats{EnemyLevel = 8, Heals = 1, damage = 4, speed = Random.Range(1.66f, 1.68f), Score = 200}},
            { 9, new SpaceTntManStats{EnemyLevel = 9, Heals = 1, damage = 4, speed = Random.Range(1.69f, 1.71f), Score = 200}},
            { 10, new SpaceTntManStats{EnemyLevel = 10, Heals = 1, damage = 4, speed = Random.Range(1.73f, 1.75f), Score = 200}},
            { 11, new SpaceTntManStats{EnemyLevel = 11, Heals = 1, damage = 4, speed = Random.Range(1.73f, 1.75f), Score = 200}},
        };
        
        // Score is 200 for levels 1 to 5 and 100 from level 6 on; the same split appears in the
        // other vehicle tables that follow. hitCount uses the int overload. Level 1's
        // Random.Range(1, 2) is always 1, level 5 gives 2 to 4, and levels 10 and 11 give 4 to 6.
        // Damage stays 6. The attack delay pairs stay 0.4 wide, sliding from (0.8, 1.2) down to
        // (0.6, 1.0).
        TankStats = new Dictionary<int, Stats>()
        {
            { 1, new TankStats{EnemyLevel = 1, Heals = 1, damage = 6, hitCount = Random.Range(1, 2), AttackDelayRange = new Vector2(0.8f, 1.2f), speed = Random.Range(0.40f, 0.45f), Score = 200}},
            { 2, new TankStats{EnemyLevel = 2, Heals = 1, damage = 6, hitCount = Random.Range(1, 3), AttackDelayRange = new Vector2(0.78f, 1.18f), speed = Random.Range(0.40f, 0.48f), Score = 200}},
            { 3, new TankStats{EnemyLevel = 3, Heals = 1, damage = 6, hitCount = Random.Range(2, 4), AttackDelayRange = new Vector2(0.76f, 1.16f), speed = Random.Range(0.44f, 0.51f), Score = 200}},
            { 4, new TankStats{EnemyLevel = 4, Heals = 1, damage = 6, hitCount = Random.Range(2, 4), AttackDelayRange = new Vector2(0.74f, 1.14f), speed = Random.Range(0.47f, 0.54f), Score = 200}},
            { 5, new TankStats{EnemyLevel = 5, Heals = 1, damage = 6, hitCount = Random.Range(2, 5), AttackDelayRange = new Vector2(0.72f, 1.12f), speed = Random.Range(0.50f, 0.57f), Score = 200}},
            { 6, new TankStats{EnemyLevel = 6, Heals = 1, damage = 6, hitCount = Random.Range(3, 5), AttackDelayRange = new Vector2(0.69f, 1.09f), speed = Random.Range(0.52f, 0.60f), Score = 100}},
            { 7, new TankStats{EnemyLevel = 7, Heals = 1, damage = 6, hitCount = Random.Range(3, 6), AttackDelayRange = new Vector2(0.67f, 1.07f), speed = Random.Range(0.56f, 0.63f), Score = 100}},
            { 8, new TankStats{EnemyLevel = 8, Heals = 1, damage = 6, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.65f, 1.05f), speed = Random.Range(0.59f, 0.66f), Score = 100}},
            { 9, new TankStats{EnemyLevel = 9, Heals = 1, damage = 6, hitCount = Random.Range(4, 6), AttackDelayRange = new Vector2(0.62f, 1.02f), speed = Random.Range(0.63f, 0.69f), Score = 100}},
            { 10, new TankStats{EnemyLevel = 10, Heals = 1, damage = 6, hitCount = Random.Range(4, 7), AttackDelayRange = new Vector2(0.6f, 1.00f), speed = Random.Range(0.67f, 0.72f), Score = 100}},
            { 11, new TankStats{EnemyLevel = 11, Heals = 1, damage = 6, hitCount = Random.Range(4, 7), AttackDelayRange = new Vector2(0.60f, 1.00f), speed = Random.Range(0.67f, 0.72f), Score = 100}},
        };
        
        // Torpedo launch speed is drawn per row between 4.5 and 4.9, with acceleration fixed at
        // 0.01. Score follows the 200-then-100 split at level 6. Movement speed bands widen as
        // they rise: the level 1 band is 0.02 wide (0.63–0.65), and the level 10 band is 0.11 wide
        // (0.99–1.1).
        SubmarineStats = new Dictionary<int, Stats>()
        {
            { 1, new SubmarineStats{EnemyLevel = 1, Heals = 1, damage = 6, speed = Random.Range(0.63f, 0.65f),  torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 200}},
            { 2, new SubmarineStats{EnemyLevel = 2, Heals = 1, damage = 6, speed = Random.Range(0.65f, 0.68f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 200}},
            { 3, new SubmarineStats{EnemyLevel = 3, Heals = 1, damage = 6, speed = Random.Range(0.69f, 0.72f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 200}},
            { 4, new SubmarineStats{EnemyLevel = 4, Heals = 1, damage = 6, speed = Random.Range(0.72f, 0.76f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 200}},
            { 5, new SubmarineStats{EnemyLevel = 5, Heals = 1, damage = 6, speed = Random.Range(0.76f, 0.82f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 200}},
            { 6, new SubmarineStats{EnemyLevel = 6, Heals = 1, damage = 6, speed = Random.Range(0.79f, 0.88f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 100}},
            { 7, new SubmarineStats{EnemyLevel = 7, Heals = 1, damage = 6, speed = Random.Range(0.82f, 0.92f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 100}},
            { 8, new SubmarineStats{EnemyLevel = 8, Heals = 1, damage = 6, speed = Random.Range(0.89f, 0.98f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 100}},
            { 9, new SubmarineStats{EnemyLevel = 9, Heals = 1, damage = 6, speed = Random.Range(0.93f, 1.04f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 100}},
            { 10, new SubmarineStats{EnemyLevel = 10, Heals = 1, damage = 6, speed = Random.Range(0.99f, 1.1f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 100}},
            { 11, new SubmarineStats{EnemyLevel = 11, Heals = 1, damage = 6, speed = Random.Range(1f, 1.10f), torpedeStartSpeed = Random.Range(4.5f, 4.9f), torpedeAcceleration = 0.01f, Score = 100}},
        };
        
        // torpedesCount uses the int overload, so levels 1, 7, 10 and 11 always get a fixed count.
        // Level 1's Random.Range(4, 5) always gives 4. Level 4's Random.Range(4, 8) gives 4 to 7,
        // and level 5 narrows back to 4 or 5. torpedeStartSpeed is Random.Range(4.9f, 4.9f), which
        // is always 4.9. Heals 22 and damage 9 hold throughout, and Score drops from 200 to 100 at
        // level 6.
        SubmarineBossStats = new Dictionary<int, Stats>()
        {
            { 1, new SubmarineBossStats{EnemyLevel = 1, Heals = 22, damage = 9, torpedesCount = Random.Range(4, 5), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.44f, 0.46f), Score = 200}},
            { 2, new SubmarineBossStats{EnemyLevel = 2, Heals = 22, damage = 9, torpedesCount = Random.Range(4, 6), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.48f, 0.50f), Score = 200}},
            { 3, new SubmarineBossStats{EnemyLevel = 3, Heals = 22, damage = 9, torpedesCount = Random.Range(4, 7), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.52f, 0.54f), Score = 200}},
            { 4, new SubmarineBossStats{EnemyLevel = 4, Heals = 22, damage = 9, torpedesCount = Random.Range(4, 8), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.55f, 0.57f), Score = 200}},
            { 5, new SubmarineBossStats{EnemyLevel = 5, Heals = 22, damage = 9, torpedesCount = Random.Range(4, 6), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.58f, 0.61f), Score = 200}},
            { 6, new SubmarineBossStats{EnemyLevel = 6, Heals = 22, damage = 9, torpedesCount = Random.Range(4, 6), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.62f, 0.64f), Score = 100}},
            { 7, new SubmarineBossStats{EnemyLevel = 7, Heals = 22, damage = 9, torpedesCount = Random.Range(5, 6), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.65f, 0.66f), Score = 100}},
            { 8, new SubmarineBossStats{EnemyLevel = 8, Heals = 22, damage = 9, torpedesCount = Random.Range(5, 7), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.67f, 0.69f), Score = 100}},
            { 9, new SubmarineBossStats{EnemyLevel = 9, Heals = 22, damage = 9, torpedesCount = Random.Range(5, 7), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.70f, 0.73f), Score = 100}},
            { 10, new SubmarineBossStats{EnemyLevel = 10, Heals = 22, damage = 9, torpedesCount = Random.Range(6, 7), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.74f, 0.76f), Score = 100}},
            { 11, new SubmarineBossStats{EnemyLevel = 11, Heals = 22, damage = 9, torpedesCount = Random.Range(6, 7), torpedeStartSpeed = Random.Range(4.9f, 4.9f), torpedeAcceleration = 0.01f, speed = Random.Range(0.74f, 0.76f), Score = 100}},
        };
        
        // Heals 24 and damage 12 hold through level 10. ShootsAtPosition rises from (1, 2) to (1,
        // 5), resets to (2, 4) at level 5, and resets again to (3, 5) at level 9. Attack delay
        // pairs shorten by about 0.15 to 0.17 per level. Level 11 is different: Heals comes from
        // SpecialNuclearDamage, ShootsAtPosition is (100, 100), the delay pair is (0.30, 0.45),
        // and speed is exactly 0.7.
        HeavyTankStats = new Dictionary<int, Stats>()
        {
            { 1, new HeavyTankStats{EnemyLevel = 1, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(1, 2), AttackDelayRange = new Vector2(2.1f, 2.6f), speed = Random.Range(0.32f, 0.39f), Score = 200}},
            { 2, new HeavyTankStats{EnemyLevel = 2, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(1, 3), AttackDelayRange = new Vector2(1.96f, 2.46f), speed = Random.Range(0.34f, 0.42f), Score = 200}},
            { 3, new HeavyTankStats{EnemyLevel = 3, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(1, 4), AttackDelayRange = new Vector2(1.79f, 2.29f), speed = Random.Range(0.38f, 0.45f), Score = 200}},
            { 4, new HeavyTankStats{EnemyLevel = 4, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(1, 5), AttackDelayRange = new Vector2(1.62f, 2.10f), speed = Random.Range(0.42f, 0.48f), Score = 200}},
            { 5, new HeavyTankStats{EnemyLevel = 5, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(2, 4), AttackDelayRange = new Vector2(1.45f, 1.93f), speed = Random.Range(0.46f, 0.51f), Score = 200}},
            { 6, new HeavyTankStats{EnemyLevel = 6, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(2, 5), AttackDelayRange = new Vector2(1.28f, 1.76f), speed = Random.Range(0.5f, 0.54f), Score = 100}},
            { 7, new HeavyTankStats{EnemyLevel = 7, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(2, 6), AttackDelayRange = new Vector2(1.11f, 1.59f), speed = Random.Range(0.54f, 0.57f), Score = 100}},
            { 8, new HeavyTankStats{EnemyLevel = 8, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(2, 7), AttackDelayRange = new Vector2(0.94f, 1.42f), speed = Random.Range(0.58f, 0.63f), Score = 100}},
            { 9, new HeavyTankStats{EnemyLevel = 9, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(3, 5), AttackDelayRange = new Vector2(0.78f, 1.26f), speed = Random.Range(0.62f, 0.66f), Score = 100}},
            { 10, new HeavyTankStats{EnemyLevel = 10, Heals = 24, damage = 12, ShootsAtPosition = new Vector2(3, 6), AttackDelayRange = new Vector2(0.64f, 1.12f), speed = Random.Range(0.66f, 0.69f), Score = 100}},
            { 11, new HeavyTankStats{EnemyLevel = 11, Heals = SpecialNuclearDamage, damage = 12, ShootsAtPosition = new Vector2(100, 100), AttackDelayRange = new Vector2(0.30f, 0.45f), speed = Random.Range(0.7f, 0.7f), Score = 100}},
        };

        // Heals 22 and damage 12 are constant. ShootsAtPosition is (1,1) at levels 1 and 2, (1,2)
        // at levels 3 to 5, (1,3) at levels 6 to 8 and (2,3) from level 9. Each attack delay pair
        // is 0.05 or 0.1 wide and starts 0.1 lower per level at first, then 0.05 lower from level
        // 6. Level 11 repeats level 10's arguments.
        ZeppelinStats = new Dictionary<int, Stats>()
        {
            { 1, new ZeppelinStats{EnemyLevel = 1, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 1), AttackDelayRange = new Vector2(1.4f, 1.45f), speed = Random.Range(0.26f, 0.29f), Score = 200}},
            { 2, new ZeppelinStats{EnemyLevel = 2, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 1), AttackDelayRange = new Vector2(1.3f, 1.35f), speed = Random.Range(0.27f, 0.30f), Score = 200}},
            { 3, new ZeppelinStats{EnemyLevel = 3, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 2), AttackDelayRange = new Vector2(1.2f, 1.25f), speed = Random.Range(0.28f, 0.31f), Score = 200}},
            { 4, new ZeppelinStats{EnemyLevel = 4, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 2), AttackDelayRange = new Vector2(1.1f, 1.15f), speed = Random.Range(0.29f, 0.32f), Score = 200}},
            { 5, new ZeppelinStats{EnemyLevel = 5, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 2), AttackDelayRange = new Vector2(1f, 1.1f), speed = Random.Range(0.30f, 0.34f), Score = 200}},
            { 6, new ZeppelinStats{EnemyLevel = 6, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 3), AttackDelayRange = new Vector2(0.95f, 1.05f), speed = Random.Range(0.35f, 0.37f), Score = 100}},
            { 7, new ZeppelinStats{EnemyLevel = 7, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 3), AttackDelayRange = new Vector2(0.9f, 1f), speed = Random.Range(0.38f, 0.40f), Score = 100}},
            { 8, new ZeppelinStats{EnemyLevel = 8, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(1, 3), AttackDelayRange = new Vector2(0.85f, 0.95f), speed = Random.Range(0.41f, 0.44f), Score = 100}},
            { 9, new ZeppelinStats{EnemyLevel = 9, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(2, 3), AttackDelayRange = new Vector2(0.8f, 0.9f), speed = Random.Range(0.45f, 0.47f), Score = 100}},
            { 10, new ZeppelinStats{EnemyLevel = 10, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(2, 3), AttackDelayRange = new Vector2(0.75f, 0.85f), speed = Random.Range(0.48f, 0.54f), Score = 100}},
            { 11, new ZeppelinStats{EnemyLevel = 11, Heals = 22, damage = 12, ShootsAtPosition = new Vector2(2, 3), AttackDelayRange = new Vector2(0.75f, 0.85f), speed = Random.Range(0.48f, 0.54f), Score = 100}},
        };

        // The member set here is spelled hitcount, with a lowercase c, unlike hitCount in the
        // other tables, so the two are different names. Its value is a fixed literal, not a draw.
        // It is 3 for levels 1 to 3, 4 for levels 4 to 6, 5 for levels 7 and 8, and 6 from level 9
        // on. The attack delay pairs shrink by 0.05 to 0.1 per level down to (0.1, 0.2). At level
        // 11 the pair is (0.1, 0.1), a single fixed number.
        SmallShipStats = new Dictionary<int, Stats>()
        {
            { 1, new SmallShipStats{EnemyLevel = 1, Heals = 1, damage = 5, hitcount = 3, AttackDelayRange = new Vector2(0.6f, 0.8f), speed = Random.Range(0.8f, 0.85f), Score = 200}},
            { 2, new SmallShipStats{EnemyLevel = 2, Heals = 1, damage = 5, hitcount = 3, AttackDelayRange = new Vector2(0.5f, 0.7f), speed = Random.Range(0.9f, 0.95f), Score = 200}},
            { 3, new SmallShipStats{EnemyLevel = 3, Heals = 1, damage = 5, hitcount = 3, AttackDelayRange = new Vector2(0.45f, 0.55f), speed = Random.Range(1f, 1.05f), Score = 200}},
            { 4, new SmallShipStats{EnemyLevel = 4, Heals = 1, damage = 5, hitcount = 4, AttackDelayRange = new Vector2(0.4f, 0.5f), speed = Random.Range(1.1f, 1.15f), Score = 200}},
            { 5, new SmallShipStats{EnemyLevel = 5, Heals = 1, damage = 5, hitcount = 4, AttackDelayRange = new Vector2(0.35f, 0.45f), speed = Random.Range(1.2f, 1.25f), Score = 200}},
            { 6, new SmallShipStats{EnemyLevel = 6, Heals = 1, damage = 5, hitcount = 4, AttackDelayRange = new Vector2(0.3f, 0.4f), speed = Random.Range(1.3f, 1.35f), Score = 100}},
            { 7, new SmallShipStats{EnemyLevel = 7, Heals = 1, damage = 5, hitcount = 5, AttackDelayRange = new Vector2(0.25f, 0.35f), speed = Random.Range(1.4f, 1.45f), Score = 100}},
            { 8, new SmallShipStats{EnemyLevel = 8, Heals = 1, damage = 5, hitcount = 5, AttackDelayRange = new Vector2(0.2f, 0.3f), speed = Random.Range(1.5f, 1.55f), Score = 100}},
            { 9, new SmallShipStats{EnemyLevel = 9, Heals = 1, damage = 5, hitcount = 6, AttackDelayRange = new Vector2(0.15f, 0.25f), speed = Random.Range(1.6f, 1.65f), Score = 100}},
            { 10, new SmallShipStats{EnemyLevel = 10, Heals = 1, damage = 5, hitcount = 6, AttackDelayRange = new Vector2(0.1f, 0.2f), speed = Random.Range(1.7f, 1.75f), Score = 100}},
            { 11, new SmallShipStats{EnemyLevel = 11, Heals = 1, damage = 5, hitcount = 6, AttackDelayRange = new Vector2(0.1f, 0.1f), speed = Random.Range(1.9f, 1.95f), Score = 100}},
        };

        // Heals 18 and damage 10 are fixed, and the attack delay pairs start 0.05 lower each
        // level, from (1.4, 1.5) to (0.95, 1.05). Level 1's speed Random.Range(0.3f, 0.3f) always
        // gives 0.3. Level 2's band of 0.27–0.30 can come out slower than that.
        BigShipStats = new Dictionary<int, Stats>()
        {
            { 1, new BigShipStats{EnemyLevel = 1, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.4f, 1.5f), speed = Random.Range(0.3f, 0.3f), Score = 200}},
            { 2, new BigShipStats{EnemyLevel = 2, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.35f, 1.45f), speed = Random.Range(0.27f, 0.30f), Score = 200}},
            { 3, new BigShipStats{EnemyLevel = 3, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.3f, 1.4f), speed = Random.Range(0.28f, 0.31f), Score = 200}},
            { 4, new BigShipStats{EnemyLevel = 4, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.25f, 1.35f), speed = Random.Range(0.29f, 0.32f), Score = 200}},
            { 5, new BigShipStats{EnemyLevel = 5, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.2f, 1.3f), speed = Random.Range(0.3f, 0.33f), Score = 200}},
            { 6, new BigShipStats{EnemyLevel = 6, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.15f, 1.25f), speed = Random.Range(0.31f, 0.34f), Score = 100}},
            { 7, new BigShipStats{EnemyLevel = 7, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.1f, 1.2f), speed = Random.Range(0.32f, 0.35f), Score = 100}},
            { 8, new BigShipStats{EnemyLevel = 8, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.05f, 1.15f), speed = Random.Range(0.33f, 0.36f), Score = 100}},
            { 9, new BigShipStats{EnemyLevel = 9, Heals = 18, damage = 10, AttackDelayRange = new Vector2(1.0f, 1.1f), speed = Random.Range(0.34f, 0.37f), Score = 100}},
            { 10, new BigShipStats{EnemyLevel = 10, Heals = 18, damage = 10, AttackDelayRange = new Vector2(0.95f, 1.05f), speed = Random.Range(0.35f, 0.38f), Score = 100}},
            { 11, new BigShipStats{EnemyLevel = 11, Heals = 18, damage = 10, AttackDelayRange = new Vector2(0.95f, 1.05f), speed = Random.Range(0.35f, 0.38f), Score = 100}},
        };
        
        // Heals 25 and damage 9 hold throughout, and ShootsInBurst is (1, 1) at every level. It is
        // capitalised differently from the riflemen's shootsInBurst, and each is used as spelled.
        // ShootsAtPosition follows the same steps as the zeppelin table. The attack delay pairs
        // start at (1.6, 1.65) and drop 0.05 per level to (1.15, 1.2) at level 10.
        SpaceZeppelinStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceZeppelinStats{EnemyLevel = 1, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 1), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.6f, 1.65f), speed = Random.Range(0.26f, 0.29f), Score = 200}},
            { 2, new SpaceZeppelinStats{EnemyLevel = 2, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 1), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.55f, 1.6f), speed = Random.Range(0.27f, 0.30f), Score = 200}},
            { 3, new SpaceZeppelinStats{EnemyLevel = 3, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 2), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.5f, 1.55f), speed = Random.Range(0.28f, 0.31f), Score = 200}},
            { 4, new SpaceZeppelinStats{EnemyLevel = 4, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 2), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.45f, 1.5f), speed = Random.Range(0.29f, 0.32f), Score = 200}},
            { 5, new SpaceZeppelinStats{EnemyLevel = 5, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 2), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.4f, 1.45f), speed = Random.Range(0.30f, 0.33f), Score = 200}},
            { 6, new SpaceZeppelinStats{EnemyLevel = 6, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 3), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.35f, 1.4f), speed = Random.Range(0.31f, 0.34f), Score = 100}},
            { 7, new SpaceZeppelinStats{EnemyLevel = 7, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 3), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.3f, 1.35f), speed = Random.Range(0.32f, 0.35f), Score = 100}},
            { 8, new SpaceZeppelinStats{EnemyLevel = 8, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(1, 3), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.25f, 1.3f), speed = Random.Range(0.33f, 0.36f), Score = 100}},
            { 9, new SpaceZeppelinStats{EnemyLevel = 9, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(2, 3), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.2f, 1.25f), speed = Random.Range(0.34f, 0.37f), Score = 100}},
            { 10, new SpaceZeppelinStats{EnemyLevel = 10, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(2, 3), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.15f, 1.2f), speed = Random.Range(0.35f, 0.38f), Score = 100}},
            { 11, new SpaceZeppelinStats{EnemyLevel = 11, Heals = 25, damage = 9, ShootsAtPosition = new Vector2(2, 3), ShootsInBurst = new Vector2(1,1), AttackDelayRange = new Vector2(1.15f, 1.2f), speed = Random.Range(0.35f, 0.38f), Score = 100}},
        };

        // The attack delay floor falls quickly, from 0.9 at level 1 to 0.1 at level 5, and stays
        // at 0.1. After that, only the upper bound keeps falling, until the pair is (0.1, 0.2) at
        // levels 10 and 11. Speed bands widen with level. At level 9 the band is 1.5 to 1.95, so
        // two level 9 entries can differ by almost half a unit.
        SpaceShipStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceShipStats{EnemyLevel = 1, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.9f, 1.1f), speed = Random.Range(0.5f, 0.6f), Score = 100}},
            { 2, new SpaceShipStats{EnemyLevel = 2, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.55f, 1.0f), speed = Random.Range(0.65f, 0.8f), Score = 100}},
            { 3, new SpaceShipStats{EnemyLevel = 3, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.4f, 0.9f), speed = Random.Range(0.8f, 0.9f), Score = 100}},
            { 4, new SpaceShipStats{EnemyLevel = 4, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.25f, 0.8f), speed = Random.Range(0.95f, 1.1f), Score = 100}},
            { 5, new SpaceShipStats{EnemyLevel = 5, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.7f), speed = Random.Range(1.1f, 1.25f), Score = 100}},
            { 6, new SpaceShipStats{EnemyLevel = 6, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.6f), speed = Random.Range(1.25f, 1.4f), Score = 100}},
            { 7, new SpaceShipStats{EnemyLevel = 7, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.5f), speed = Random.Range(1.3f, 1.55f), Score = 100}},
            { 8, new SpaceShipStats{EnemyLevel = 8, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.4f), speed = Random.Range(1.4f, 1.7f), Score = 100}},
            { 9, new SpaceShipStats{EnemyLevel = 9, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.3f), speed = Random.Range(1.5f, 1.95f), Score = 100}},
            { 10, new SpaceShipStats{EnemyLevel = 10, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.2f), speed = Random.Range(1.6f, 2.1f), Score = 100}},
            { 11, new SpaceShipStats{EnemyLevel = 11, Heals = 1, damage = 2, AttackDelayRange = new Vector2(0.1f, 0.2f), speed = Random.Range(1.6f, 2.1f), Score = 100}},
        };

        // Small meteorites score 250 and deal 2 damage at every level. Speed steps by about 0.1
        // per level, except level 5, which passes the same band as level 3 (1.3–1.35), below level
        // 4's 1.4–1.45. Levels 10 and 11 share the band 2.05–2.1.
        MeteoriteSmallStats = new Dictionary<int, Stats>()
        {
            { 1, new MeteoriteSmallStats{EnemyLevel = 1, Heals = 1, damage = 2, speed = Random.Range(1.1f, 1.15f), Score = 250}},
            { 2, new MeteoriteSmallStats{EnemyLevel = 2, Heals = 1, damage = 2, speed = Random.Range(1.2f, 1.25f), Score = 250}},
            { 3, new MeteoriteSmallStats{EnemyLevel = 3, Heals = 1, damage = 2, speed = Random.Range(1.3f, 1.35f), Score = 250}},
            { 4, new MeteoriteSmallStats{EnemyLevel = 4, Heals = 1, damage = 2, speed = Random.Range(1.4f, 1.45f), Score = 250}},
            { 5, new MeteoriteSmallStats{EnemyLevel = 5, Heals = 1, damage = 2, speed = Random.Range(1.3f, 1.35f), Score = 250}},
            { 6, new MeteoriteSmallStats{EnemyLevel = 6, Heals = 1, damage = 2, speed = Random.Range(1.6f, 1.65f), Score = 250}},
            { 7, new MeteoriteSmallStats{EnemyLevel = 7, Heals = 1, damage = 2, speed = Random.Range(1.75f, 1.8f), Score = 250}},
            { 8, new MeteoriteSmallStats{EnemyLevel = 8, Heals = 1, damage = 2, speed = Random.Range(1.85f, 1.9f), Score = 250}},
            { 9, new MeteoriteSmallStats{EnemyLevel = 9, Heals = 1, damage = 2, speed = Random.Range(1.95f, 2.0f), Score = 250}},
            { 10, new MeteoriteSmallStats{EnemyLevel = 10, Heals = 1, damage = 2, speed = Random.Range(2.05f, 2.1f), Score = 250}},
            { 11, new MeteoriteSmallStats{EnemyLevel = 11, Heals = 1, damage = 2, speed = Random.Range(2.05f, 2.1f), Score = 250}},
        };

        // Damage is 5 and Score 250. Speed bands rise 0.04 per level up to 1.12–1.16 at level 7,
        // then by smaller steps to 1.2–1.25 at levels 10 and 11. Heals stays 1.
        MeteoriteMediumStats = new Dictionary<int, Stats>()
        {
            { 1, new MeteoriteMediumStats{EnemyLevel = 1, Heals = 1, damage = 5, speed = Random.Range(0.88f, 0.92f), Score = 250}},
            { 2, new MeteoriteMediumStats{EnemyLevel = 2, Heals = 1, damage = 5, speed = Random.Range(0.92f, 0.96f), Score = 250}},
            { 3, new MeteoriteMediumStats{EnemyLevel = 3, Heals = 1, damage = 5, speed = Random.Range(0.96f, 1.0f), Score = 250}},
            { 4, new MeteoriteMediumStats{EnemyLevel = 4, Heals = 1, damage = 5, speed = Random.Range(1.0f, 1.04f), Score = 250}},
            { 5, new MeteoriteMediumStats{EnemyLevel = 5, Heals = 1, damage = 5, speed = Random.Range(1.04f, 1.08f), Score = 250}},
            { 6, new MeteoriteMediumStats{EnemyLevel = 6, Heals = 1, damage = 5, speed = Random.Range(1.08f, 1.12f), Score = 250}},
            { 7, new MeteoriteMediumStats{EnemyLevel = 7, Heals = 1, damage = 5, speed = Random.Range(1.12f, 1.16f), Score = 250}},
            { 8, new MeteoriteMediumStats{EnemyLevel = 8, Heals = 1, damage = 5, speed = Random.Range(1.16f, 1.18f), Score = 250}},
            { 9, new MeteoriteMediumStats{EnemyLevel = 9, Heals = 1, damage = 5, speed = Random.Range(1.18f, 1.2f), Score = 250}},
            { 10, new MeteoriteMediumStats{EnemyLevel = 10, Heals = 1, damage = 5, speed = Random.Range(1.2f, 1.25f), Score = 250}},
            { 11, new MeteoriteMediumStats{EnemyLevel = 11, Heals = 1, damage = 5, speed = Random.Range(1.2f, 1.25f), Score = 250}},
        };

        // Big meteorites deal 8 damage. Their level 1 speed band, 0.58 to 0.78, is the widest of
        // the three meteorite tables. Each later band starts where the one before it ended, for
        // example 0.78–0.98 and then 0.98–1.06, up to 1.52–1.6 at levels 10 and 11.
        MeteoriteBigStats = new Dictionary<int, Stats>()
        {
            { 1, new MeteoriteBigStats{EnemyLevel = 1, Heals = 1, damage = 8, speed = Random.Range(0.58f, 0.78f), Score = 250}},
            { 2, new MeteoriteBigStats{EnemyLevel = 2, Heals = 1, damage = 8, speed = Random.Range(0.78f, 0.98f), Score = 250}},
            { 3, new MeteoriteBigStats{EnemyLevel = 3, Heals = 1, damage = 8, speed = Random.Range(0.98f, 1.06f), Score = 250}},
            { 4, new MeteoriteBigStats{EnemyLevel = 4, Heals = 1, damage = 8, speed = Random.Range(1.06f, 1.16f), Score = 250}},
            { 5, new MeteoriteBigStats{EnemyLevel = 5, Heals = 1, damage = 8, speed = Random.Range(1.16f, 1.22f), Score = 250}},
            { 6, new MeteoriteBigStats{EnemyLevel = 6, Heals = 1, damage = 8, speed = Random.Range(1.22f, 1.3f), Score = 250}},
            { 7, new MeteoriteBigStats{EnemyLevel = 7, Heals = 1, damage = 8, speed = Random.Range(1.3f, 1.37f), Score = 250}},
            { 8, new MeteoriteBigStats{EnemyLevel = 8, Heals = 1, damage = 8, speed = Random.Range(1.37f, 1.43f), Score = 250}},
            { 9, new MeteoriteBigStats{EnemyLevel = 9, Heals = 1, damage = 8, speed = Random.Range(1.43f, 1.52f), Score = 250}},
            { 10, new MeteoriteBigStats{EnemyLevel = 10, Heals = 1, damage = 8, speed = Random.Range(1.52f, 1.6f), Score = 250}},
            { 11, new MeteoriteBigStats{EnemyLevel = 11, Heals = 1, damage = 8, speed = Random.Range(1.52f, 1.6f), Score = 250}},
        };

        // Damage 5 and Score 200 at every level. Speed bands climb to 1.95–2.0 at level 10. Level
        // 11 passes Random.Range(2.8f, 2.8f), which always gives exactly 2.8, a jump of about 0.8
        // over level 10.
        PlaneStats = new Dictionary<int, Stats>()
        {
            { 1, new PlaneStats{EnemyLevel = 1, Heals = 1, damage = 5, speed = Random.Range(1.5f, 1.55f), Score = 200}},
            { 2, new PlaneStats{EnemyLevel = 2, Heals = 1, damage = 5, speed = Random.Range(1.58f, 1.6f), Score = 200}},
            { 3, new PlaneStats{EnemyLevel = 3, Heals = 1, damage = 5, speed = Random.Range(1.6f, 1.68f), Score = 200}},
            { 4, new PlaneStats{EnemyLevel = 4, Heals = 1, damage = 5, speed = Random.Range(1.68f, 1.73f), Score = 200}},
            { 5, new PlaneStats{EnemyLevel = 5, Heals = 1, damage = 5, speed = Random.Range(1.74f, 1.75f), Score = 200}},
            { 6, new PlaneStats{EnemyLevel = 6, Heals = 1, damage = 5, speed = Random.Range(1.76f, 1.77f), Score = 200}},
            { 7, new PlaneStats{EnemyLevel = 7, Heals = 1, damage = 5, speed = Random.Range(1.78f, 1.79f), Score = 200}},
            { 8, new PlaneStats{EnemyLevel = 8, Heals = 1, damage = 5, speed = Random.Range(1.8f, 1.86f), Score = 200}},
            { 9, new PlaneStats{EnemyLevel = 9, Heals = 1, damage = 5, speed = Random.Range(1.86f, 1.95f), Score = 200}},
            { 10, new PlaneStats{EnemyLevel = 10, Heals = 1, damage = 5, speed = Random.Range(1.95f, 2.0f), Score = 200}},
            { 11, new PlaneStats{EnemyLevel = 11, Heals = 1, damage = 5, speed = Random.Range(2.8f, 2.8f), Score = 200}},
        };

        // Copter rows assign no damage, so it keeps the type's default. Every level has Heals 1
        // and Score 200, and only the speed band changes, from 1.1–1.15 to 1.75–1.8.
        CopterStats = new Dictionary<int, Stats>()
        {
            { 1, new CopterStats{EnemyLevel = 1, Heals = 1, speed = Random.Range(1.1f, 1.15f), Score = 200}},
            { 2, new CopterStats{EnemyLevel = 2, Heals = 1, speed = Random.Range(1.15f, 1.2f), Score = 200}},
            { 3, new CopterStats{EnemyLevel = 3, Heals = 1, speed = Random.Range(1.2f, 1.25f), Score = 200}},
            { 4, new CopterStats{EnemyLevel = 4, Heals = 1, speed = Random.Range(1.25f, 1.35f), Score = 200}},
            { 5, new CopterStats{EnemyLevel = 5, Heals = 1, speed = Random.Range(1.35f, 1.4f), Score = 200}},
            { 6, new CopterStats{EnemyLevel = 6, Heals = 1, speed = Random.Range(1.4f, 1.48f), Score = 200}},
            { 7, new CopterStats{EnemyLevel = 7, Heals = 1, speed = Random.Range(1.48f, 1.55f), Score = 200}},
            { 8, new CopterStats{EnemyLevel = 8, Heals = 1, speed = Random.Range(1.55f, 1.62f), Score = 200}},
            { 9, new CopterStats{EnemyLevel = 9, Heals = 1, speed = Random.Range(1.62f, 1.68f), Score = 200}},
            { 10, new CopterStats{EnemyLevel = 10, Heals = 1, speed = Random.Range(1.68f, 1.75f), Score = 200}},
            { 11, new CopterStats{EnemyLevel = 11, Heals = 1, speed = Random.Range(1.75f, 1.8f), Score = 200}},
        };

        // Heals 12 at every level, with no damage assigned. Speed bands rise about 0.07 per level
        // to 1.58–1.64 at level 10. Level 11 jumps to 1.78–1.84.
        HeavyCopterStats = new Dictionary<int, Stats>()
        {
            { 1, new HeavyCopterStats{EnemyLevel = 1, Heals = 12, speed = Random.Range(0.96f, 1.03f), Score = 200}},
            { 2, new HeavyCopterStats{EnemyLevel = 2, Heals = 12, speed = Random.Range(1.0f, 1.07f), Score = 200}},
            { 3, new HeavyCopterStats{EnemyLevel = 3, Heals = 12, speed = Random.Range(1.06f, 1.14f), Score = 200}},
            { 4, new HeavyCopterStats{EnemyLevel = 4, Heals = 12, speed = Random.Range(1.14f, 1.2f), Score = 200}},
            { 5, new HeavyCopterStats{EnemyLevel = 5, Heals = 12, speed = Random.Range(1.20f, 1.28f), Score = 200}},
            { 6, new HeavyCopterStats{EnemyLevel = 6, Heals = 12, speed = Random.Range(1.28f, 1.34f), Score = 200}},
            { 7, new HeavyCopterStats{EnemyLevel = 7, Heals = 12, speed = Random.Range(1.34f, 1.42f), Score = 200}},
            { 8, new HeavyCopterStats{EnemyLevel = 8, Heals = 12, speed = Random.Range(1.42f, 1.5f), Score = 200}},
            { 9, new HeavyCopterStats{EnemyLevel = 9, Heals = 12, speed = Random.Range(1.5f, 1.58f), Score = 200}},
            { 10, new HeavyCopterStats{EnemyLevel = 10, Heals = 12, speed = Random.Range(1.58f, 1.64f), Score = 200}},
            { 11, new HeavyCopterStats{EnemyLevel = 11, Heals = 12, speed = Random.Range(1.78f, 1.84f), Score = 200}},
        };

        // The table is named MissleStats, but it holds MissileStats objects; both spellings are
        // exact identifiers. Damage 5 and Score 250 hold at every level. Speed bands mostly rise,
        // but level 10's 1.82–1.9 starts below level 9's 1.83–1.85, so a level 10 draw can be
        // slower.
        MissleStats = new Dictionary<int, Stats>()
        {
            { 1, new MissileStats{EnemyLevel = 1, Heals = 1, damage = 5, speed = Random.Range(1.2f, 1.26f), Score = 250}},
            { 2, new MissileStats{EnemyLevel = 2, Heals = 1, damage = 5, speed = Random.Range(1.26f, 1.28f), Score = 250}},
            { 3, new MissileStats{EnemyLevel = 3, Heals = 1, damage = 5, speed = Random.Range(1.28f, 1.38f), Score = 250}},
            { 4, new MissileStats{EnemyLevel = 4, Heals = 1, damage = 5, speed = Random.Range(1.38f, 1.46f), Score = 250}},
            { 5, new MissileStats{EnemyLevel = 5, Heals = 1, damage = 5, speed = Random.Range(1.46f, 1.52f), Score = 250}},
            { 6, new MissileStats{EnemyLevel = 6, Heals = 1, damage = 5, speed = Random.Range(1.52f, 1.6f), Score = 250}},
            { 7, new MissileStats{EnemyLevel = 7, Heals = 1, damage = 5, speed = Random.Range(1.6f, 1.77f), Score = 250}},
            { 8, new MissileStats{EnemyLevel = 8, Heals = 1, damage = 5, speed = Random.Range(1.77f, 1.83f), Score = 250}},
            { 9, new MissileStats{EnemyLevel = 9, Heals = 1, damage = 5, speed = Random.Range(1.83f, 1.85f), Score = 250}},
            { 10, new MissileStats{EnemyLevel = 10, Heals = 1, damage = 5, speed = Random.Range(1.82f, 1.9f), Score = 250}},
            { 11, new MissileStats{EnemyLevel = 11, Heals = 1, damage = 5, speed = Random.Range(1.85f, 1.95f), Score = 250}},
        };

        // Same damage, Heals and Score as the missile table, with lower speed bands: 1.1–1.16 at
        // level 1 up to 1.72–1.8 at level 10. Level 11 narrows to 1.75–1.8.
        SpaceMissileStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceMissileStats{EnemyLevel = 1, Heals = 1, damage = 5, speed = Random.Range(1.1f, 1.16f), Score = 250}},
            { 2, new SpaceMissileStats{EnemyLevel = 2, Heals = 1, damage = 5, speed = Random.Range(1.16f, 1.18f), Score = 250}},
            { 3, new SpaceMissileStats{EnemyLevel = 3, Heals = 1, damage = 5, speed = Random.Range(1.18f, 1.28f), Score = 250}},
            { 4, new SpaceMissileStats{EnemyLevel = 4, Heals = 1, damage = 5, speed = Random.Range(1.28f, 1.36f), Score = 250}},
            { 5, new SpaceMissileStats{EnemyLevel = 5, Heals = 1, damage = 5, speed = Random.Range(1.36f, 1.42f), Score = 250}},
            { 6, new SpaceMissileStats{EnemyLevel = 6, Heals = 1, damage = 5, speed = Random.Range(1.42f, 1.5f), Score = 250}},
            { 7, new SpaceMissileStats{EnemyLevel = 7, Heals = 1, damage = 5, speed = Random.Range(1.5f, 1.57f), Score = 250}},
            { 8, new SpaceMissileStats{EnemyLevel = 8, Heals = 1, damage = 5, speed = Random.Range(1.57f, 1.63f), Score = 250}},
            { 9, new SpaceMissileStats{EnemyLevel = 9, Heals = 1, damage = 5, speed = Random.Range(1.63f, 1.72f), Score = 250}},
            { 10, new SpaceMissileStats{EnemyLevel = 10, Heals = 1, damage = 5, speed = Random.Range(1.72f, 1.8f), Score = 250}},
            { 11, new SpaceMissileStats{EnemyLevel = 11, Heals = 1, damage = 5, speed = Random.Range(1.75f, 1.8f), Score = 250}},
        };

        // Every level passes identical arguments: Heals 1, damage 1, hitCount 1, speed 1 and Score
        // 500, the highest Score in this constructor. hitDelay here is a single float of 1, not a
        // Vector2 pair like the HitDelay member in the crab tables, and the names differ only in
        // case.
        MegaTankStats = new Dictionary<int, Stats>()
        {
            { 1, new MegaTankStats{EnemyLevel = 1, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 2, new MegaTankStats{EnemyLevel = 2, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 3, new MegaTankStats{EnemyLevel = 3, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 4, new MegaTankStats{EnemyLevel = 4, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 5, new MegaTankStats{EnemyLevel = 5, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 6, new MegaTankStats{EnemyLevel = 6, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 7, new MegaTankStats{EnemyLevel = 7, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 8, new MegaTankStats{EnemyLevel = 8, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 9, new MegaTankStats{EnemyLevel = 9, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 10, new MegaTankStats{EnemyLevel = 10, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
            { 11, new MegaTankStats{EnemyLevel = 11, Heals = 1, damage = 1, hitCount = 1, hitDelay = 1f, speed = 1f, Score = 500}},
        };

        // Trindun rows assign only level, speed and Score 0; Heals and damage keep the type's
        // defaults, apart from the separate _trindunHeals and _trindunTapDamage fields. Speed
        // bands widen from 0.04 at level 1 (0.8–0.84) to about 0.09 per level in the middle, and
        // levels 10 and 11 share 1.51–1.6.
        TrindunStats = new Dictionary<int, Stats>()
        {
            { 1, new TrindunStats{EnemyLevel = 1, speed = Random.Range(0.8f, 0.84f), Score = 0}},
            { 2, new TrindunStats{EnemyLevel = 2, speed = Random.Range(0.84f, 0.89f), Score = 0}},
            { 3, new TrindunStats{EnemyLevel = 3, speed = Random.Range(0.89f, 0.98f), Score = 0}},
            { 4, new TrindunStats{EnemyLevel = 4, speed = Random.Range(0.98f, 1.07f), Score = 0}},
            { 5, new TrindunStats{EnemyLevel = 5, speed = Random.Range(1.07f, 1.16f), Score = 0}},
            { 6, new TrindunStats{EnemyLevel = 6, speed = Random.Range(1.16f, 1.25f), Score = 0}},
            { 7, new TrindunStats{EnemyLevel = 7, speed = Random.Range(1.25f, 1.34f), Score = 0}},
            { 8, new TrindunStats{EnemyLevel = 8, speed = Random.Range(1.34f, 1.43f), Score = 0}},
            { 9, new TrindunStats{EnemyLevel = 9, speed = Random.Range(1.43f, 1.51f), Score = 0}},
            { 10, new TrindunStats{EnemyLevel = 10, speed = Random.Range(1.51f, 1.6f), Score = 0}},
            { 11, new TrindunStats{EnemyLevel = 11, speed = Random.Range(1.51f, 1.6f), Score = 0}},
        };
        
        // Passes exactly the same speed bands and Score 0 as TrindunStats, row by row. The entries
        // are a different subclass and are drawn on their own, so the two tables hold separately
        // rolled speeds.
        SpaceTrindunStats = new Dictionary<int, Stats>()
        {
            { 1, new SpaceTrindunStats{EnemyLevel = 1, speed = Random.Range(0.8f, 0.84f), Score = 0}},
            { 2, new SpaceTrindunStats{EnemyLevel = 2, speed = Random.Range(0.84f, 0.89f), Score = 0}},
            { 3, new SpaceTrindunStats{EnemyLevel = 3, speed = Random.Range(0.89f, 0.98f), Score = 0}},
            { 4, new SpaceTrindunStats{EnemyLevel = 4, speed = Random.Range(0.98f, 1.07f), Score = 0}},
            { 5, new SpaceTrindunStats{EnemyLevel = 5, speed = Random.Range(1.07f, 1.16f), Score = 0}},
            { 6, new SpaceTrindunStats{EnemyLevel = 6, speed = Random.Range(1.16f, 1.25f), Score = 0}},
            { 7, new SpaceTrindunStats{EnemyLevel = 7, speed = Random.Range(1.25f, 1.34f), Score = 0}},
            { 8, new SpaceTrindunStats{EnemyLevel = 8, speed = Random.Range(1.34f, 1.43f), Score = 0}},
            { 9, new SpaceTrindunStats{EnemyLevel = 9, speed = Random.Range(1.43f, 1.51f), Score = 0}},
            { 10, new SpaceTrindunStats{EnemyLevel = 10, speed = Random.Range(1.51f, 1.6f), Score = 0}},
            { 11, new SpaceTrindunStats{EnemyLevel = 11, speed = Random.Range(1.51f, 1.6f), Score = 0}},
        };
        
        // Only levels 1 to 10 exist here, so indexing level 11 throws KeyNotFoundException, and
        // TryGetValue returns false for it. Heals uses the int overload, so level 1's
        // Random.Range(2, 6) gives 2 to 5 and level 10's Random.Range(6, 11) gives 6 to 10.
        // LifeTime uses the float overload and includes both bounds, from 2–4 at level 1 to 6–10
        // at level 10. Score is 0, and speed and damage are not assigned.
        CowStats = new Dictionary<int, Stats>()
        {
            { 1, new CowStats{EnemyLevel = 1, Heals = Random.Range(2, 6), LifeTime = Random.Range(2f, 4f), Score = 0}},
            { 2, new CowStats{EnemyLevel = 2, Heals = Random.Range(3, 7), LifeTime = Random.Range(2f, 5f), Score = 0}},
            { 3, new CowStats{EnemyLevel = 3, Heals = Random.Range(3, 8), LifeTime = Random.Range(3f, 6f), Score = 0}},
            { 4, new CowStats{EnemyLevel = 4, Heals = Random.Range(3, 9), LifeTime = Random.Range(3f, 7f), Score = 0}},
            { 5, new CowStats{EnemyLevel = 5, Heals = Random.Range(4, 8), LifeTime = Random.Range(4f, 7f), Score = 0}},
            { 6, new CowStats{EnemyLevel = 6, Heals = Random.Range(4, 9), LifeTime = Random.Range(4f, 8f), Score = 0}},
            { 7, new CowStats{EnemyLevel = 7, Heals = Random.Range(5, 9), LifeTime = Random.Range(5f, 8f), Score = 0}},
            { 8, new CowStats{EnemyLevel = 8, Heals = Random.Range(5, 10), LifeTime = Random.Range(5f, 9f), Score = 0}},
            { 9, new CowStats{EnemyLevel = 9, Heals = Random.Range(6, 10), LifeTime = Random.Range(6f, 9f), Score = 0}},
            { 10, new CowStats{EnemyLevel = 10, Heals = Random.Range(6, 11), LifeTime = Random.Range(6f, 10f), Score = 0}},
        };
        
        // Bees score 10 and deal 1 damage. Speed bands rise from 0.75–0.81 to 1.45–1.55, and the
        // attack delay pairs start 0.05 lower each level through level 8. Levels 9 and 10 widen to
        // (0.55, 0.8) and (0.5, 0.75). Level 11 keeps level 10's speed band but lowers the delay
        // floor to 0.45.
        BeeStats = new Dictionary<int, Stats>()
        {
            { 1, new BeeStats{EnemyLevel = 1, Heals = 1, damage = 1, speed = Random.Range(0.75f, 0.81f), AttackDelayRange = new Vector2(1.1f, 1.2f), Score = 10}},
            { 2, new BeeStats{EnemyLevel = 2, Heals = 1, damage = 1, speed = Random.Range(0.82f, 0.86f), AttackDelayRange = new Vector2(1.05f, 1.15f), Score = 10}},
            { 3, new BeeStats{EnemyLevel = 3, Heals = 1, damage = 1, speed = Random.Range(0.87f, 0.94f), AttackDelayRange = new Vector2(1.0f, 1.1f), Score = 10}},
            { 4, new BeeStats{EnemyLevel = 4, Heals = 1, damage = 1, speed = Random.Range(0.95f, 0.99f), AttackDelayRange = new Vector2(0.95f, 1.05f), Score = 10}},
            { 5, new BeeStats{EnemyLevel = 5, Heals = 1, damage = 1, speed = Random.Range(1.02f, 1.09f), AttackDelayRange = new Vector2(0.9f, 1.0f), Score = 10}},
            { 6, new BeeStats{EnemyLevel = 6, Heals = 1, damage = 1, speed = Random.Range(1.11f, 1.18f), AttackDelayRange = new Vector2(0.85f, 0.95f), Score = 10}},
            { 7, new BeeStats{EnemyLevel = 7, Heals = 1, damage = 1, speed = Random.Range(1.19f, 1.27f), AttackDelayRange = new Vector2(0.8f, 0.9f), Score = 10}},
            { 8, new BeeStats{EnemyLevel = 8, Heals = 1, damage = 1, speed = Random.Range(1.29f, 1.35f), AttackDelayRange = new Vector2(0.75f, 0.85f), Score = 10}},
            { 9, new BeeStats{EnemyLevel = 9, Heals = 1, damage = 1, speed = Random.Range(1.38f, 1.45f), AttackDelayRange = new Vector2(0.55f, 0.8f), Score = 10}},
            { 10, new BeeStats{EnemyLevel = 10, Heals = 1, damage = 1, speed = Random.Range(1.45f, 1.55f), AttackDelayRange = new Vector2(0.5f, 0.75f), Score = 10}},
            { 11, new BeeStats{EnemyLevel = 11, Heals = 1, damage = 1, speed = Random.Range(1.45f, 1.55f), AttackDelayRange = new Vector2(0.45f, 0.75f), Score = 10}},
        };
        
        // Piranhas share the bees' Heals 1, damage 1 and Score 10. Speed bands are each 0.05 wide,
        // from 0.75–0.8 up to 1.2–1.25. The attack delay pairs shrink slowly to (1.18, 1.35) at
        // level 7, then become the fixed (1.1, 1.1) at level 8. Levels 9, 10 and 11 drop further,
        // to (0.8, 0.85), (0.7, 0.75) and (0.6, 0.65).
        PiranhaStats = new Dictionary<int, Stats>()
        {
            { 1, new PiranhaStats{EnemyLevel = 1, Heals = 1, damage = 1, speed = Random.Range(0.75f, 0.8f), AttackDelayRange = new Vector2(1.35f, 1.7f), Score = 10}},
            { 2, new PiranhaStats{EnemyLevel = 2, Heals = 1, damage = 1, speed = Random.Range(0.8f, 0.85f), AttackDelayRange = new Vector2(1.33f, 1.68f), Score = 10}},
            { 3, new PiranhaStats{EnemyLevel = 3, Heals = 1, damage = 1, speed = Random.Range(0.85f, 0.9f), AttackDelayRange = new Vector2(1.3f, 1.6f), Score = 10}},
            { 4, new PiranhaStats{EnemyLevel = 4, Heals = 1, damage = 1, speed = Random.Range(0.9f, 0.95f), AttackDelayRange = new Vector2(1.28f, 1.5f), Score = 10}},
            { 5, new PiranhaStats{EnemyLevel = 5, Heals = 1, damage = 1, speed = Random.Range(0.95f, 1.0f), AttackDelayRange = new Vector2(1.25f, 1.45f), Score = 10}},
            { 6, new PiranhaStats{EnemyLevel = 6, Heals = 1, damage = 1, speed = Random.Range(1.0f, 1.05f), AttackDelayRange = new Vector2(1.22f, 1.4f), Score = 10}},
            { 7, new PiranhaStats{EnemyLevel = 7, Heals = 1, damage = 1, speed = Random.Range(1.05f, 1.1f), AttackDelayRange = new Vector2(1.18f, 1.35f), Score = 10}},
            { 8, new PiranhaStats{EnemyLevel = 8, Heals = 1, damage = 1, speed = Random.Range(1.1f, 1.15f), AttackDelayRange = new Vector2(1.1f, 1.1f), Score = 10}},
            { 9, new PiranhaStats{EnemyLevel = 9, Heals = 1, damage = 1, speed = Random.Range(1.15f, 1.2f), AttackDelayRange = new Vector2(0.8f, 0.85f), Score = 10}},
            { 10, new PiranhaStats{EnemyLevel = 10, Heals = 1, damage = 1, speed = Random.Range(1.2f, 1.25f), AttackDelayRange = new Vector2(0.7f, 0.75f), Score = 10}},
            { 11, new PiranhaStats{EnemyLevel = 11, Heals = 1, damage = 1, speed = Random.Range(1.2f, 1.25f), AttackDelayRange = new Vector2(0.6f, 0.65f), Score = 10}},
        };
    }    
}
