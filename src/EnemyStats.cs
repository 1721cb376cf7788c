/*
 * Holds per-enemy tuning data: pairs of integer constants for nuclear and fury damage for each
 * listed enemy type, level bounds for normal and time modes, restart adjustments, and one Stats
 * table per enemy kind keyed by int. Everything is read through fields, and none of the shown
 * members depend on each other.
 */
using System.Collections.Generic;

public partial class EnemyStats
{
	/// <summary>
	/// A static slot for one shared EnemyStats object; the shown code never assigns it, so it stays
	/// null until another part of the class sets it.
	/// </summary>
	private static EnemyStats instance;

	/// <summary>
	/// Damage constants come in Nuclear/Fury pairs per enemy type; each Fury value here is 1, while
	/// the Nuclear values range from 3 to 13.
	/// </summary>
	public const int SpaceZeppelinNuclearDamage = 13;

	public const int SpaceZeppelinFuryDamage = 1;

	/// <summary>
	/// Tesla has only a fury value and no nuclear counterpart.
	/// </summary>
	public const int TeslaFuryDamage = 1;

	public const int InfantryNuclearDamage = 6;

	public const int InfantryFuryDamage = 1;

	public const int BikerNuclearDamage = 7;

	public const int BikerFuryDamage = 1;

	public const int SniperNuclearDamage = 6;

	public const int SniperFuryDamage = 1;

	public const int PygmyNuclearDamage = 3;

	public const int PygmyFuryDamage = 1;

	public const int PygmyDemonNuclearDamage = 10;

	public const int PygmyDemonFuryDamage = 1;

	public const int DinoNuclearDamage = 11;

	public const int DinoFuryDamage = 1;

	public const int KatyushaNuclearDamage = 7;

	public const int KatyushaFuryDamage = 1;

	public const int PygmyGodNuclearDamage = 9;

	public const int PygmyGodFuryDamage = 1;

	public const int CrabNuclearDamage = 10;

	public const int CrabFuryDamage = 1;

	/// <summary>
	/// At 90, this is far above every per-type nuclear value, whose maximum is 13.
	/// </summary>
	public const int SpecialNuclearDamage = 90;

	/// <summary>
	/// Both restart constants are 2.
	/// </summary>
	public const int LEVEL_INCREASER_AFTER_RESTART = 2;

	public const int COMPLEXITY_AFTER_RESTART = 2;

	/// <summary>
	/// The normal and time-mode ranges share the same bounds, 11 and 20, which spans ten level
	/// numbers.
	/// </summary>
	public const int START_LEVEL = 11;

	public const int END_LEVEL = 20;

	public const int START_LEVEL_TIMEMODE = 11;

	public const int END_LEVEL_TIMEMODE = 20;

	/// <summary>
	/// Kill and time steps for time mode are kept apart: 180 and 20.
	/// </summary>
	public const int KILL_STEP_IN_TIME_MODE = 180;

	public const int TIME_STEP_IN_TIME_MODE = 20;

	/// <summary>
	/// Only the three pistoler tables are private. Every table is declared without an initializer,
	/// so it is null until assigned.
	/// </summary>
	private Dictionary<int, Stats> PistolerStats;

	private Dictionary<int, Stats> WaterPistolerStats;

	private Dictionary<int, Stats> SpacePistolerStats;

	public Dictionary<int, Stats> RiflemanStats;

	public Dictionary<int, Stats> WaterRiflemanStats;

	public Dictionary<int, Stats> SpaceRiflemanStats;

	public Dictionary<int, Stats> SwordmanStats;

	public Dictionary<int, Stats> BikerStats;

	public Dictionary<int, Stats> SniperStats;

	public Dictionary<int, Stats> PygmyStats;

	public Dictionary<int, Stats> CrabStats;

	public Dictionary<int, Stats> CrabSmallStats;

	public Dictionary<int, Stats> DinoStats;

	public Dictionary<int, Stats> PygmyGodStats;

	public Dictionary<int, Stats> PygmyDemonStats;

	public Dictionary<int, Stats> MeteoriteBossStats;

	public Dictionary<int, Stats> TeslaStats;

	public Dictionary<int, Stats> KatyushaStats;

	public Dictionary<int, Stats> WaterSwordmanStats;

	public Dictionary<int, Stats> SpaceSwordmanStats;

	public Dictionary<int, Stats> WolfStats;

	public Dictionary<int, Stats> RiderStats;

	public Dictionary<int, Stats> TntManStats;

	public Dictionary<int, Stats> WaterTntManStats;

	public Dictionary<int, Stats> SpaceTntManStats;

	public Dictionary<int, Stats> TankStats;

	public Dictionary<int, Stats> SubmarineStats;

	public Dictionary<int, Stats> SubmarineBossStats;

	public Dictionary<int, Stats> HeavyTankStats;

	public Dictionary<int, Stats> ZeppelinStats;

	public Dictionary<int, Stats> SmallShipStats;

	public Dictionary<int, Stats> BigShipStats;

	public Dictionary<int, Stats> SpaceZeppelinStats;

	public Dictionary<int, Stats> SpaceShipStats;

	public Dictionary<int, Stats> MeteoriteSmallStats;

	public Dictionary<int, Stats> MeteoriteMediumStats;

	public Dictionary<int, Stats> MeteoriteBigStats;

	public Dictionary<int, Stats> PlaneStats;

	public Dictionary<int, Stats> CopterStats;

	public Dictionary<int, Stats> HeavyCopterStats;

	/// <summary>
	/// "Missle" is spelled as it stands here; this table is separate from SpaceMissileStats.
	/// </summary>
	public Dictionary<int, Stats> MissleStats;

	public Dictionary<int, Stats> SpaceMissileStats;

	public Dictionary<int, Stats> MegaTankStats;

	public Dictionary<int, Stats> TrindunStats;

	public Dictionary<int, Stats> SpaceTrindunStats;

	public Dictionary<int, Stats> CowStats;

	public Dictionary<int, Stats> BeeStats;

	/// <summary>
	/// Piranha, like Cow and Bee, has a table but no damage constants.
	/// </summary>
	public Dictionary<int, Stats> PiranhaStats;
}
