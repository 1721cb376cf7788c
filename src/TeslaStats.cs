/*
 * Stats for one unit kind, kept as two sets: damage, speed, idleSpeed and ShootsAtPosition next to
 * the Stats members, then a Second copy of each along with HealsSecond, which is a float while
 * Heals is an int, plus a two-number monsterIdleTime.
 */
using UnityEngine;

public class TeslaStats : Stats
{
    private int _enemyLvl;
    private int _heals;
    private int _score;

    public override int EnemyLevel { get => _enemyLvl; set => _enemyLvl = value; }

    public override int Heals { get => _heals; set => _heals = value; }

    public override int Score { get => _score; set => _score = value; }

    public int damage { get; set; }

    public float speed { get; set; }

    public float idleSpeed { get; set; }

    public Vector2 ShootsAtPosition { get; set; }

    public float HealsSecond { get; set; }

    public int DamageSecond { get; set; }

    public float SpeedSecond { get; set; }

    public float idleSpeedSecond { get; set; }

    public Vector2 ShootsAtPositionSecond { get; set; }

    public Vector2 monsterIdleTime { get; set; }
}
