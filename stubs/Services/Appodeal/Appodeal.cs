// Stands in for the Appodeal SDK's static ad API (AppodealAds.Unity.Api.Appodeal): rewarded videos and interstitials.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    /// <summary>
    /// A rewarded video is always ready unless a test sets <see cref="VideoReady"/> to false.
    /// Showing one plays nothing: it finishes at once and calls the registered listener
    /// (shown, finished, closed) before show returns, so the game's reward path runs.
    /// </summary>
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 1;

        /// <summary>Test switch: false makes no video ready, so isLoaded answers false and show does nothing.</summary>
        public static bool VideoReady = true;

        private static IRewardedVideoAdListener _listener;

        /// <summary>
        /// Registers the listener that show calls: the game's AppodealWorker registers its
        /// RewardedVideoCallbacks here when it is first made.
        /// </summary>
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _listener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return VideoReady && (adTypes == REWARDED_VIDEO || adTypes == INTERSTITIAL);
        }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                Debug.Log("Appodeal.show(" + adTypes + "): no video ready");
                return false;
            }
            if (adTypes == INTERSTITIAL)
            {
                // An interstitial rewards nothing, so no listener is called.
                Debug.Log("Appodeal.show(" + adTypes + "): interstitial shown and closed");
                return true;
            }
            Debug.Log("Appodeal.show(" + adTypes + "): rewarded video shown and finished");
            if (_listener != null)
            {
                _listener.onRewardedVideoShown();
                _listener.onRewardedVideoFinished(1, "reward");
                _listener.onRewardedVideoClosed();
            }
            return true;
        }
    }
}
