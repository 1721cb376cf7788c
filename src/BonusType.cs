/// <summary>
/// Enumerates bonus kinds; None is -1, so HealthBonus is 0 and TimeBonus is 4.
/// </summary>
public enum BonusType
{
    None = -1,
    HealthBonus,
    ScoreBonus,
    ShieldBonus,
    SpeedBonus,
    TimeBonus,
}
