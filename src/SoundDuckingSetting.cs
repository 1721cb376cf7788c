/// <summary>
/// Enumerates four ducking options: duck nothing, only SFX, only music, or everything.
/// </summary>
public enum SoundDuckingSetting
{
    DoNotDuck,
    OnlyDuckSFX,
    OnlyDuckMusic,
    DuckAll,
}
