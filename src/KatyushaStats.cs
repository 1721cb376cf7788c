/*
 * Data holder over Stats: level, heals and score overrides wrap private fields, beside unchecked
 * damage, speed, torpede start speed and acceleration, and the Vector2 properties spawnDelayOnMove
 * and spawnDelayOnAttack.
 */
using UnityEngine;

public class KatyushaStats : Stats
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
    public float speed { get; set; }
    public float torpedeStartSpeed { get; set; }
    public float torpedeAcceleration { get; set; }
    public Vector2 spawnDelayOnMove { get; set; }
    public Vector2 spawnDelayOnAttack { get; set; }
}
