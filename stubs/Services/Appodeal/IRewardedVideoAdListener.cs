// Stands in for the Appodeal SDK's rewarded-video listener (AppodealAds.Unity.Common.IRewardedVideoAdListener).
namespace AppodealAds.Unity.Common
{
    /// <summary>The callbacks src/RewardedVideoCallbacks.cs implements.</summary>
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();

        void onRewardedVideoFailedToLoad();

        void onRewardedVideoShown();

        void onRewardedVideoFinished(int amount, string name);

        void onRewardedVideoClosed();
    }
}
