using UnityEngine;

/// <summary>
/// Enumerates two scene ids, MainMenu (0) and CityWorld (1).
/// </summary>
public enum Scene
{
    MainMenu,
    CityWorld
}
