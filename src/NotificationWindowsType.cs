using UnityEngine;

/// <summary>
/// Enumerates eight notification window kinds, including quit, rating, daily rewards and
/// achievements.
/// </summary>
public enum NotificationWindowsType
{
    Quit,
    FacebookLoginReminder,
    NotificationWindow,
    YesNoWindow,
    FacebookSharingWindow,
    RateTheGameWindow,
    DailyRewards,
    AchievementNotificationWindow
}
