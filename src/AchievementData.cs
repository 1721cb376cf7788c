using System.Collections.Generic;

/// <summary>
/// The game's achievements, one per AchievementEnum value, in that order. The goal is the number
/// each name carries; the project holds no titles or rewards, so the name stands as the title
/// and every reward is the same plain amount.
/// </summary>
public static class AchievementData
{
    private const string IconCollection = "AchievementsCollection";

    private static List<Achievement> _achievements;

    public static List<Achievement> GetAllAchievements()
    {
        if (_achievements == null)
        {
            _achievements = new List<Achievement>
            {
                new Achievement(AchievementEnum.Kills10k, AchievementType.EnemyKill, 10000, "Kills10k", "Kills10k", IconCollection, 500),
                new Achievement(AchievementEnum.Survivial3wave, AchievementType.SurvivalWave, 3, "Survivial3wave", "Survivial3wave", IconCollection, 500),
                new Achievement(AchievementEnum.Survivial10wave, AchievementType.SurvivalWave, 10, "Survivial10wave", "Survivial10wave", IconCollection, 500),
                new Achievement(AchievementEnum.Survivial20wave, AchievementType.SurvivalWave, 20, "Survivial20wave", "Survivial20wave", IconCollection, 500),
                new Achievement(AchievementEnum.x10combo, AchievementType.ComboKill, 10, "x10combo", "x10combo", IconCollection, 500),
                new Achievement(AchievementEnum.x50combo, AchievementType.ComboKill, 50, "x50combo", "x50combo", IconCollection, 500),
                new Achievement(AchievementEnum.x100combo, AchievementType.ComboKill, 100, "x100combo", "x100combo", IconCollection, 500)
            };
        }
        return _achievements;
    }
}
