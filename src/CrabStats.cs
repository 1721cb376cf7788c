/*
 * Plain settable values for a unit derived from Stats: overridden level, heals and score wrap
 * private fields, and damage, speed, ShootsAtPosition and HitDelay are auto-properties without
 * checks.
 */
using UnityEngine;

public class CrabStats : Stats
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
    public Vector2 ShootsAtPosition { get; set; }
    public Vector2 HitDelay { get; set; }
    public float speed { get; set; }
}
