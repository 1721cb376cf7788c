/// <summary>
/// Enumerates one tk2d collection id, MainMenuCollection, with the value 0.
/// </summary>
public enum tk2dCollection
{
    MainMenuCollection
}
