/*
 * Holds the environment lookup tables: int-keyed dictionaries for skies, foregrounds, clouds,
 * stones and def-and-cover entries, kept separately for story and survival sets, plus story space
 * and water variants.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EnvironmentData
{
    /// <summary>
    /// Static, so a single value is shared by the whole program.
    /// </summary>
    private static EnvironmentData instance;
    private Dictionary<int, EnviSky> storyCitySkies;
    private Dictionary<int, EnviSky> survivalCitySkies;
    private Dictionary<int, EnviSky> StorySpaceSkies;
    /// <summary>
    /// Maps each key to a plain string rather than to an environment object.
    /// </summary>
    private Dictionary<int, string> StorySpaceStars;
    private Dictionary<int, EnviForeground> storyCityForeground;
    private Dictionary<int, EnviForeground> survivalCityForeground;
    private Dictionary<int, EnviForgroundSpace> StorySpaceForeground;
    private Dictionary<int, EnviForgroundWater> StoryWaterForeground;
    /// <summary>
    /// Array values let one key map to several entries.
    /// </summary>
    private Dictionary<int, EnviCloud[]> storyCityClouds;
    private Dictionary<int, EnviCloud[]> survivalCityClouds;
    private Dictionary<int, EnviStone[]> storyCityStones;
    private Dictionary<int, EnviStone[]> survivalCityStones;
    private Dictionary<int, EnviDefAndCover[]> storyCityDefAndCover;
    private Dictionary<int, EnviDefAndCover[]> survivalCityDefAndCover;
}
