/// <summary>
/// Enumerates two sound pocket modes, Additive (0) and Subtractive (1).
/// </summary>
public enum SoundPocketType
{
    Additive,
    Subtractive
};
