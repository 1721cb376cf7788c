/// <summary>
/// Enumerates worlds with explicit values: City 1, Space 2 and Water 3, with None at 0.
/// </summary>
public enum WorldType
{
    None = 0,
    CityWorld = 1,
    SpaceWorld = 2,
    WaterWorld = 3
}
