using System;

/// <summary>
/// One prize the lottery can draw: its weight among the others, what it gives and how much. The
/// lottery zeroes the weight of a prize the player cannot use before each draw.
/// </summary>
public class LotteryTicket
{
    public float chance;
    public int amount;
    public WinTicketType ticketType;

    /// <summary>
    /// The lottery's handler for this prize type, given the amount.
    /// </summary>
    private readonly Action<int> _reward;

    public LotteryTicket(float chance, int amount, WinTicketType ticketType, Action<int> reward, Lottery lottery)
    {
        this.chance = chance;
        this.amount = amount;
        this.ticketType = ticketType;
        _reward = reward;
        lottery.AddSumChance(chance);
    }

    public void GiveReward()
    {
        _reward(amount);
    }
}
