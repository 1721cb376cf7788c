/// <summary>
/// Data holder over Stats whose overrides and LifeTime property pass values straight to private
/// fields with no clamping, so negative or zero values are stored unchanged.
/// </summary>
public class CowStats : Stats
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

    private float _lifeTime;
    public float LifeTime
    {
        get => _lifeTime;
        set => _lifeTime = value;
    }
}
