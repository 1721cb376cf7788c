using System;
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The game's side of the server (PlayFab): sends scores and the player's statistics, reads
/// leaderboards and the friends' story scores, and keeps the connection state. PlayerData.server
/// makes one on its own object that survives scene loads; the object also carries the
/// Notifications component. Every answer arrives on a later frame.
/// </summary>
public class SetGetWorkWhithServerData : MonoBehaviour
{
    /// <summary>
    /// The local player's id on the server; leaderboard rows with this id are the player's.
    /// </summary>
    public string playFabId;

    /// <summary>
    /// One list per story level (index i for level i + 1): the friends' scores on that level, as
    /// GetFriedndsStoryScore last read them.
    /// </summary>
    public List<int>[] friendsScoreArray = new List<int>[0];

    private bool _isOnline = true;

    /// <summary>
    /// Whether the last request reached the server. PlayerData.Online keeps it across runs.
    /// </summary>
    public bool IsOnline
    {
        get { return _isOnline; }
        private set
        {
            _isOnline = value;
            PlayerData.Instance.Online = value;
        }
    }

    private void Awake()
    {
        playFabId = PlayFabClientAPI.LocalPlayFabId;
        if (GetComponent<Notifications>() == null)
            gameObject.AddComponent<Notifications>();
    }

    private void Start()
    {
        StartCoroutine(CheckInternetConnection());
    }

    /// <summary>
    /// Sends the local data to the server, as after a profile is reset.
    /// </summary>
    public static void SetPlayerDataFromLocalDataPC()
    {
        PlayerData.Instance.server.UpdatePlayerData();
    }

    /// <summary>
    /// Asks the server for one leaderboard row and ends when it answers, with IsOnline set.
    /// </summary>
    public IEnumerator CheckInternetConnection()
    {
        bool answered = false;
        PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest
            {
                StatisticName = PlayerData.Instance.GetLeaderboardName(LeaderboardType.AlltimeSurvival),
                PlayFabId = playFabId,
                MaxResultsCount = 1
            },
            result =>
            {
                IsOnline = true;
                answered = true;
            },
            error =>
            {
                IsOnline = false;
                answered = true;
            });
        yield return new WaitUntil(() => answered);
    }

    public void UpdateStatistic(string statisticName, int value)
    {
        UpdateStatistics(new List<StatisticUpdate> { new StatisticUpdate { StatisticName = statisticName, Value = value } });
    }

    /// <summary>
    /// Sends the player's statistics (the ServerKeys names) and the score of every story level
    /// played, which the friends' story scores are read from.
    /// </summary>
    public void UpdatePlayerData()
    {
        PlayerData data = PlayerData.Instance;
        List<StatisticUpdate> statistics = new List<StatisticUpdate>
        {
            Statistic(ServerKeys.TotalScore, data.TotalScore),
            Statistic(ServerKeys.ComboScore, data.ComboScore),
            Statistic(ServerKeys.SuperScore, data.SuperScore),
            Statistic(ServerKeys.NuclearKills, data.NuclearKills),
            Statistic(ServerKeys.FuryKills, data.FuryKills),
            Statistic(ServerKeys.FreezeKills, data.FreezeKills),
            Statistic(ServerKeys.ShieldAbsorb, data.ShieldAbsorb),
            Statistic(ServerKeys.TrindunTeleports, data.TrindunTeleports),
            Statistic(ServerKeys.BonusPickup, data.BonusPickup),
            Statistic(ServerKeys.MaxSurvivalScore, data.MaxSurvivalScore),
            Statistic(ServerKeys.MaxTimeScore, data.MaxTimeScore)
        };
        foreach (LevelModel level in data.GetCurrentLevels())
        {
            if (level.LevelScore > 0)
                statistics.Add(new StatisticUpdate { StatisticName = LevelStatisticName(level), Value = level.LevelScore });
        }
        UpdateStatistics(statistics);
    }

    /// <summary>
    /// Reads the friends' score on every story level into friendsScoreArray.
    /// </summary>
    public void GetFriedndsStoryScore()
    {
        LevelModel[] levels = PlayerData.Instance.GetCurrentLevels();
        friendsScoreArray = new List<int>[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            List<int> scores = friendsScoreArray[i] = new List<int>();
            PlayFabClientAPI.GetFriendLeaderboard(new GetFriendLeaderboardRequest { StatisticName = LevelStatisticName(levels[i]) },
                result =>
                {
                    IsOnline = true;
                    foreach (PlayerLeaderboardEntry entry in result.Leaderboard)
                    {
                        if (entry.PlayFabId != playFabId)
                            scores.Add(entry.StatValue);
                    }
                },
                OnError);
        }
    }

    /// <summary>
    /// The rows around the player, the player's row among them.
    /// </summary>
    public void GetLeaderboardAroundPlayer(string statisticName, int maxResultsCount, Action<List<PlayerLeaderboardEntry>> onResult, Action onError)
    {
        PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest
            {
                StatisticName = statisticName,
                PlayFabId = playFabId,
                MaxResultsCount = maxResultsCount
            },
            result =>
            {
                IsOnline = true;
                onResult(result.Leaderboard);
            },
            error =>
            {
                OnError(error);
                onError();
            });
    }

    /// <summary>
    /// The rows from startPosition (0 is the best) on.
    /// </summary>
    public void GetLeaderboardFromIndecis(string statisticName, int startPosition, int maxResultsCount, Action<List<PlayerLeaderboardEntry>> onResult, Action onError)
    {
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
            {
                StatisticName = statisticName,
                StartPosition = startPosition,
                MaxResultsCount = maxResultsCount
            },
            result =>
            {
                IsOnline = true;
                onResult(result.Leaderboard);
            },
            error =>
            {
                OnError(error);
                onError();
            });
    }

    private void UpdateStatistics(List<StatisticUpdate> statistics)
    {
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = statistics },
            result => IsOnline = true,
            OnError);
    }

    private void OnError(PlayFabError error)
    {
        Debug.Log(error.ToString());
        IsOnline = false;
    }

    private static StatisticUpdate Statistic(ServerKeys key, int value)
    {
        return new StatisticUpdate { StatisticName = key.ToString(), Value = value };
    }

    /// <summary>
    /// The same name the level's best score is saved under.
    /// </summary>
    private static string LevelStatisticName(LevelModel level)
    {
        return string.Format("{0}.{1}_levelScore", level.levelType, level.LevelNumber);
    }
}
