using UnityEngine;

/// <summary>
/// Enumerates two way heights, Lower (0) and Midle (1).
/// </summary>
public enum WayHight
{
    Lower,
    Midle

}
