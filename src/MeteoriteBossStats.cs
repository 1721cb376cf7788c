/// <summary>
/// Stats for one unit kind: EnemyLevel, Heals and Score backed by private fields, plus a settable
/// speed and no damage value.
/// </summary>
public class MeteoriteBossStats : Stats
{
    private int _enemyLvl;
    private int _heals;
    private int _score;

    public override int EnemyLevel { get => _enemyLvl; set => _enemyLvl = value; }

    public override int Heals { get => _heals; set => _heals = value; }

    public override int Score { get => _score; set => _score = value; }
    public float speed { get; set; }
}
