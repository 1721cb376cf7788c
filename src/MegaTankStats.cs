/*
 * Data holder over Stats whose level, heals and score overrides store values as given; damage, an
 * integer hitCount, a float hitDelay and speed are extra unchecked auto-properties.
 */
using UnityEngine;


public class MegaTankStats : Stats
{
    private int _enemyLvl;
    public override int EnemyLevel { get => _enemyLvl; set => _enemyLvl = value; }

    private int _heals;
    public override int Heals
    {
        get => _heals;
        set => _heals = value;
    }

    private int _score;
    public override int Score
    {
        get => _score;
        set => _score = value;
    }
    public int damage { get; set; }
    public int hitCount { get; set; }
    public float hitDelay { get; set; }
    public float speed { get; set; }
}
