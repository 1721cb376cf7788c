/*
 * Data holder over Stats: the level, heals and score overrides store values as given, and a single
 * float speed is the only extra setting.
 */
using UnityEngine;

public class CopterStats : Stats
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
    public float speed { get; set; }
}
