/*
 * Enumerates game modes; None is 0, then Survival, Story and Time.
 */
using UnityEngine;

public enum GameModeType
{
    None,
    SurvivalMode,
    StoryMode,
    TimeMode,
}
