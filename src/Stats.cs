/// <summary>
/// Abstract base whose settable EnemyLevel, Heals and Score every subclass must implement.
/// </summary>
public abstract class Stats
{
    public abstract int EnemyLevel { get; set; }

    public abstract int Heals { get; set; }

    public abstract int Score { get; set; }

}
