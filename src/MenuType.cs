/// <summary>
/// The main menu's pages, the names the pages pass to MenuController.NextMenu. mainMenu is 0, so
/// an unset page reads as the main menu.
/// </summary>
public enum MenuType
{
    mainMenu,
    selectWorld,
    selectLevel,
    boosters,
    store,
    settings,
    credits,
    languageSwitcher,
    tips,
    profile,
    lottery,
    Achivments,
    dailyRewards,
    leaderboard
}
