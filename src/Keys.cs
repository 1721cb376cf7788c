/*
 * Enumerates two key names, profile_info and leaderboard.
 */
using UnityEngine;

public enum Keys
{
    profile_info,
    leaderboard
}
