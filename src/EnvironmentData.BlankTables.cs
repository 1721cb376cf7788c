using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// STANDS FOR A MISSING TABLE: the game's per-level scenery (skies, foregrounds, clouds, stones,
/// defences and covers) is not in the project. The lookups index some of these tables directly
/// (a story level's city sky and foreground, its stones, space sky 999), so they are filled here
/// in their plainest form: every story level gets a blank sky and foreground (no sprite name, white,
/// unit scale) and no stones; every other table is empty. No level carries scenery of its own.
/// </summary>
public partial class EnvironmentData
{
    public EnvironmentData()
    {
        storyCitySkies = new Dictionary<int, EnviSky>();
        survivalCitySkies = new Dictionary<int, EnviSky>();
        StorySpaceSkies = new Dictionary<int, EnviSky> { { 999, BlankSky() } };
        StorySpaceStars = new Dictionary<int, string>();
        storyCityForeground = new Dictionary<int, EnviForeground>();
        survivalCityForeground = new Dictionary<int, EnviForeground>();
        StorySpaceForeground = new Dictionary<int, EnviForgroundSpace>();
        StoryWaterForeground = new Dictionary<int, EnviForgroundWater>();
        storyCityClouds = new Dictionary<int, EnviCloud[]>();
        survivalCityClouds = new Dictionary<int, EnviCloud[]>();
        storyCityStones = new Dictionary<int, EnviStone[]>();
        survivalCityStones = new Dictionary<int, EnviStone[]>();
        storyCityDefAndCover = new Dictionary<int, EnviDefAndCover[]>();
        survivalCityDefAndCover = new Dictionary<int, EnviDefAndCover[]>();
        foreach (int level in StoryModeLevels.Instance.landLevels.Keys)
        {
            storyCitySkies[level] = BlankSky();
            storyCityForeground[level] = new EnviForeground { spriteName = string.Empty, color = Color.white, spriteScale = Vector3.one };
            storyCityStones[level] = new EnviStone[0];
        }
    }

    private static EnviSky BlankSky()
    {
        return new EnviSky { spriteName = string.Empty, color = Color.white, spriteScale = Vector3.one };
    }
}
