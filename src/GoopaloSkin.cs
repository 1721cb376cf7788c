/// <summary>
/// The creature's skins. normal is 0, so an unset skin reads as the starting look. The names are
/// the ones GoopaloController, GoopaloEmotions, PricesModel and the cheats menu pass.
/// </summary>
public enum GoopaloSkin
{
    normal,
    vysh,
    gycyl,
    china,
    cowboy,
    santa,
    godzila,
    kingkong,
    Sceleton
}
