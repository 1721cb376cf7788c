/*
 * Data holder over Stats; its level, heals and score overrides keep values in private fields
 * unchanged, and damage, speed and a Vector2 attack-delay range sit beside them.
 */
using UnityEngine;

public class DinoStats : Stats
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
    public Vector2 AttackDelayRange { get; set; }
}
