/// <summary>
/// Enumerates every unit kind: city units, then Space and Water groups, then bosses. Values are
/// implicit from None = 0, so inserting a member shifts all later numbers.
/// </summary>
public enum UnitType
{
    None,
    Pistoler,
    Swordsman,
    Wolf,
    Rider,
    TNTMan,
    LightTank,
    Plane,
    Copter,
    Missle,
    Trindun,
    Cow,
    Bee,
    Rifleman,
    Stone,
    KatyushaRocket,
    PygmyDemon,
    CrabSmall,
    SpaceShip,

    /// <summary>
    /// Space group starts at MeteoriteSmall = 19 and ends at SpaceTrindun = 28.
    /// </summary>
    MeteoriteSmall,
    MeteoriteMedium,
    MeteoriteBig,
    SpaceTntMan,
    SpacePistoler,
    SpaceSwordsman,
    SpaceRifleman,
    SpaceMissile,
    SpaceCow,
    SpaceTrindun,

    /// <summary>
    /// Water group starts at Piranha = 29 and ends at BigShip = 39.
    /// </summary>
    Piranha,
    Submarine,
    Torpede,
    SmallShip,
    WaterTntMan,
    WaterPistoler,
    WaterSwordsman,
    WaterRifleman,
    WaterCow,
    WaterTrindun,
    BigShip,

    //Bosess
    SubmarineBoss,
    HeavyCopter,
    SpaceZeppelin,
    Zeppelin,
    HeavyTank,

    /// <summary>
    /// These names also appear in Boss, but the numbers differ: Biker is 45 here and 0 there, so
    /// the two enums do not match by cast.
    /// </summary>
    Biker,
    Sniper,
    Dino,
    MeteoriteBoss,
    Katyusha,
    Crab,
    PygmyGod,
    Pygmy,
    Tesla
}
