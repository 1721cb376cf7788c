using UnityEngine;

//So I am using my own custom data to describe the levels
public class StoryLevelData {

    /// <summary>
    /// -1 means the level has no boss wave.
    /// </summary>
    public int bossWaveId = -1;

    public int id { get; set; } 
    /// <summary>
    /// Wave IDs of the level, in order.
    /// </summary>
    public int[] wavesIDs { get; set; }
    public int coverObjects { get; set; }
    public int defenseObjects { get; set; }
    public int killsAmount { get; set; }
    public int coinsFor1Star { get; set; }
    public int coinsFor2Star { get; set; }
    public int coinsFor3Star { get; set; }
    public int enemyLevel { get; set; }
    public WorldType WorldType { get; set; }
}
