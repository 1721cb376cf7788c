using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Keeps each achievement's state: 0 while its goal is not reached, 1 once reached and waiting to
/// be claimed, 2 once claimed. Progress is read from the player's saved statistics; reaching and
/// claiming are saved in ObscuredPrefs, so a claimed achievement never pays twice.
/// </summary>
public class AchievementController
{
    private const int InProgress = 0;
    private const int Reached = 1;
    private const int Claimed = 2;

    private static AchievementController _instance;

    public static AchievementController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AchievementController();
            }
            return _instance;
        }
    }

    public int GetAchievementStatus(Achievement achievement)
    {
        if (ObscuredPrefs.GetBool(ClaimedKey(achievement)))
        {
            return Claimed;
        }
        if (ObscuredPrefs.GetBool(UnlockedKey(achievement)) || GetProgress(achievement) >= achievement.Goal)
        {
            return Reached;
        }
        return InProgress;
    }

    /// <summary>
    /// Pays the reward of a reached achievement and marks it claimed; otherwise nothing happens.
    /// </summary>
    public void ClaimAchievement(Achievement achievement)
    {
        if (GetAchievementStatus(achievement) != Reached)
        {
            return;
        }
        ObscuredPrefs.SetBool(UnlockedKey(achievement), true);
        ObscuredPrefs.SetBool(ClaimedKey(achievement), true);
        PlayerData.Instance.AddCoins(achievement.Reward);
    }

    /// <summary>
    /// Marks the achievements whose goals have been reached since the last call as unlocked and
    /// returns them.
    /// </summary>
    public List<Achievement> UnlockActionAchievements()
    {
        List<Achievement> unlocked = new List<Achievement>();
        foreach (Achievement achievement in AchievementData.GetAllAchievements())
        {
            if (!ObscuredPrefs.GetBool(UnlockedKey(achievement)) && GetProgress(achievement) >= achievement.Goal)
            {
                ObscuredPrefs.SetBool(UnlockedKey(achievement), true);
                unlocked.Add(achievement);
            }
        }
        return unlocked;
    }

    /// <summary>
    /// Survival waves come from the best survival score, which packs the wave times 100000 plus the
    /// kills. Lottery plays and test achievements have no statistic and stay at 0.
    /// </summary>
    private int GetProgress(Achievement achievement)
    {
        PlayerData data = PlayerData.Instance;
        switch (achievement.Type)
        {
            case AchievementType.NuclearKill:
                return data.NuclearKills;
            case AchievementType.FuryKill:
                return data.FuryKills;
            case AchievementType.FreezeKill:
                return data.FreezeKills;
            case AchievementType.ShieldAbsorb:
                return data.ShieldAbsorb;
            case AchievementType.TrindunTeleport:
                return data.TrindunTeleports;
            case AchievementType.BonusPickup:
                return data.BonusPickup;
            case AchievementType.EnemyKill:
                return data.TotalScore;
            case AchievementType.SurvivalWave:
                return data.MaxSurvivalScore / 100000;
            case AchievementType.ComboKill:
                return data.ComboScore;
            default:
                return 0;
        }
    }

    private static string UnlockedKey(Achievement achievement)
    {
        return "Achievement" + achievement.Id + "Unlocked";
    }

    private static string ClaimedKey(Achievement achievement)
    {
        return "Achievement" + achievement.Id + "Claimed";
    }
}
