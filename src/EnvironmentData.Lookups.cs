/*
 * Serves per-level environment pieces (sky, stars, foreground, clouds, stones, def-and-cover
 * entries) from tables held by a lazily created shared EnvironmentData. Callers go through
 * Instance, then call a public getter with a level ID, and most public getters forward to the
 * story-table lookup. Missing levels mostly yield null, except the space sky, which falls back to
 * a default entry, and the city sky and foreground lookups, which index without checking.
 */
using System.Collections.Generic;
using UnityEngine;


public partial class EnvironmentData
{
    /// <summary>
    /// Starts true so the first Instance read builds the object; this flag, not a null test on the
    /// instance, decides whether to create it.
    /// </summary>
    private static bool isNull = true;
    public static EnvironmentData Instance
    {
        get
        {
            if (isNull)
            {
                instance = new EnvironmentData();
                isNull = false;
            }
            return instance;
        }
    }


    /// <summary>
    /// City and water worlds share the story city sky table, space uses its own table, and any
    /// other world type logs an error and returns null.
    /// </summary>
    public EnviSky GetSky(int levelID,WorldType worldType)
    {
        switch (worldType)
        {

            case WorldType.CityWorld:
                return GetStorySky(levelID);
            case WorldType.SpaceWorld:
                return GetStorySpaceSky(levelID);
            case WorldType.WaterWorld:
                return GetStorySky(levelID);
            default:
                Debug.LogError("For " + worldType + "Get Sky Did`t Setted");
                return null;
        }
    }

    EnviSky GetSurvivalSky(int levelId)
    {
        return survivalCitySkies[levelId];
    }

    EnviSky GetStorySky(int levelId)
    {
        return storyCitySkies[levelId];
    }

    /// <summary>
    /// Level IDs absent from the space table fall back to entry 999, so level 7 with no entry gets
    /// the 999 sky.
    /// </summary>
    EnviSky GetStorySpaceSky(int levelId)
    {
        if (StorySpaceSkies.ContainsKey(levelId))
        {
            return StorySpaceSkies[levelId];
        }

        return StorySpaceSkies[999];
    }

    /// <summary>
    /// Returns the star string for a space level, or null if the level has none.
    /// </summary>
    public string GetStars(int levelId)
    {
        if (StorySpaceStars.ContainsKey(levelId))
        {
            return StorySpaceStars[levelId];
        }

        return null;
    }

    public EnviForeground GetForeground(int levelID)
    {
        return GetStoryForeground(levelID);
    }

    public EnviForgroundSpace GetStorySpaceForeground(int levelId)
    {
        if (StorySpaceForeground.ContainsKey(levelId))
        {
            return StorySpaceForeground[levelId];
        }

        return null;
    }

    public EnviForgroundWater GetStoryWaterForeground(int levelId)
    {
        if (StoryWaterForeground.ContainsKey(levelId))
        {
            return StoryWaterForeground[levelId];
        }

        return null;
    }

    EnviForeground GetSurvivalForeground(int levelId)
    {
        return survivalCityForeground[levelId];
    }

    /// <summary>
    /// Indexes without a presence check, unlike the cloud and stone lookups, so an unknown level is
    /// not turned into null here.
    /// </summary>
    EnviForeground GetStoryForeground(int levelId)
    {
        return storyCityForeground[levelId];
    }

    public EnviCloud[] GetClouds(int levelID)
    {
        return GetStoryClouds(levelID);
    }

    EnviCloud[] GetStoryClouds(int levelId)
    {
        if (storyCityClouds.ContainsKey(levelId))
        {
            return storyCityClouds[levelId];
        }
        return null;
    }

    EnviCloud[] GetSurvivalClouds(int levelId)
    {
        if (survivalCityClouds.ContainsKey(levelId))
        {
            return survivalCityClouds[levelId];
        }
        return null;
    }

    public EnviStone[] GetStones(int levelID)
    {
        return GetStoryStones(levelID);
    }

    EnviStone[] GetStoryStones(int levelId)
    {
        if (storyCityStones.ContainsKey(levelId))
        {
            return storyCityStones[levelId];
        }
        return null;
    }

    EnviStone[] GetSurvivalStones(int levelId)
    {
        if (survivalCityStones.ContainsKey(levelId))
        {
            return survivalCityStones[levelId];
        }
        return null;
    }

    public EnviDefAndCover[] GetDefAndCovers(int levelID)
    {
        return GetStoryDefAndCovers(levelID);
    }

    EnviDefAndCover[] GetStoryDefAndCovers(int levelId)
    {
        if (storyCityDefAndCover.ContainsKey(levelId))
        {
            return storyCityDefAndCover[levelId];
        }
        return null;
    }

    EnviDefAndCover[] GetSurvivalDefAndCover(int levelId)
    {
        if (survivalCityDefAndCover.ContainsKey(levelId))
        {
            return survivalCityDefAndCover[levelId];
        }
        return null;
    }


    /// <summary>
    /// Lists of scene objects on the shared instance; the lookups above neither read nor write
    /// them.
    /// </summary>
    public List<GameObject> oldStone { get; set; }
    public List<GameObject> olddefandCovers { get; set; }
}
