/*
 * Builds a fixed table of 120 story levels, keyed 1 to 120. Each entry gives a world, an ordered
 * list of wave ids, a kills amount and three star coin rewards, and nine entries also set a boss
 * wave id. The table is built once, in the constructor, by the lazily created shared instance, and
 * every other method reads that one landLevels dictionary. GetLevelData returns an entry by number
 * when the player's current world is one of the three story worlds. GetSurvivalPool collects the
 * entries of one world, choosing a world by weight when None is passed. CheckLevelsAndWaves
 * reports every wave id that the wave table from StoryModeWaves lacks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain class, not a MonoBehaviour, so it is never attached to a scene object. It is reached
/// through the static Instance property, which builds one copy on first use. Its constructor is
/// public, so other code can also build separate copies, each with its own full table.
/// </summary>
public class StoryModeLevels
{
    /// <summary>
    /// Backing field for Instance. It stays null until the first read of Instance, and the getter
    /// fills it at that point.
    /// </summary>
    static StoryModeLevels instance;

    /// <summary>
    /// Table of all story levels, keyed by level number. CityWorld, SpaceWorld and WaterWorld
    /// entries all live in this one dictionary; each entry's WorldType field is the only thing that
    /// tells them apart. The field is public and writable, so other code could change or replace
    /// the table after it is built.
    /// </summary>
    public Dictionary<int, StoryLevelData> landLevels;

    /// <summary>
    /// Fills the table in a single pass of Add calls. Dictionary.Add throws ArgumentException on a
    /// repeated key, so each level number may be added only once. The constructor keeps each key
    /// equal to the entry's own id field, and later code relies on that match to find levels by
    /// number.
    /// </summary>
    public StoryModeLevels()
    {

        // Entries go into this local dictionary first. landLevels is assigned only after all 120
        // Adds succeed, so no other method can see a half-built table.
        Dictionary<int, StoryLevelData> LandLevel = new Dictionary<int, StoryLevelData>();

        // Levels 1 to 7 raise the one-star reward by 5 each, from 50 to 80. Through level 8, the
        // two-star reward is the one-star reward plus 50 and the three-star reward is the one-star
        // reward plus 150, so level 1 pays 50, 100 and 200. As in most entries, the last wave id
        // repeats one already in the list, here 3. CheckSomeWorldLevels reports a missing id once
        // for each time it appears.
        LandLevel.Add(1, new StoryLevelData()
        {
            id = 1,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 1, 2, 915, 3, 3, },
            killsAmount = 22,
            coinsFor1Star = 50,
            coinsFor2Star = 100,
            coinsFor3Star = 200,
        });

        // Level 2 follows the same step: 55 + 50 = 105 for two stars and 55 + 150 = 205 for three.
        // Its list ends with 8 twice.
        LandLevel.Add(2, new StoryLevelData()
        {
            id = 2,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 4, 5, 6, 7, 8, 8, },
            killsAmount = 35,
            coinsFor1Star = 55,
            coinsFor2Star = 105,
            coinsFor3Star = 205,
        });
        // Level 3 ends its list with 11, which already appears two places earlier. A repeated id
        // need not sit next to its copy.
        LandLevel.Add(3, new StoryLevelData()
        {
            id = 3,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 9, 10, 11, 12, 11, },
            killsAmount = 37,
            coinsFor1Star = 60,
            coinsFor2Star = 110,
            coinsFor3Star = 210,
        });

        // Level 4 keeps the 5-coin step: 65, 115, 215.
        LandLevel.Add(4, new StoryLevelData()
        {
            id = 4,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 13, 14, 15, 16, 17, 16, },
            killsAmount = 42,
            coinsFor1Star = 65,
            coinsFor2Star = 115,
            coinsFor3Star = 215,
        });

        // Level 5 takes wave ids 224 to 230, even though the surrounding levels use low ids. Wave
        // ids do not have to rise with the level number. The only check made on them is that
        // StoryModeWaves has a wave under each one.
        LandLevel.Add(5, new StoryLevelData()
        {
            id = 5,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 224, 225, 226, 227, 228, 229, 230, 229, },
            killsAmount = 42,
            coinsFor1Star = 70,
            coinsFor2Star = 120,
            coinsFor3Star = 220,
        });
        LandLevel.Add(6, new StoryLevelData()
        {
            id = 6,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 18, 19, 20, 21, 22, 21, },
            killsAmount = 47,
            coinsFor1Star = 75,
            coinsFor2Star = 125,
            coinsFor3Star = 225,
        });
        LandLevel.Add(7, new StoryLevelData()
        {
            id = 7,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 231, 232, 233, 234, 235, 236, 235, },
            killsAmount = 47,
            coinsFor1Star = 80,
            coinsFor2Star = 130,
            coinsFor3Star = 230,
        });
        // Level 8 is the first entry with a boss wave id (100001). Its one-star reward jumps to
        // 100 instead of the 85 the 5-step would give, but it keeps the +50 and +150 gaps: 100,
        // 150, 250. Entries without bossWaveId keep whatever default StoryLevelData gives that
        // field.
        LandLevel.Add(8, new StoryLevelData()
        {
            id = 8,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 23, 24, 25, 26, 27, 26, },
            bossWaveId = 100001,
            killsAmount = 25,
            coinsFor1Star = 100,
            coinsFor2Star = 150,
            coinsFor3Star = 250,
        });
        // Level 9 is the first SpaceWorld entry. It starts a new reward run: the one-star reward
        // climbs by 10 from 100 at level 9 to 180 at level 17, and the two-star and three-star
        // rewards are the one-star reward plus 100 and plus 200. So level 9 pays 100, 200 and 300.
        LandLevel.Add(9, new StoryLevelData()
        {
            id = 9,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 67, 68, 69, 70, 924, 925, 71, 925, },
            killsAmount = 40,
            coinsFor1Star = 100,
            coinsFor2Star = 200,
            coinsFor3Star = 300,
        });
        // Level 10 pays 110, 210 and 310. Its list puts 923 before 66 and repeats 923 at the end.
        LandLevel.Add(10, new StoryLevelData()
        {
            id = 10,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 62, 63, 64, 65, 923, 66, 923, },
            killsAmount = 48,
            coinsFor1Star = 110,
            coinsFor2Star = 210,
            coinsFor3Star = 310,
        });
        // Level 11 returns to CityWorld. Worlds are interleaved across level numbers, so GetPool's
        // world filter picks keys scattered through the whole range, not one contiguous block.
        LandLevel.Add(11, new StoryLevelData()
        {
            id = 11,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 42, 43, 44, 45, 917, 46, 917, },
            killsAmount = 58,
            coinsFor1Star = 120,
            coinsFor2Star = 220,
            coinsFor3Star = 320,
        });

        LandLevel.Add(12, new StoryLevelData()
        {
            id = 12,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 47, 48, 49, 50, 51, 50, },
            killsAmount = 64,
            coinsFor1Star = 130,
            coinsFor2Star = 230,
            coinsFor3Star = 330,
        });
        LandLevel.Add(13, new StoryLevelData()
        {
            id = 13,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 487, 488, 489, 490, 491, 492, 493, 494, 493, },
            killsAmount = 84,
            coinsFor1Star = 140,
            coinsFor2Star = 240,
            coinsFor3Star = 340,
        });
        LandLevel.Add(14, new StoryLevelData()
        {
            id = 14,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 748, 749, 750, 751, 752, 753, 752, },
            killsAmount = 84,
            coinsFor1Star = 150,
            coinsFor2Star = 250,
            coinsFor3Star = 350,
        });
        // Level 15 is SpaceWorld again, at 160, 260 and 360 on the +100 and +200 pattern.
        LandLevel.Add(15, new StoryLevelData()
        {
            id = 15,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 72, 73, 74, 929, 930, 75, 76, 75, },
            killsAmount = 59,
            coinsFor1Star = 160,
            coinsFor2Star = 260,
            coinsFor3Star = 360,
        });

        LandLevel.Add(16, new StoryLevelData()
        {
            id = 16,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 52, 53, 54, 922, 55, 56, 55, },
            killsAmount = 84,
            coinsFor1Star = 170,
            coinsFor2Star = 270,
            coinsFor3Star = 370,
        });

        LandLevel.Add(17, new StoryLevelData()
        {
            id = 17,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 625, 626, 627, 628, 629, 630, 631, 630, },
            killsAmount = 89,
            coinsFor1Star = 180,
            coinsFor2Star = 280,
            coinsFor3Star = 380,
        });

        // Level 18 carries boss wave id 100005. Boss ids are not in level order: level 8 has
        // 100001, level 30 has 100002, and this one has 100005. The one-star reward is 200, a step
        // of 20 past level 17's 180, with the usual +100 and +200 gaps.
        LandLevel.Add(18, new StoryLevelData()
        {
            id = 18,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 295, 296, 297, 298, 299, 300, 299, },
            bossWaveId = 100005,
            killsAmount = 70,
            coinsFor1Star = 200,
            coinsFor2Star = 300,
            coinsFor3Star = 400,
        });
        // Level 19 is the first WaterWorld entry. It starts a run where the one-star reward rises
        // by 5 from 300 to 350 at level 29, still with +100 and +200 for the higher stars. So it
        // pays 300, 400 and 500.
        LandLevel.Add(19, new StoryLevelData()
        {
            id = 19,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 32, 33, 34, 35, 36, 35, },
            killsAmount = 50,
            coinsFor1Star = 300,
            coinsFor2Star = 400,
            coinsFor3Star = 500,
        });
        LandLevel.Add(20, new StoryLevelData()
        {
            id = 20,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 37, 38, 39, 40, 928, 41, 928, },
            killsAmount = 66,
            coinsFor1Star = 305,
            coinsFor2Star = 405,
            coinsFor3Star = 505,
        });
        // Level 21 places wave 926 second to last and then repeats 81, not 926. The repeated id is
        // not always the one directly before it.
        LandLevel.Add(21, new StoryLevelData()
        {
            id = 21,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 77, 78, 79, 80, 81, 926, 81, },
            killsAmount = 61,
            coinsFor1Star = 310,
            coinsFor2Star = 410,
            coinsFor3Star = 510,
        });
        LandLevel.Add(22, new StoryLevelData()
        {
            id = 22,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 87, 88, 89, 90, 91, 92, 93, 92, },
            killsAmount = 81,
            coinsFor1Star = 315,
            coinsFor2Star = 415,
            coinsFor3Star = 515,
        });
        LandLevel.Add(23, new StoryLevelData()
        {
            id = 23,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 82, 83, 84, 85, 86, 927, 86, },
            killsAmount = 76,
            coinsFor1Star = 320,
            coinsFor2Star = 420,
            coinsFor3Star = 520,
        });

        // Level 24, in WaterWorld, pays 325, 425 and 525, the 5-coin step from level 19's 300.
        LandLevel.Add(24, new StoryLevelData()
        {
            id = 24,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 583, 584, 585, 586, 587, 588, 587, },
            killsAmount = 71,
            coinsFor1Star = 325,
            coinsFor2Star = 425,
            coinsFor3Star = 525,
        });
        LandLevel.Add(25, new StoryLevelData()
        {
            id = 25,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 94, 95, 96, 97, 98, 99, 100, 99, },
            killsAmount = 69,
            coinsFor1Star = 330,
            coinsFor2Star = 430,
            coinsFor3Star = 530,
        });
        LandLevel.Add(26, new StoryLevelData()
        {
            id = 26,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 495, 496, 497, 498, 499, 500, 501, 500, },
            killsAmount = 86,
            coinsFor1Star = 335,
            coinsFor2Star = 435,
            coinsFor3Star = 535,
        });
        // Level 27 uses low wave ids 28 to 31 plus 916, well below those of the levels around it.
        // Its six-entry list ends by repeating 916.
        LandLevel.Add(27, new StoryLevelData()
        {
            id = 27,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 28, 29, 30, 916, 31, 916, },
            killsAmount = 59,
            coinsFor1Star = 340,
            coinsFor2Star = 440,
            coinsFor3Star = 540,
        });

        LandLevel.Add(28, new StoryLevelData()
        {
            id = 28,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 101, 102, 103, 104, 105, 106, 105, },
            killsAmount = 67,
            coinsFor1Star = 345,
            coinsFor2Star = 445,
            coinsFor3Star = 545,
        });
        LandLevel.Add(29, new StoryLevelData()
        {
            id = 29,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 970, 971, 972, 973, 974, 975, 976, 975, },
            killsAmount = 91,
            coinsFor1Star = 350,
            coinsFor2Star = 450,
            coinsFor3Star = 550,
        });

        // Level 30 carries boss wave id 100002. Its one-star reward is 360, a step of 10 past
        // level 29's 350 instead of 5, with the +100 and +200 gaps giving 460 and 560.
        LandLevel.Add(30, new StoryLevelData()
        {
            id = 30,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 57, 58, 59, 60, 61, 60, },
            bossWaveId = 100002,
            killsAmount = 87,
            coinsFor1Star = 360,
            coinsFor2Star = 460,
            coinsFor3Star = 560,
        });

        // Level 31 starts a run where the one-star reward climbs by 5 from 450 to 520 at level 45.
        // The two-star and three-star rewards remain the one-star reward plus 100 and plus 200.
        LandLevel.Add(31, new StoryLevelData()
        {
            id = 31,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 113, 114, 115, 116, 117, 118, 117, },
            killsAmount = 80,
            coinsFor1Star = 450,
            coinsFor2Star = 550,
            coinsFor3Star = 650,
        });
        LandLevel.Add(32, new StoryLevelData()
        {
            id = 32,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 144, 145, 146, 147, 148, 149, 150, 149, },
            killsAmount = 88,
            coinsFor1Star = 455,
            coinsFor2Star = 555,
            coinsFor3Star = 655,
        });
        // This array has no trailing comma after its last element, unlike the others. C# accepts
        // either form, so the eight ids are read the same way.
        LandLevel.Add(33, new StoryLevelData()
        {
            id = 33,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 158, 159, 160, 161, 162, 163, 164, 163},
            killsAmount = 85,
            coinsFor1Star = 460,
            coinsFor2Star = 560,
            coinsFor3Star = 660,
        });
        LandLevel.Add(34, new StoryLevelData()
        {
            id = 34,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 165, 166, 167, 168, 169, 170, 171, 170, },
            killsAmount = 98,
            coinsFor1Star = 465,
            coinsFor2Star = 565,
            coinsFor3Star = 665,
        });
        LandLevel.Add(35, new StoryLevelData()
        {
            id = 35,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 205, 206, 207, 208, 209, 210, 209, },
            killsAmount = 74,
            coinsFor1Star = 470,
            coinsFor2Star = 570,
            coinsFor3Star = 670,
        });

        LandLevel.Add(36, new StoryLevelData()
        {
            id = 36,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 280, 281, 282, 283, 284, 285, 286, 287, 286, },
            killsAmount = 75,
            coinsFor1Star = 475,
            coinsFor2Star = 575,
            coinsFor3Star = 675,
        });

        LandLevel.Add(37, new StoryLevelData()
        {
            id = 37,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 151, 152, 153, 154, 155, 156, 157, 156, },
            killsAmount = 82,
            coinsFor1Star = 480,
            coinsFor2Star = 580,
            coinsFor3Star = 680,
        });

        // Level 38 draws ids 977 to 982 for WaterWorld and ends by repeating 981. It pays 485, 585
        // and 685.
        LandLevel.Add(38, new StoryLevelData()
        {
            id = 38,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 977, 978, 979, 980, 981, 982, 981, },
            killsAmount = 75,
            coinsFor1Star = 485,
            coinsFor2Star = 585,
            coinsFor3Star = 685,
        });
        LandLevel.Add(39, new StoryLevelData()
        {
            id = 39,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 461, 462, 463, 464, 465, 466, 467, 468, 467, },
            killsAmount = 85,
            coinsFor1Star = 490,
            coinsFor2Star = 590,
            coinsFor3Star = 690,
        });
        LandLevel.Add(40, new StoryLevelData()
        {
            id = 40,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 983, 984, 985, 986, 987, 988, 989, 990, 989, },
            killsAmount = 79,
            coinsFor1Star = 495,
            coinsFor2Star = 595,
            coinsFor3Star = 695,
        });
        LandLevel.Add(41, new StoryLevelData()
        {
            id = 41,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 138, 139, 140, 141, 142, 143, 142, },
            killsAmount = 70,
            coinsFor1Star = 500,
            coinsFor2Star = 600,
            coinsFor3Star = 700,
        });

        LandLevel.Add(42, new StoryLevelData()
        {
            id = 42,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 179, 180, 181, 182, 183, 184, 185, 184, },
            killsAmount = 99,
            coinsFor1Star = 505,
            coinsFor2Star = 605,
            coinsFor3Star = 705,
        });
        LandLevel.Add(43, new StoryLevelData()
        {
            id = 43,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 217, 218, 219, 220, 221, 222, 223, 222, },
            killsAmount = 68,
            coinsFor1Star = 510,
            coinsFor2Star = 610,
            coinsFor3Star = 710,
        });
        LandLevel.Add(44, new StoryLevelData()
        {
            id = 44,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 991, 992, 993, 994, 995, 996, 997, 996, },
            killsAmount = 80,
            coinsFor1Star = 515,
            coinsFor2Star = 615,
            coinsFor3Star = 715,
        });

        // Level 45 carries boss wave id 100003. It closes the 5-step run at 520, 620 and 720.
        LandLevel.Add(45, new StoryLevelData()
        {
            id = 45,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 107, 108, 109, 110, 111, 112, 111, },
            bossWaveId = 100003,
            killsAmount = 80,
            coinsFor1Star = 520,
            coinsFor2Star = 620,
            coinsFor3Star = 720,
        });

        // Level 46 drops the one-star reward back to 300. From here it climbs by 20 to 580 at
        // level 60, still with +100 and +200, so 300, 400 and 500 here. This list holds 195 twice
        // in a row and 920 twice. CheckSomeWorldLevels would report each copy of a missing id.
        LandLevel.Add(46, new StoryLevelData()
        {
            id = 46,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 193, 194, 195, 195, 196, 197, 918, 919, 920, 198, 920, },
            killsAmount = 80,
            coinsFor1Star = 300,
            coinsFor2Star = 400,
            coinsFor3Star = 500,
        });

        LandLevel.Add(47, new StoryLevelData()
        {
            id = 47,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 199, 921, 200, 201, 202, 203, 204, 203, },
            killsAmount = 86,
            coinsFor1Star = 320,
            coinsFor2Star = 420,
            coinsFor3Star = 520,
        });
        LandLevel.Add(48, new StoryLevelData()
        {
            id = 48,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 259, 260, 261, 262, 263, 264, 265, 264, },
            killsAmount = 96,
            coinsFor1Star = 340,
            coinsFor2Star = 440,
            coinsFor3Star = 540,
        });
        LandLevel.Add(49, new StoryLevelData()
        {
            id = 49,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 252, 253, 254, 255, 256, 257, 258, 257, },
            killsAmount = 90,
            coinsFor1Star = 360,
            coinsFor2Star = 460,
            coinsFor3Star = 560,
        });
        LandLevel.Add(50, new StoryLevelData()
        {
            id = 50,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 273, 274, 275, 276, 277, 278, 279, 278, },
            killsAmount = 98,
            coinsFor1Star = 380,
            coinsFor2Star = 480,
            coinsFor3Star = 580,
        });

        LandLevel.Add(51, new StoryLevelData()
        {
            id = 51,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 125, 126, 127, 128, 129, 130, 131, 130, },
            killsAmount = 76,
            coinsFor1Star = 400,
            coinsFor2Star = 500,
            coinsFor3Star = 600,
        });
        LandLevel.Add(52, new StoryLevelData()
        {
            id = 52,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 323, 324, 325, 326, 327, 328, 329, 328, },
            killsAmount = 76,
            coinsFor1Star = 420,
            coinsFor2Star = 520,
            coinsFor3Star = 620,
        });
        LandLevel.Add(53, new StoryLevelData()
        {
            id = 53,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 288, 289, 290, 291, 292, 293, 294, 293, },
            killsAmount = 94,
            coinsFor1Star = 440,
            coinsFor2Star = 540,
            coinsFor3Star = 640,
        });
        LandLevel.Add(54, new StoryLevelData()
        {
            id = 54,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 377, 378, 379, 380, 381, 382, 383, 382, },
            killsAmount = 81,
            coinsFor1Star = 460,
            coinsFor2Star = 560,
            coinsFor3Star = 660,
        });

        LandLevel.Add(55, new StoryLevelData()
        {
            id = 55,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 211, 212, 213, 214, 215, 216, 215, },
            killsAmount = 101,
            coinsFor1Star = 480,
            coinsFor2Star = 580,
            coinsFor3Star = 680,
        });

        LandLevel.Add(56, new StoryLevelData()
        {
            id = 56,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 266, 267, 268, 269, 270, 271, 272, 271, },
            killsAmount = 85,
            coinsFor1Star = 500,
            coinsFor2Star = 600,
            coinsFor3Star = 700,
        });

        // Level 57 opens with 999, then reuses ids 378 to 383 and the trailing 382 from level 54.
        // The same wave id can therefore serve more than one level.
        LandLevel.Add(57, new StoryLevelData()
        {
            id = 57,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 999, 378, 379, 380, 381, 382, 383, 382, },
            killsAmount = 80,
            coinsFor1Star = 520,
            coinsFor2Star = 620,
            coinsFor3Star = 720,
        });

        LandLevel.Add(58, new StoryLevelData()
        {
            id = 58,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 337, 338, 339, 340, 341, 342, 343, 342, },
            killsAmount = 97,
            coinsFor1Star = 540,
            coinsFor2Star = 640,
            coinsFor3Star = 740,
        });
        LandLevel.Add(59, new StoryLevelData()
        {
            id = 59,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 330, 331, 332, 333, 334, 335, 336, 335, },
            killsAmount = 96,
            coinsFor1Star = 560,
            coinsFor2Star = 660,
            coinsFor3Star = 760,
        });

        // Level 60 carries boss wave id 100009 and wave ids 1013 to 1019. It ends the 20-step run
        // at 580, 680 and 780.
        LandLevel.Add(60, new StoryLevelData()
        {
            id = 60,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 1013, 1014, 1015, 1016, 1017, 1018, 1019, 1018, },
            bossWaveId = 100009,
            killsAmount = 90,
            coinsFor1Star = 580,
            coinsFor2Star = 680,
            coinsFor3Star = 780,
        });

        // Level 61 starts a run where the one-star reward rises by 20 from 320 to 600 at level 75.
        // The two-star reward is the one-star reward plus 100 and the three-star reward is the
        // one-star reward plus 280, so this level pays 320, 420 and 600.
        LandLevel.Add(61, new StoryLevelData()
        {
            id = 61,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 132, 133, 134, 135, 136, 137, 136, },
            killsAmount = 86,
            coinsFor1Star = 320,
            coinsFor2Star = 420,
            coinsFor3Star = 600,
        });
        LandLevel.Add(62, new StoryLevelData()
        {
            id = 62,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 237, 238, 239, 240, 241, 242, 243, 244, 243, },
            killsAmount = 99,
            coinsFor1Star = 340,
            coinsFor2Star = 440,
            coinsFor3Star = 620,
        });
        LandLevel.Add(63, new StoryLevelData()
        {
            id = 63,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 391, 392, 393, 394, 395, 396, 397, 396, },
            killsAmount = 92,
            coinsFor1Star = 360,
            coinsFor2Star = 460,
            coinsFor3Star = 640,
        });
        LandLevel.Add(64, new StoryLevelData()
        {
            id = 64,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 353, 354, 355, 356, 357, 358, 359, 360, 361, 360, },
            killsAmount = 86,
            coinsFor1Star = 380,
            coinsFor2Star = 480,
            coinsFor3Star = 660,
        });
        LandLevel.Add(65, new StoryLevelData()
        {
            id = 65,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 362, 363, 364, 365, 366, 367, 368, 369, 368, },
            killsAmount = 94,
            coinsFor1Star = 400,
            coinsFor2Star = 500,
            coinsFor3Star = 680,
        });

        LandLevel.Add(66, new StoryLevelData()
        {
            id = 66,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 344, 345, 346, 347, 348, 349, 350, 351, 352, 351, },
            killsAmount = 94,
            coinsFor1Star = 420,
            coinsFor2Star = 520,
            coinsFor3Star = 700,
        });
        LandLevel.Add(67, new StoryLevelData()
        {
            id = 67,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 370, 371, 372, 373, 374, 375, 376, 375, },
            killsAmount = 98,
            coinsFor1Star = 440,
            coinsFor2Star = 540,
            coinsFor3Star = 720,
        });
        LandLevel.Add(68, new StoryLevelData()
        {
            id = 68,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 302, 303, 304, 305, 306, 307, 308, 307, },
            killsAmount = 82,
            coinsFor1Star = 460,
            coinsFor2Star = 560,
            coinsFor3Star = 740,
        });

        LandLevel.Add(69, new StoryLevelData()
        {
            id = 69,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 316, 317, 318, 319, 320, 321, 322, 321, },
            killsAmount = 92,
            coinsFor1Star = 480,
            coinsFor2Star = 580,
            coinsFor3Star = 760,
        });
        LandLevel.Add(70, new StoryLevelData()
        {
            id = 70,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 119, 120, 121, 122, 123, 124, 123, },
            killsAmount = 82,
            coinsFor1Star = 500,
            coinsFor2Star = 600,
            coinsFor3Star = 780,
        });

        // Level 71 has one of the longest lists, twelve ids: 432 to 442 followed by a repeated
        // 441. It pays 520, 620 and 800 on the +100 and +280 pattern.
        LandLevel.Add(71, new StoryLevelData()
        {
            id = 71,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 432, 433, 434, 435, 436, 437, 438, 439, 440, 441, 442, 441, },
            killsAmount = 92,
            coinsFor1Star = 520,
            coinsFor2Star = 620,
            coinsFor3Star = 800,
        });
        LandLevel.Add(72, new StoryLevelData()
        {
            id = 72,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 384, 385, 386, 387, 388, 389, 390, 389, },
            killsAmount = 99,
            coinsFor1Star = 540,
            coinsFor2Star = 640,
            coinsFor3Star = 820,
        });
        LandLevel.Add(73, new StoryLevelData()
        {
            id = 73,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 398, 399, 400, 401, 402, 403, 404, 403, },
            killsAmount = 82,
            coinsFor1Star = 560,
            coinsFor2Star = 660,
            coinsFor3Star = 840,
        });

        LandLevel.Add(74, new StoryLevelData()
        {
            id = 74,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 443, 444, 445, 446, 447, 448, 449, 450, 451, 452, 451, },
            killsAmount = 94,
            coinsFor1Star = 580,
            coinsFor2Star = 680,
            coinsFor3Star = 860,
        });

        // Level 75 carries boss wave id 100004 and ends the run at 600, 700 and 880.
        LandLevel.Add(75, new StoryLevelData()
        {
            id = 75,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 186, 187, 188, 189, 190, 191, 192, 191, },
            bossWaveId = 100004,
            killsAmount = 90,
            coinsFor1Star = 600,
            coinsFor2Star = 700,
            coinsFor3Star = 880,
        });

        // The one-star reward again rises by 20, from 320 at level 76 to 600 at level 90. The
        // two-star reward is the one-star reward plus 200 for levels 76 to 79 and plus 100 from
        // level 80. The three-star reward rises by 5 from 675 to 740 at level 89, so here 320, 520
        // and 675 leave only 155 between two and three stars.
        LandLevel.Add(76, new StoryLevelData()
        {
            id = 76,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 505, 506, 507, 508, 509, 510, 511, 512, 513, 514, 513, },
            killsAmount = 90,
            coinsFor1Star = 320,
            coinsFor2Star = 520,
            coinsFor3Star = 675,
        });
        LandLevel.Add(77, new StoryLevelData()
        {
            id = 77,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 515, 516, 517, 518, 519, 520, 521, 522, 521, },
            killsAmount = 100,
            coinsFor1Star = 340,
            coinsFor2Star = 540,
            coinsFor3Star = 680,
        });
        LandLevel.Add(78, new StoryLevelData()
        {
            id = 78,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 539, 540, 541, 542, 543, 544, 545, 544, },
            killsAmount = 106,
            coinsFor1Star = 360,
            coinsFor2Star = 560,
            coinsFor3Star = 685,
        });
        LandLevel.Add(79, new StoryLevelData()
        {
            id = 79,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 469, 470, 471, 472, 473, 474, 475, 476, 475, },
            killsAmount = 95,
            coinsFor1Star = 380,
            coinsFor2Star = 580,
            coinsFor3Star = 690,
        });
        // Level 80 is where the two-star gap falls back to 100 (400 + 100 = 500). The three-star
        // reward keeps its 5-step at 695.
        LandLevel.Add(80, new StoryLevelData()
        {
            id = 80,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 523, 524, 525, 526, 527, 528, 529, 530, 529, },
            killsAmount = 86,
            coinsFor1Star = 400,
            coinsFor2Star = 500,
            coinsFor3Star = 695,
        });

        LandLevel.Add(81, new StoryLevelData()
        {
            id = 81,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 546, 547, 548, 549, 550, 551, 552, 551, },
            killsAmount = 95,
            coinsFor1Star = 420,
            coinsFor2Star = 520,
            coinsFor3Star = 700,
        });
        // Level 82's list runs 553 to 560, then 562, then repeats 560. Ids inside a list need not
        // be consecutive.
        LandLevel.Add(82, new StoryLevelData()
        {
            id = 82,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 553, 554, 555, 556, 557, 558, 559, 560, 562, 560, },
            killsAmount = 90,
            coinsFor1Star = 440,
            coinsFor2Star = 540,
            coinsFor3Star = 705,
        });
        LandLevel.Add(83, new StoryLevelData()
        {
            id = 83,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 563, 564, 565, 566, 567, 568, 569, 570, 571, 572, 571, },
            killsAmount = 110,
            coinsFor1Star = 460,
            coinsFor2Star = 560,
            coinsFor3Star = 710,
        });
        LandLevel.Add(84, new StoryLevelData()
        {
            id = 84,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 573, 574, 575, 576, 577, 578, 579, 580, 581, 582, 581, },
            killsAmount = 120,
            coinsFor1Star = 480,
            coinsFor2Star = 580,
            coinsFor3Star = 715,
        });

        LandLevel.Add(85, new StoryLevelData()
        {
            id = 85,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 1006, 1007, 1008, 1009, 1010, 1011, 1012, 1011, },
            killsAmount = 95,
            coinsFor1Star = 500,
            coinsFor2Star = 600,
            coinsFor3Star = 720,
        });
        LandLevel.Add(86, new StoryLevelData()
        {
            id = 86,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 591, 592, 593, 594, 595, 596, 597, 598, 597, },
            killsAmount = 110,
            coinsFor1Star = 520,
            coinsFor2Star = 620,
            coinsFor3Star = 725,
        });
        LandLevel.Add(87, new StoryLevelData()
        {
            id = 87,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 660, 661, 662, 663, 664, 665, 666, 667, 668, 669, 668, },
            killsAmount = 138,
            coinsFor1Star = 540,
            coinsFor2Star = 640,
            coinsFor3Star = 730,
        });
        LandLevel.Add(88, new StoryLevelData()
        {
            id = 88,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 607, 608, 609, 610, 611, 612, 613, 614, 613, },
            killsAmount = 95,
            coinsFor1Star = 560,
            coinsFor2Star = 660,
            coinsFor3Star = 735,
        });
        LandLevel.Add(89, new StoryLevelData()
        {
            id = 89,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 615, 616, 617, 618, 619, 620, 621, 622, 623, 624, 623, },
            killsAmount = 100,
            coinsFor1Star = 580,
            coinsFor2Star = 680,
            coinsFor3Star = 740,
        });

        // Level 90 carries boss wave id 100007. Its three-star reward is 1000, well above the 745
        // that the run's 5-step would reach. The one-star and two-star rewards, 600 and 700, keep
        // the pattern.
        LandLevel.Add(90, new StoryLevelData()
        {
            id = 90,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 599, 600, 601, 602, 603, 604, 605, 606, 605, },
            bossWaveId = 100007,
            killsAmount = 110,
            coinsFor1Star = 600,
            coinsFor2Star = 700,
            coinsFor3Star = 1000,
        });

        // Level 91 starts a run where the one-star reward rises by 20 from 420 to 700 at level
        // 105. The two-star reward is the one-star reward plus 120, so 540 here. The three-star
        // reward mostly rises by 20 from 920 to 1200, and level 92 holds 640.
        LandLevel.Add(91, new StoryLevelData()
        {
            id = 91,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 635, 636, 637, 638, 639, 640, 641, 640, },
            killsAmount = 100,
            coinsFor1Star = 420,
            coinsFor2Star = 540,
            coinsFor3Star = 920,
        });
        LandLevel.Add(92, new StoryLevelData()
        {
            id = 92,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 642, 643, 644, 645, 646, 647, 648, 649, 648, },
            killsAmount = 116,
            coinsFor1Star = 440,
            coinsFor2Star = 560,
            coinsFor3Star = 640,
        });
        LandLevel.Add(93, new StoryLevelData()
        {
            id = 93,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 650, 651, 652, 653, 654, 655, 656, 657, 658, 659, 658, },
            killsAmount = 164,
            coinsFor1Star = 460,
            coinsFor2Star = 580,
            coinsFor3Star = 960,
        });
        LandLevel.Add(94, new StoryLevelData()
        {
            id = 94,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 245, 246, 247, 248, 249, 250, 251, 250, },
            killsAmount = 102,
            coinsFor1Star = 480,
            coinsFor2Star = 600,
            coinsFor3Star = 980,
        });
        LandLevel.Add(95, new StoryLevelData()
        {
            id = 95,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 670, 671, 672, 673, 674, 675, 676, 677, 678, 677, },
            killsAmount = 116,
            coinsFor1Star = 500,
            coinsFor2Star = 620,
            coinsFor3Star = 1000,
        });
        LandLevel.Add(96, new StoryLevelData()
        {
            id = 96,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 679, 680, 681, 682, 683, 684, 685, 686, 687, 686, },
            killsAmount = 129,
            coinsFor1Star = 520,
            coinsFor2Star = 640,
            coinsFor3Star = 1020,
        });
        LandLevel.Add(97, new StoryLevelData()
        {
            id = 97,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 688, 689, 690, 691, 692, 693, 694, 695, 696, 697, 698, 697, },
            killsAmount = 159,
            coinsFor1Star = 540,
            coinsFor2Star = 660,
            coinsFor3Star = 1040,
        });
        LandLevel.Add(98, new StoryLevelData()
        {
            id = 98,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 721, 722, 723, 724, 725, 726, 727, 728, 729, 728, },
            killsAmount = 126,
            coinsFor1Star = 560,
            coinsFor2Star = 680,
            coinsFor3Star = 1060,
        });
        LandLevel.Add(99, new StoryLevelData()
        {
            id = 99,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 710, 711, 712, 713, 714, 715, 716, 717, 718, 719, 720, 719, },
            killsAmount = 153,
            coinsFor1Star = 580,
            coinsFor2Star = 700,
            coinsFor3Star = 1080,
        });
        LandLevel.Add(100, new StoryLevelData()
        {
            id = 100,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 699, 700, 701, 702, 703, 704, 705, 706, 707, 708, 709, 708, },
            killsAmount = 149,
            coinsFor1Star = 600,
            coinsFor2Star = 720,
            coinsFor3Star = 1100,
        });

        LandLevel.Add(101, new StoryLevelData()
        {
            id = 101,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 730, 731, 732, 733, 734, 735, 736, 737, 738, 737, },
            killsAmount = 121,
            coinsFor1Star = 620,
            coinsFor2Star = 740,
            coinsFor3Star = 1120,
        });

        LandLevel.Add(102, new StoryLevelData()
        {
            id = 102,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 739, 740, 741, 742, 743, 744, 745, 746, 747, 746, },
            killsAmount = 136,
            coinsFor1Star = 640,
            coinsFor2Star = 760,
            coinsFor3Star = 1140,
        });
        LandLevel.Add(103, new StoryLevelData()
        {
            id = 103,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 765, 766, 767, 768, 769, 770, 771, 772, 771, },
            killsAmount = 114,
            coinsFor1Star = 660,
            coinsFor2Star = 780,
            coinsFor3Star = 1160,
        });
        // Level 104's list ends with 763 and then 764, both already present. Most other entries
        // end with a single repeated id.
        LandLevel.Add(104, new StoryLevelData()
        {
            id = 104,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 757, 758, 759, 760, 761, 762, 763, 764, 763, 764, },
            killsAmount = 139,
            coinsFor1Star = 680,
            coinsFor2Star = 800,
            coinsFor3Star = 1180,
        });
        // Level 105 carries boss wave id 100006 and closes the run at 700, 820 and 1200.
        LandLevel.Add(105, new StoryLevelData()
        {
            id = 105,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 477, 478, 479, 480, 481, 482, 483, 484, 485, 486, 485, },
            bossWaveId = 100006,
            killsAmount = 124,
            coinsFor1Star = 700,
            coinsFor2Star = 820,
            coinsFor3Star = 1200,
        });
        // In levels 106 to 120, the one-star reward goes 600, 620, 640, then jumps to 680 at level
        // 109 and rises by 20 to 900 at level 120. The two-star reward rises by 20 from 820 to
        // 1100, and the three-star reward by 20 from 1160 to 1440.
        LandLevel.Add(106, new StoryLevelData()
        {
            id = 106,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 773, 774, 775, 776, 777, 778, 779, 780, 779, },
            killsAmount = 160,
            coinsFor1Star = 600,
            coinsFor2Star = 820,
            coinsFor3Star = 1160,
        });
        LandLevel.Add(107, new StoryLevelData()
        {
            id = 107,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 781, 782, 783, 784, 785, 786, 787, 788, 789, 790, 791, 790, },
            killsAmount = 174,
            coinsFor1Star = 620,
            coinsFor2Star = 840,
            coinsFor3Star = 1180,
        });
        LandLevel.Add(108, new StoryLevelData()
        {
            id = 108,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 792, 793, 794, 795, 796, 797, 798, 799, 800, 801, 802, 801, },
            killsAmount = 189,
            coinsFor1Star = 640,
            coinsFor2Star = 860,
            coinsFor3Star = 1200,
        });
        LandLevel.Add(109, new StoryLevelData()
        {
            id = 109,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 803, 804, 805, 806, 807, 808, 809, 810, 809, },
            killsAmount = 149,
            coinsFor1Star = 680,
            coinsFor2Star = 880,
            coinsFor3Star = 1220,
        });
        LandLevel.Add(110, new StoryLevelData()
        {
            id = 110,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 811, 812, 813, 814, 815, 816, 817, 818, 819, 818, },
            killsAmount = 149,
            coinsFor1Star = 700,
            coinsFor2Star = 900,
            coinsFor3Star = 1240,
        });
        LandLevel.Add(111, new StoryLevelData()
        {
            id = 111,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 820, 821, 822, 823, 824, 825, 826, 827, 828, 829, 828, },
            killsAmount = 156,
            coinsFor1Star = 720,
            coinsFor2Star = 920,
            coinsFor3Star = 1260,
        });
        LandLevel.Add(112, new StoryLevelData()
        {
            id = 112,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 830, 831, 832, 833, 834, 835, 836, 837, 838, 837, },
            killsAmount = 176,
            coinsFor1Star = 740,
            coinsFor2Star = 940,
            coinsFor3Star = 1280,
        });
        LandLevel.Add(113, new StoryLevelData()
        {
            id = 113,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 839, 840, 841, 842, 843, 844, 845, 846, 847, 846, },
            killsAmount = 159,
            coinsFor1Star = 760,
            coinsFor2Star = 960,
            coinsFor3Star = 1300,
        });
        LandLevel.Add(114, new StoryLevelData()
        {
            id = 114,
            WorldType = WorldType.WaterWorld,
            wavesIDs = new int[] { 848, 849, 850, 851, 852, 853, 854, 855, 854, },
            killsAmount = 146,
            coinsFor1Star = 780,
            coinsFor2Star = 980,
            coinsFor3Star = 1320,
        });
        LandLevel.Add(115, new StoryLevelData()
        {
            id = 115,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 895, 896, 897, 898, 899, 900, 901, 902, 903, 902, },
            killsAmount = 154,
            coinsFor1Star = 800,
            coinsFor2Star = 1000,
            coinsFor3Star = 1340,
        });

        LandLevel.Add(116, new StoryLevelData()
        {
            id = 116,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 887, 888, 889, 890, 891, 892, 893, 894, 893, },
            killsAmount = 169,
            coinsFor1Star = 820,
            coinsFor2Star = 1020,
            coinsFor3Star = 1360,
        });

        LandLevel.Add(117, new StoryLevelData()
        {
            id = 117,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 876, 877, 878, 879, 880, 881, 882, 883, 884, 885, 886, 885, },
            killsAmount = 194,
            coinsFor1Star = 840,
            coinsFor2Star = 1040,
            coinsFor3Star = 1380,
        });

        LandLevel.Add(118, new StoryLevelData()
        {
            id = 118,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 866, 867, 868, 869, 870, 871, 872, 873, 874, 875, 874, },
            killsAmount = 186,
            coinsFor1Star = 860,
            coinsFor2Star = 1060,
            coinsFor3Star = 1400,
        });

        LandLevel.Add(119, new StoryLevelData()
        {
            id = 119,
            WorldType = WorldType.CityWorld,
            wavesIDs = new int[] { 856, 857, 858, 859, 860, 861, 862, 863, 864, 865, 864, },
            killsAmount = 159,
            coinsFor1Star = 880,
            coinsFor2Star = 1080,
            coinsFor3Star = 1420,
        });
        // Level 120 carries boss wave id 100008. It has the largest kills amount in the table,
        // 214, and a twelve-id list (904 to 914 plus a repeated 913).
        LandLevel.Add(120, new StoryLevelData()
        {
            id = 120,
            WorldType = WorldType.SpaceWorld,
            wavesIDs = new int[] { 904, 905, 906, 907, 908, 909, 910, 911, 912, 913, 914, 913, },
            bossWaveId = 100008,
            killsAmount = 214,
            coinsFor1Star = 900,
            coinsFor2Star = 1100,
            coinsFor3Star = 1440,
        });


        // This assignment runs only after every Add has succeeded. If an Add throws, the
        // constructor fails, Instance leaves its field null, and the next read of Instance tries
        // the whole build again.
        landLevels = LandLevel;
    }

    /// <summary>
    /// Shared access point used by callers of this table. The first read runs the constructor, and
    /// every later read returns that same object and table.
    /// </summary>
    public static StoryModeLevels Instance
    {
        get
        {
            // This null check is the only guard. It builds the table on first use rather than when
            // the type loads.
            if (instance == null)
            {
                instance = new StoryModeLevels();
            }
            return instance;
        }
    }

    /// <summary>
    /// Looks up a level by number. It needs PlayerData.Instance to exist, because it reads
    /// CurrentWorld to decide whether to look the level up at all.
    /// </summary>
    public StoryLevelData GetLevelData(int id)
    {
        // This fresh StoryLevelData is returned unchanged when CurrentWorld is none of the three
        // listed worlds. For example, a value such as None gives back this default object, not a
        // table entry.
        StoryLevelData data = new StoryLevelData();
        // The switch uses the player's world only as a gate. All three worlds read the same
        // dictionary, so the world does not choose which table is searched.
        switch (PlayerData.Instance.CurrentWorld)
        {
            case WorldType.CityWorld:
            case WorldType.SpaceWorld:
            case WorldType.WaterWorld:
                // The lookup ignores the entry's own WorldType. With CurrentWorld set to
                // CityWorld, id 9 still returns the SpaceWorld level 9. The Dictionary indexer
                // throws KeyNotFoundException for a number with no entry, such as 0 or 121,
                // instead of returning the default object.
                data = landLevels[id];
                break;
        }
        return data;
    }
    #region Security
    /// <summary>
    /// Builds a text report of wave ids used by levels but absent from the story wave table.
    /// </summary>
    public string CheckLevelsAndWaves()
    {
        // The report always gets a trailing "\n" appended. When every id is found, the result is
        // the single string "\n", not an empty string.
        string message = string.Empty;

        message += CheckSomeWorldLevels(landLevels) + "\n";


        return message;
    }

    /// <summary>
    /// Walks every level in the given dictionary and every entry of its wavesIDs, in order. The
    /// wave table is fetched once per call, so each check is a key lookup. bossWaveId is not looked
    /// at, so boss ids such as 100001 are never tested.
    /// </summary>
    string CheckSomeWorldLevels(Dictionary<int, StoryLevelData> levls)
    {
        // Calls StoryModeWaves.GetStoryWaves once at the start of the check. Only the key set of
        // the returned dictionary is used.
        Dictionary<int, Wave> AllWaves = StoryModeWaves.GetStoryWaves();
        string waveInfo = string.Empty;
        foreach (int key in levls.Keys)
        {
            for (int i = 0; i < levls[key].wavesIDs.Length; i++)
            {
                // Each occurrence is checked separately. If level 1's repeated id 3 were missing,
                // two lines would be added for it, and the same id missing from several levels is
                // reported once per level as well.
                if (!AllWaves.ContainsKey(levls[key].wavesIDs[i]))
                {
                    // Each miss adds a line naming only the wave id, for example "wave 915 didnt
                    // exist". The level number is not included, so finding the owning level means
                    // searching the table.
                    waveInfo += "wave " + levls[key].wavesIDs[i] + " didnt exist\n";
                }
            }
        }

        // This string is empty when every id was found. Otherwise it holds one line per missing
        // occurrence, each ending in "\n".
        return waveInfo;
    }

    #endregion


    /// <summary>
    /// Returns every level of one world. Passing WorldType.None first picks a world at random, so
    /// two calls with None can return lists from different worlds.
    /// </summary>
    public List<StoryLevelData> GetSurvivalPool(WorldType world)
    {
        WorldType current = world;
        // Only None triggers the random pick. Any other value, including a world with no levels,
        // is passed straight to GetPool, which then returns an empty list.
        if (world.Equals(WorldType.None))
        {
            // The three worlds and the weights 50, 20 and 30 are listed in the same order and
            // total 100. ReturnRandomByWeight chooses the world from these.
            current = PlayerData.ReturnRandomByWeight(new WorldType[] {
                WorldType.CityWorld,
                WorldType.SpaceWorld,WorldType.WaterWorld },

            new float[] { 50,20,30 });
        }
        // The chosen world, given or random, decides the filter. The caller is not told which
        // world was picked, except through the WorldType of the returned entries.
        return GetPool(current);

    }

    /// <summary>
    /// Filters the whole table by world with a linear scan over all 120 entries. It builds a new
    /// list on every call, so callers can add to or remove from the result without changing
    /// landLevels.
    /// </summary>
    List<StoryLevelData> GetPool(WorldType World)
    {
        List<StoryLevelData> storyLevels = new List<StoryLevelData>();
        // Copies the dictionary's values into a list before scanning. The scan therefore works on
        // a snapshot of the entries taken at call time.
        List<StoryLevelData> datas = new List<StoryLevelData>(landLevels.Values);

        foreach (StoryLevelData data in datas)
        {
            // Equals on the enum compares the underlying values, so this acts like ==. Each entry
            // is kept or dropped by its own WorldType alone.
            if (data.WorldType.Equals(World))
            {
                storyLevels.Add(data);
            }
        }
        // This list is empty when no entry matches the world, for example when the world passed in
        // is one no level uses.
        return storyLevels;
    }
}
