// Stands in for the PlayFab SDK's client models (PlayFab.ClientModels): leaderboard rows and the statistic/leaderboard requests and results.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>One leaderboard row. Position is zero-based.</summary>
    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public string DisplayName;
        public int Position;
        public int StatValue;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    /// <summary>Rows from StartPosition on; a null MaxResultsCount means all of them.</summary>
    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
    }

    /// <summary>Rows around a player (the local player where PlayFabId is null).</summary>
    public class GetLeaderboardAroundPlayerRequest
    {
        public string StatisticName;
        public string PlayFabId;
        public int? MaxResultsCount;
    }

    /// <summary>Rows of the local player and the friends, ranked among themselves.</summary>
    public class GetFriendLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetFriendLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }
}
