/*
 * Defines one method that returns a GoogleAnalyticsV4 instance to the caller.
 */
using DefaultNamespace;

namespace DefaultNamespace
{
    public interface IGoogleAnalytics
    {
        GoogleAnalyticsV4 GoogleAnalytics();
    }
}
