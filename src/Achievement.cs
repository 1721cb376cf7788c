/// <summary>
/// One achievement: what it counts and the goal to reach, its title and icon, and the coins it pays
/// when claimed.
/// </summary>
public class Achievement
{
    public readonly AchievementEnum Id;
    public readonly AchievementType Type;
    public readonly int Goal;
    public readonly string Title;
    public readonly string IconName;
    public readonly string IconCollection;
    public readonly int Reward;

    public Achievement(AchievementEnum id, AchievementType type, int goal, string title, string iconName, string iconCollection, int reward)
    {
        Id = id;
        Type = type;
        Goal = goal;
        Title = title;
        IconName = iconName;
        IconCollection = iconCollection;
        Reward = reward;
    }
}
