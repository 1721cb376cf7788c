using AppodealAds.Unity.Api;
using UnityEngine;

/// <summary>
/// The ad shown between games. PlayerData.AdsDelayCounter counts the games left before the next
/// one; when it has run out an interstitial is shown and the counter is set again to a random
/// 2 to 4 games. Players who bought NoADS, or who have not yet opened level 9, see none.
/// </summary>
public class RandomVideo
{
    private const int MIN_GAMES_BETWEEN_ADS = 2;
    private const int MAX_GAMES_BETWEEN_ADS = 5;
    private const int FIRST_LEVEL_WITH_ADS = 9;

    /// <summary>
    /// Shows the ad if one is due; returns whether it was shown.
    /// </summary>
    public bool ShowIfDue()
    {
        if (PlayerData.Instance.AdsDelayCounter > 0)
        {
            return false;
        }
        return Show();
    }

    /// <summary>
    /// Shows an ad now, whatever the counter says, and starts a new count.
    /// </summary>
    public bool Show()
    {
        if (PlayerData.Instance.NoADS || PlayerData.Instance.LastOpenLevel < FIRST_LEVEL_WITH_ADS ||
            !Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            return false;
        }
        // Random.Range with ints leaves out the upper bound, so this gives 2, 3 or 4.
        PlayerData.Instance.AdsDelayCounter = Random.Range(MIN_GAMES_BETWEEN_ADS, MAX_GAMES_BETWEEN_ADS);
        return Appodeal.show(Appodeal.INTERSTITIAL);
    }
}
