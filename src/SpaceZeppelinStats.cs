/*
 * Stats for one unit kind: EnemyLevel, Heals and Score in private backing fields, plus damage,
 * speed, and two-number values for ShootsInBurst, ShootsAtPosition and the attack delay range.
 */
using UnityEngine;

public class SpaceZeppelinStats : Stats
{
    private int _enemyLvl;
    private int _heals;
    private int _score;

    public override int EnemyLevel { get => _enemyLvl; set => _enemyLvl = value; }

    public override int Heals { get => _heals; set => _heals = value; }

    public override int Score { get => _score; set => _score = value; }

    public int damage { get; set; }
    public Vector2 ShootsInBurst { get; set; }
    public float speed { get; set; }
    public Vector2 ShootsAtPosition { get; set; }
    public Vector2 AttackDelayRange { get; set; }
}
