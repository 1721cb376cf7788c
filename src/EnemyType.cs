/// <summary>
/// How a unit behaves when thrown into another and what the Trindun does to it. None is 0, so a
/// unit that sets no type reads as None; each unit sets its own type when it starts.
/// </summary>
public enum EnemyType
{
    None,
    Infantry,
    LightTechnique,
    HardTechnique,
    ExplodingUnits,
    MiniBoss,
    SmallUnits,
    Civilian
}
