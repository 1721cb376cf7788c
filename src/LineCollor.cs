using UnityEngine;

/// <summary>
/// Enumerates four line colours: Red (0), Blue, Green and Yellow (3).
/// </summary>
public enum LineCollor
{
    Red,
    Blue,
    Green,
    Yellow
}
