using System;
using AppodealAds.Unity.Api;

/// <summary>
/// The game's side of the ad SDK, made on first use and kept for the whole run. Making it registers
/// RewardedVideoCallbacks with Appodeal, so a rewarded video watched to the end raises
/// rewardedVideoEvent.
/// </summary>
public class AppodealWorker
{
    private static AppodealWorker _instance;

    public static AppodealWorker Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AppodealWorker();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The reward handlers of the open pages. A field rather than an event, so the SDK's callback
    /// object can raise it.
    /// </summary>
    public Action rewardedVideoEvent;

    private AppodealWorker()
    {
        Appodeal.setRewardedVideoCallbacks(new RewardedVideoCallbacks());
    }
}
