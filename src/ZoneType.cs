/// <summary>
/// Enumerates five zones numbered 0 to 4 from left far to right far; None is -1.
/// </summary>
public enum ZoneType
{
    None = -1,
    LeftFar = 0,
    LeftNear = 1,
    Middle = 2,
    RightNear = 3,
    RightFar = 4
}
