/// <summary>
/// Data holder over Stats: level, heals and score overrides just store their backing fields, and
/// damage, speed and a Vector2 attack-delay range are unchecked auto-properties.
/// </summary>
public class BeeStats : Stats
{
    private int _enemyLvl;
    public override int EnemyLevel
    {
        get => _enemyLvl;
        set => _enemyLvl = value;
    }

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
    public UnityEngine.Vector2 AttackDelayRange { get; set; }
}
