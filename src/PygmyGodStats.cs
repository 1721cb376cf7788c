/*
 * Data holder over Stats: level, heals and score overrides keep values in private fields with no
 * checks, and damage and speed are extra auto-properties.
 */
using UnityEngine;

public class PygmyGodStats : Stats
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
}
