/// <summary>
/// Which menu the MainMenu scene opens on after a game: the main menu, or straight back into a replay.
/// </summary>
public enum FirstLoadMenu
{
    MainMenu,
    Replay,
}
