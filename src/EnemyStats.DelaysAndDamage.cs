/*
 * Supplies enemy timing and damage figures as fixed per-type tables on the partial EnemyStats
 * class. GetDelayBetweenSimilars maps each UnitType to a spacing value, and GetTrindunHitDamage
 * maps each EnemyType to a hit damage value. Both lean on the two shared constants, so editing a
 * constant changes several table entries at once. The int properties only return their backing
 * fields, and nothing here writes those fields.
 */
using UnityEngine;
using System.Xml.Serialization;

public partial class EnemyStats
{

	public static readonly Vector2 MeteoriteSpawnAngle = new Vector2(-5f, 5f);
	public static readonly Vector2 SpaceUnitDrunkLvl = new Vector2(-2f, 2f);


	/// <summary>
	/// Also used by GetTrindunHitDamage as the hit damage for four enemy types, so changing it
	/// changes those results too.
	/// </summary>
	public const int TeslaNuclearDamage = 15;

	/// <summary>
	/// Doubles as the delay returned for Pistoler, Rifleman, Swordsman and Wolf, so editing it
	/// retimes all four.
	/// </summary>
	public const float MULTIPLIER_INCREASER = 0.1f;


	/// <summary>
	/// Looks up a fixed delay per unit type. For example, Submarine gives 1.1, BigShip gives the
	/// largest value of 1.8, and TNTMan gives 0.01. A type without a case, such as a newly added
	/// enum member, silently gets 0.
	/// </summary>
	public float GetDelayBetweenSimilars(UnitType unitType){
		switch (unitType){
		case UnitType.Pistoler:
			return MULTIPLIER_INCREASER;
		case UnitType.Rifleman:
			return MULTIPLIER_INCREASER;
		case UnitType.HeavyTank:
			return 0.4f;
		case UnitType.Zeppelin:
			return 0.4f;
		case UnitType.Swordsman:
			return MULTIPLIER_INCREASER;
		case UnitType.Biker:
			return 0.25f;
		case UnitType.Katyusha:
			return 0.25f;
		case UnitType.Sniper:
			return 0.25f;
		case UnitType.Pygmy:
			return 0.25f;
		case UnitType.PygmyDemon:
			return 0.3f;
		case UnitType.Dino:
			return 0.25f;
		case UnitType.Crab:
			return 0.25f;
		case UnitType.CrabSmall:
			return 0.35f;
		case UnitType.PygmyGod:
			return 0.25f;
		case UnitType.Wolf:
			return MULTIPLIER_INCREASER;
		case UnitType.Rider:
			return 0.16f;
		case UnitType.LightTank:
			return 0.3f;
		case UnitType.Submarine:
			return 1.1f;
		case UnitType.SubmarineBoss:
			return 1.6f;
		case UnitType.SmallShip:
			return 0.9f;
		case UnitType.BigShip:
			return 1.8f;
		case UnitType.Plane:
			return 0.65f;
		case UnitType.Copter:
			return 0.5f;
		case UnitType.HeavyCopter:
			return 0.9f;
		case UnitType.Bee:
			return 0.3f;
		case UnitType.Piranha:
			return 0.3f;
		case UnitType.Missle:
			return 0.9f;
		case UnitType.SpaceShip:
			return 0.2f;
		case UnitType.MeteoriteSmall:
			return 0.35f;
		case UnitType.MeteoriteMedium:
			return 0.5f;
		case UnitType.MeteoriteBig:
			return 1.2f;
		case UnitType.TNTMan:
			return 0.01f;
		case UnitType.Stone:
			return 0.4f;
		case UnitType.Trindun:
			return 0.4f;
		case UnitType.WaterTrindun:
			return 0.4f;
		case UnitType.SpaceZeppelin:
			return 0.9f;
		case UnitType.WaterSwordsman:
			return 0.4f;
		case UnitType.WaterPistoler:
			return 0.4f;
		case UnitType.WaterRifleman:
			return 0.4f;
		case UnitType.WaterTntMan:
			return 0.5f;
		case UnitType.SpaceTntMan:
			return 0.2f;
		case UnitType.SpaceRifleman:
			return 0.2f;
		case UnitType.SpacePistoler:
			return 0.2f;
		case UnitType.SpaceMissile:
			return 0.9f;
		case UnitType.MeteoriteBoss:
			return 0.9f;
		case UnitType.Tesla:
			return 0.9f;
		// Unlike GetTrindunHitDamage, an unlisted type logs nothing here and just gets zero delay.
		default:
			return 0f;
		}
	}


	public int HeavyTankNuclearDamage {
		get {
			return _heavyTankNuclearDamage;
		}
	}

	
	public int ZeppelinNuclearDamage {
		get {
			return _zeppelinNuclearDamage;
		}
	}
	
	
	
	public int HeavyTankFuryDamage {
		get {
			return _heavyTankFuryDamage;
		}
	}
	
	
	public int ZeppelinFuryDamage {
		get {
			return _zeppelinFuryDamage;
		}
	}
	
	
	public int HelmetHealth {
		get {
			return helmetHealth;
		}
	}

	public int HeavyCopterFuryDamage {
		get {
			return _heavyCopterFuryDamage;
		}
	}

	public int SubmarineBossFuryDamage {
		get {
			return _submarineBossFuryDamage;
		}
	}

	public int HeavyCopterNuclearDamage {
		get {
			return _heavyCopterNuclearDamage;
		}
	}

	public int SubmarineBossNuclearDamage {
		get {
			return submarineBossNuclearDamage;
		}
	}
	
	public int BigShipNuclearDamage {
		get {
			return bigShipNuclearDamage;
		}
	}
	
	public int BigShipFuryDamage {
		get {
			return bigShipFuryDamage;
		}
	}

	public int TrindunHeals {
		get {
			return _trindunHeals;
		}
	}
	
	public int TrindunTapDamage{
		get {
			return _trindunTapDamage;
		}
	}


	/// <summary>
	/// The four ordinary enemy types share the value of TeslaNuclearDamage (15), and MiniBoss gets
	/// the lower value of 11.
	/// </summary>
	public int GetTrindunHitDamage(EnemyType enemyType){
		switch (enemyType)
		{
		case EnemyType.Infantry:
			return TeslaNuclearDamage;
		case EnemyType.LightTechnique:
			return TeslaNuclearDamage;
		case EnemyType.HardTechnique:
			return TeslaNuclearDamage;
		case EnemyType.ExplodingUnits:
			return TeslaNuclearDamage;
		case EnemyType.MiniBoss:
			return 11;
		// Any other type, including a new enum member, logs an error and deals 0 damage rather
		// than throwing.
		default:
			Debug.LogError("Damage of this Enemy type Dont Setted" + enemyType);
			return 0;
		}
	}
}
