using System.Collections.Generic;

/// <summary>
/// The leaderboard prize table: the first three places of the daily board, then the first three of
/// the monthly board. A monthly prize is paid twice when claimed (LbReward.Claim).
/// </summary>
public class LeaderboardsRewards
{
    private static LeaderboardsRewards _instance;

    public static LeaderboardsRewards Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LeaderboardsRewards();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Fills the list with the six prizes in table order, replacing what it held.
    /// </summary>
    public void RewardEditor(List<LbReward> rewards)
    {
        rewards.Clear();
        rewards.Add(new LbReward(1, true, false, WinTicketType.coins, 5000, WinTicketType.lottery, 3, WinTicketType.Immortal, 2));
        rewards.Add(new LbReward(2, true, false, WinTicketType.coins, 3000, WinTicketType.lottery, 2, WinTicketType.Fury, 1));
        rewards.Add(new LbReward(3, true, false, WinTicketType.coins, 1500, WinTicketType.lottery, 1, WinTicketType.freez, 1));
        rewards.Add(new LbReward(1, false, true, WinTicketType.coins, 25000, WinTicketType.energy, 10, WinTicketType.nuclear, 3));
        rewards.Add(new LbReward(2, false, true, WinTicketType.coins, 15000, WinTicketType.energy, 5, WinTicketType.nuclear, 2));
        rewards.Add(new LbReward(3, false, true, WinTicketType.coins, 10000, WinTicketType.energy, 3, WinTicketType.nuclear, 1));
    }
}
