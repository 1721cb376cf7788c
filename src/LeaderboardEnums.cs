/// <summary>
/// Groups leaderboard enums: game mode, reward tier by rank band, reward period and board type.
/// </summary>
public enum LeaderboardMode
{
    Survival,
    Time
}

/// <summary>
/// Rank bands run from single places to ranges, ending at 16 to 25.
/// </summary>
public enum LeaderboardRewards
{
    FirstPlace,
    SecondPlace,
    ThirdPlace,
    Four_SixPlaces,
    Seven_TenPlaces,
    Eleven_fifteenPlaces,
    Sixteen_TwentyFivePlaces
}

public enum LeaderboardRewardsType
{
    Daily,
    Mounthly
}

/// <summary>
/// Six boards: daily, monthly and all-time for each of the survival and time modes.
/// </summary>
public enum LeaderboardType
{
    DailySurvival,
    MonthlySurvival,
    AlltimeSurvival,
    DailyTime,
    MonthlyTime,
    AlltimeTime
}
