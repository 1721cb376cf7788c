/*
 * Listens for Appodeal rewarded-video events. Only the finished callback acts: it raises
 * AppodealWorker's rewardedVideoEvent if that event has a subscriber, and it ignores the amount
 * and name.
 */
using AppodealAds.Unity.Common;

public class RewardedVideoCallbacks : AppodealAds.Unity.Common.IRewardedVideoAdListener
{
    public void onRewardedVideoClosed()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        if (AppodealWorker.Instance.rewardedVideoEvent != null)
            AppodealWorker.Instance.rewardedVideoEvent();
    }

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoShown()
    {
    }

}
