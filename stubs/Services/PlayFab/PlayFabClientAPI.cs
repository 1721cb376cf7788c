// Stands in for the PlayFab SDK's client calls (PlayFab.PlayFabClientAPI) for statistics and leaderboards, kept in memory.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// One in-memory server for this process. Submitted statistics are kept per player (the best
    /// value stays), and leaderboards are answered from them, highest first, ties in the order the
    /// values were reached. Every answer, result or error, arrives on a later frame. A request
    /// without a statistic name, or any request while <see cref="Reachable"/> is false, gets the
    /// error callback.
    /// </summary>
    public static class PlayFabClientAPI
    {
        /// <summary>The local player, whose statistics UpdatePlayerStatistics sets.</summary>
        public static string LocalPlayFabId = "LocalPlayer";
        public static string LocalDisplayName = "Player";

        /// <summary>Test switch: false makes every request fail, as with no connection.</summary>
        public static bool Reachable = true;

        /// <summary>Players who share the friend leaderboard with the local player.</summary>
        public static readonly HashSet<string> FriendIds = new HashSet<string>();

        private class Score
        {
            public string PlayFabId;
            public string DisplayName;
            public int Value;
            public long Order;
        }

        private static readonly Dictionary<string, List<Score>> Boards = new Dictionary<string, List<Score>>();
        private static long _order;

        /// <summary>Sets a player's statistic if it beats the kept value. Tests use it to add other players.</summary>
        public static void SetStatistic(string playFabId, string displayName, string statisticName, int value)
        {
            List<Score> board;
            if (!Boards.TryGetValue(statisticName, out board))
                Boards[statisticName] = board = new List<Score>();
            Score score = board.Find(s => s.PlayFabId == playFabId);
            if (score == null)
                board.Add(new Score { PlayFabId = playFabId, DisplayName = displayName, Value = value, Order = _order++ });
            else if (value > score.Value)
            {
                score.Value = value;
                score.Order = _order++;
            }
        }

        /// <summary>Forgets every statistic, friend and pending callback.</summary>
        public static void Clear()
        {
            Boards.Clear();
            FriendIds.Clear();
            PlayFabCallbackRunner.Clear();
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request,
            Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            bool valid = request != null && request.Statistics != null &&
                         request.Statistics.TrueForAll(s => s != null && !string.IsNullOrEmpty(s.StatisticName));
            if (Fail("UpdatePlayerStatistics", valid, errorCallback))
                return;
            foreach (StatisticUpdate update in request.Statistics)
            {
                Debug.Log("PlayFab: " + update.StatisticName + " = " + update.Value);
                SetStatistic(LocalPlayFabId, LocalDisplayName, update.StatisticName, update.Value);
            }
            Answer(resultCallback, new UpdatePlayerStatisticsResult());
        }

        public static void GetLeaderboard(GetLeaderboardRequest request,
            Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (Fail("GetLeaderboard", request != null && !string.IsNullOrEmpty(request.StatisticName), errorCallback))
                return;
            List<PlayerLeaderboardEntry> rows = Ranked(request.StatisticName, null);
            Answer(resultCallback, new GetLeaderboardResult
            {
                Leaderboard = Slice(rows, request.StartPosition, request.MaxResultsCount)
            });
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request,
            Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (Fail("GetLeaderboardAroundPlayer", request != null && !string.IsNullOrEmpty(request.StatisticName), errorCallback))
                return;
            string id = request.PlayFabId ?? LocalPlayFabId;
            List<PlayerLeaderboardEntry> rows = Ranked(request.StatisticName, null);
            int index = rows.FindIndex(r => r.PlayFabId == id);
            if (index < 0)
            {
                // A player with no value yet stands last, with 0.
                index = rows.Count;
                rows.Add(new PlayerLeaderboardEntry
                {
                    PlayFabId = id, DisplayName = id == LocalPlayFabId ? LocalDisplayName : id, Position = index
                });
            }
            int count = request.MaxResultsCount ?? rows.Count;
            int start = Math.Max(0, Math.Min(index - (count - 1) / 2, rows.Count - count));
            Answer(resultCallback, new GetLeaderboardAroundPlayerResult { Leaderboard = Slice(rows, start, count) });
        }

        public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request,
            Action<GetFriendLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (Fail("GetFriendLeaderboard", request != null && !string.IsNullOrEmpty(request.StatisticName), errorCallback))
                return;
            List<PlayerLeaderboardEntry> rows = Ranked(request.StatisticName,
                id => id == LocalPlayFabId || FriendIds.Contains(id));
            Answer(resultCallback, new GetFriendLeaderboardResult
            {
                Leaderboard = Slice(rows, request.StartPosition, request.MaxResultsCount)
            });
        }

        /// <summary>The board's rows that pass the filter, best first, numbered from 0.</summary>
        private static List<PlayerLeaderboardEntry> Ranked(string statisticName, Predicate<string> include)
        {
            List<Score> board;
            List<Score> scores = Boards.TryGetValue(statisticName, out board) ? new List<Score>(board) : new List<Score>();
            if (include != null)
                scores.RemoveAll(s => !include(s.PlayFabId));
            scores.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : a.Order.CompareTo(b.Order));
            List<PlayerLeaderboardEntry> rows = new List<PlayerLeaderboardEntry>();
            foreach (Score s in scores)
                rows.Add(new PlayerLeaderboardEntry
                {
                    PlayFabId = s.PlayFabId, DisplayName = s.DisplayName, Position = rows.Count, StatValue = s.Value
                });
            return rows;
        }

        private static List<PlayerLeaderboardEntry> Slice(List<PlayerLeaderboardEntry> rows, int start, int? max)
        {
            start = Math.Max(0, Math.Min(start, rows.Count));
            int count = Math.Max(0, Math.Min(max ?? rows.Count, rows.Count - start));
            return rows.GetRange(start, count);
        }

        /// <summary>Queues the error answer and returns true when the request can't be answered.</summary>
        private static bool Fail(string call, bool valid, Action<PlayFabError> errorCallback)
        {
            if (valid && Reachable)
                return false;
            PlayFabError error = new PlayFabError
            {
                ErrorMessage = call + (Reachable ? ": the request names no statistic" : ": server not reachable")
            };
            Debug.Log("PlayFab " + error.ErrorMessage);
            if (errorCallback != null)
                PlayFabCallbackRunner.Later(() => errorCallback(error));
            return true;
        }

        private static void Answer<T>(Action<T> resultCallback, T result)
        {
            if (resultCallback != null)
                PlayFabCallbackRunner.Later(() => resultCallback(result));
        }
    }
}
