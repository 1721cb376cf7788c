using System;

/// <summary>
/// The game's clock: offers, energy, daily rewards, the lottery and the leaderboard resets all read
/// the time from here.
/// </summary>
public static class AppTimer
{
    public static DateTime AppDateTime
    {
        get { return DateTime.Now; }
    }
}
