// Stands in for the Google Analytics plugin's component (GoogleAnalyticsV4): logs each hit, sends nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalytics screen: " + title);
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("GoogleAnalytics event: " + builder);
    }
}
