/*
 * Stats for one unit kind: EnemyLevel, Heals and Score in private backing fields, plus damage, a
 * Bursts count, a two-number shootsInBurst value, speed and an attack delay range, all zero until
 * set.
 */
using UnityEngine;

public class WaterRiflemanStats : Stats
{
    private int _enemyLvl;
    private int _heals;
    private int _score;

    public override int EnemyLevel { get => _enemyLvl; set => _enemyLvl = value; }

    
    public override int Heals { get => _heals; set => _heals = value; }

    
    public override int Score { get => _score; set => _score = value; }

    public int damage { get; set; }

    public int Bursts { get; set; }

    public Vector2 shootsInBurst { get; set; }

    public float speed { get; set; }

    public Vector2 AttackDelayRange { get; set; }
}
