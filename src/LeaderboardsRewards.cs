using System.Collections.Generic;

/// <summary>
/// The leaderboard prize table: the first three places of the daily board, then the first three of
/// the monthly board. A monthly prize is paid twice when claimed (LbReward.Claim). The project
/// holds no prize amounts, so every place gets the same plain prize.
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
        rewards.Add(new LbReward(1, true, false, WinTicketType.coins, 1000, WinTicketType.lottery, 1, WinTicketType.energy, 1));
        rewards.Add(new LbReward(2, true, false, WinTicketType.coins, 1000, WinTicketType.lottery, 1, WinTicketType.energy, 1));
        rewards.Add(new LbReward(3, true, false, WinTicketType.coins, 1000, WinTicketType.lottery, 1, WinTicketType.energy, 1));
        rewards.Add(new LbReward(1, false, true, WinTicketType.coins, 1000, WinTicketType.lottery, 1, WinTicketType.energy, 1));
        rewards.Add(new LbReward(2, false, true, WinTicketType.coins, 1000, WinTicketType.lottery, 1, WinTicketType.energy, 1));
        rewards.Add(new LbReward(3, false, true, WinTicketType.coins, 1000, WinTicketType.lottery, 1, WinTicketType.energy, 1));
    }
}
