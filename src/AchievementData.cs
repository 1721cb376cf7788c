using System.Collections.Generic;

/// <summary>
/// The game's achievements, one per AchievementEnum value, in that order.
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
                new Achievement(AchievementEnum.Kills10k, AchievementType.EnemyKill, 10000, "Kill 10000 enemies", "Kills10k", IconCollection, 5000),
                new Achievement(AchievementEnum.Survivial3wave, AchievementType.SurvivalWave, 3, "Survive 3 waves", "Survivial3wave", IconCollection, 500),
                new Achievement(AchievementEnum.Survivial10wave, AchievementType.SurvivalWave, 10, "Survive 10 waves", "Survivial10wave", IconCollection, 2000),
                new Achievement(AchievementEnum.Survivial20wave, AchievementType.SurvivalWave, 20, "Survive 20 waves", "Survivial20wave", IconCollection, 5000),
                new Achievement(AchievementEnum.x10combo, AchievementType.ComboKill, 10, "Kill 10 enemies in combos", "x10combo", IconCollection, 500),
                new Achievement(AchievementEnum.x50combo, AchievementType.ComboKill, 50, "Kill 50 enemies in combos", "x50combo", IconCollection, 2000),
                new Achievement(AchievementEnum.x100combo, AchievementType.ComboKill, 100, "Kill 100 enemies in combos", "x100combo", IconCollection, 5000)
            };
        }
        return _achievements;
    }
}
