/*
 * Looks up enemy stat entries by unit type and level, plus fixed per-unit force values, all
 * reached through one lazily created shared EnemyStats object. GetAllUnitsStats picks the roster
 * for a world and calls GetStats once per unit type in it. GetStats reads the matching level-keyed
 * dictionary field, such as PistolerStats, and falls back to the level 1 entry when the requested
 * level is absent. The three force methods ignore level and return constants per unit type.
 * Unknown worlds or unit types are logged through Debug.LogError and give null for stats or 0 for
 * forces, so callers must handle those results.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class EnemyStats
{		
	/// <summary>
	/// Shared access point: the getter builds an EnemyStats on first read, and the setter can swap
	/// in another object, which every later read then returns.
	/// </summary>
	public static EnemyStats Instance
	{ 
		get
		{
			// Creation happens only when no instance is held, so assigning null through the setter
			// makes the next read build a fresh EnemyStats with the constructor's default state.
			if (instance == null)
			{
				instance = new EnemyStats();
			}
			return instance;
		}
		set{ instance = value;}		
		
	}
	
	/// <summary>
	/// Builds a new dictionary on every call, keyed by every unit type of the given world, with
	/// each value taken from GetStats at the same enemyLevel. For example, CityWorld at level 3
	/// yields 25 entries, each the level 3 entry of its table or that table's level 1 entry if
	/// level 3 is missing.
	/// </summary>
	public Dictionary<UnitType,Stats> GetAllUnitsStats(int enemyLevel,WorldType currentWorld)
	{
		// Each world has its own fixed roster: CityWorld lists 25 unit types, SpaceWorld 14 and
		// WaterWorld 14. Plane, Missle and HeavyCopter appear in both the CityWorld and WaterWorld
		// rosters and read the same tables in both.
		switch(currentWorld)
		{
		// Collection initializers call Add, so listing a unit type twice in one roster would throw
		// ArgumentException at runtime instead of overwriting the earlier entry.
		case WorldType.CityWorld:
			return new Dictionary<UnitType, Stats> 
			 		 { {UnitType.Pistoler, GetStats(UnitType.Pistoler,enemyLevel)},				       					
				  	   {UnitType.Rifleman, GetStats(UnitType.Rifleman,enemyLevel)},
				       {UnitType.Swordsman, GetStats(UnitType.Swordsman,enemyLevel)},
				  	   {UnitType.Wolf,GetStats(UnitType.Wolf,enemyLevel)},
				       {UnitType.Rider,GetStats(UnitType.Rider,enemyLevel)},
				       {UnitType.TNTMan, GetStats(UnitType.TNTMan,enemyLevel)},
				 	   {UnitType.LightTank,GetStats(UnitType.LightTank,enemyLevel)},
				 	   {UnitType.Plane,GetStats(UnitType.Plane,enemyLevel)},
				  	   {UnitType.Copter,GetStats(UnitType.Copter,enemyLevel)},
				  	   {UnitType.HeavyCopter,GetStats(UnitType.HeavyCopter,enemyLevel)},
				  	   {UnitType.Missle,GetStats(UnitType.Missle,enemyLevel)},
				  	   {UnitType.HeavyTank,GetStats(UnitType.HeavyTank,enemyLevel)},
				  	   {UnitType.Zeppelin,GetStats(UnitType.Zeppelin,enemyLevel)},
				       {UnitType.Trindun,GetStats(UnitType.Trindun,enemyLevel)},
				       {UnitType.Cow,GetStats(UnitType.Cow,enemyLevel)},
				       {UnitType.Bee,GetStats(UnitType.Bee,enemyLevel)},
				       {UnitType.Biker,GetStats(UnitType.Biker,enemyLevel)},
				       {UnitType.Sniper,GetStats(UnitType.Sniper,enemyLevel)},
				   	   {UnitType.Dino,GetStats(UnitType.Dino,enemyLevel)},
				       {UnitType.Crab,GetStats(UnitType.Crab,enemyLevel)},
				       {UnitType.Katyusha,GetStats(UnitType.Katyusha,enemyLevel)},
				       {UnitType.PygmyGod,GetStats(UnitType.PygmyGod,enemyLevel)},
				       {UnitType.Pygmy,GetStats(UnitType.Pygmy,enemyLevel)},
			           {UnitType.PygmyDemon,GetStats(UnitType.PygmyDemon,enemyLevel)},
			           {UnitType.CrabSmall,GetStats(UnitType.CrabSmall,enemyLevel)}				  	   				       				 
				 };
		// Space roster: SpaceCow is served from CowStats inside GetStats, while SpaceTrindun has
		// its own SpaceTrindunStats table.
		case WorldType.SpaceWorld:
			return new Dictionary<UnitType, Stats> 
			 		 { {UnitType.SpaceShip, GetStats(UnitType.SpaceShip,enemyLevel)},
				  	   {UnitType.MeteoriteSmall,GetStats(UnitType.MeteoriteSmall,enemyLevel)},
				 	   {UnitType.MeteoriteMedium,GetStats(UnitType.MeteoriteMedium,enemyLevel)},
				 	   {UnitType.MeteoriteBig,GetStats(UnitType.MeteoriteBig,enemyLevel)},
				 	   {UnitType.SpaceSwordsman,GetStats(UnitType.SpaceSwordsman,enemyLevel)},
				  	   {UnitType.SpacePistoler,GetStats(UnitType.SpacePistoler,enemyLevel)},
				  	   {UnitType.SpaceRifleman,GetStats(UnitType.SpaceRifleman,enemyLevel)},
				  	   {UnitType.SpaceTntMan,GetStats(UnitType.SpaceTntMan,enemyLevel)},
				       {UnitType.SpaceZeppelin, GetStats(UnitType.SpaceZeppelin,enemyLevel)},
				       {UnitType.SpaceCow, GetStats(UnitType.SpaceCow,enemyLevel)},
				       {UnitType.SpaceTrindun, GetStats(UnitType.SpaceTrindun,enemyLevel)},
				       {UnitType.SpaceMissile, GetStats(UnitType.SpaceMissile,enemyLevel)},
				       {UnitType.MeteoriteBoss, GetStats(UnitType.MeteoriteBoss,enemyLevel)},
				       {UnitType.Tesla, GetStats(UnitType.Tesla,enemyLevel)}				       							       
				 };
		// Water roster: WaterTrindun reads TrindunStats and WaterCow reads CowStats in GetStats,
		// so these entries hold the same values as the city Trindun and Cow entries at the same
		// level.
		case WorldType.WaterWorld:
			return new Dictionary<UnitType, Stats> 
			 		 { {UnitType.Piranha, GetStats(UnitType.Piranha,enemyLevel)},
			      	   {UnitType.Submarine, GetStats(UnitType.Submarine,enemyLevel)},
			           {UnitType.SubmarineBoss, GetStats(UnitType.SubmarineBoss,enemyLevel)},
			       	   {UnitType.SmallShip,GetStats(UnitType.SmallShip,enemyLevel)},
			       	   {UnitType.BigShip,GetStats(UnitType.BigShip,enemyLevel)},
			       	   {UnitType.WaterSwordsman,GetStats(UnitType.WaterSwordsman,enemyLevel)},
			       	   {UnitType.WaterPistoler,GetStats(UnitType.WaterPistoler,enemyLevel)},
			       	   {UnitType.WaterRifleman,GetStats(UnitType.WaterRifleman,enemyLevel)},
			       	   {UnitType.WaterTntMan,GetStats(UnitType.WaterTntMan,enemyLevel)},
			   	   	   {UnitType.Plane,GetStats(UnitType.Plane,enemyLevel)},
			   	   	   {UnitType.Missle,GetStats(UnitType.Missle,enemyLevel)},
			   	   	   {UnitType.HeavyCopter,GetStats(UnitType.HeavyCopter,enemyLevel)},
			   	   	   {UnitType.WaterCow,GetStats(UnitType.WaterCow,enemyLevel)},
			   	   	   {UnitType.WaterTrindun,GetStats(UnitType.WaterTrindun,enemyLevel)}			   	   	   				 	   	   	   
			 };
		// Any other world value logs an error and returns null, so a caller iterating the result
		// without a null check will throw.
		default:
			Debug.LogError("For "+currentWorld+" Stats did`t Setted");
			return null;
		}
	}
	
	/// <summary>
	/// Returns the Stats entry for one unit type at one enemy level. Each case checks its table
	/// with ContainsKey and, if the level is absent, logs an error and returns that table's level 1
	/// entry. For example, Wolf at level 9 with no key 9 logs and returns WolfStats[1]. Each table
	/// therefore needs a level 1 key, or the fallback indexer throws KeyNotFoundException.
	/// </summary>
	public Stats GetStats (UnitType unitType,int enemyLevel)
	{
		// Every unit type listed in the three rosters of GetAllUnitsStats has a case here, so
		// roster entries never come from the null default branch.
		switch(unitType)
		{
			// Every case follows the same pattern: it returns the exact level if that key is
			// present, otherwise it logs and falls back to key 1. A level of 0 or below is handled
			// like any other absent key.
			case UnitType.Pistoler:
				if(PistolerStats.ContainsKey(enemyLevel))
				return PistolerStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Pistoler+" Did`n contain "+enemyLevel +" lvl");
					// This is the fallback for a missing level. It uses the indexer rather than
					// TryGetValue, so a table without key 1 throws here instead of returning null.
					return PistolerStats[1];
				}				
			case UnitType.Rifleman:
				if(RiflemanStats.ContainsKey(enemyLevel))
				return RiflemanStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Rifleman+" Did`n contain "+enemyLevel +" lvl");
					return RiflemanStats[1];
				}
			// The Swordsman unit type is served from the SwordmanStats field; table names do not
			// always match enum names, and LightTank likewise reads TankStats.
			case UnitType.Swordsman:				
				if(SwordmanStats.ContainsKey(enemyLevel))
				return SwordmanStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Swordsman+" Did`n contain "+enemyLevel +" lvl");
					return SwordmanStats[1];
				}
			case UnitType.Wolf:
				if(WolfStats.ContainsKey(enemyLevel))
				return WolfStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Wolf+" Did`n contain "+enemyLevel +" lvl");
					return WolfStats[1];
				}				
			case UnitType.Rider:				
				if(RiderStats.ContainsKey(enemyLevel))
				return RiderStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Rider+" Did`n contain "+enemyLevel +" lvl");
					return RiderStats[1];
				}
			case UnitType.TNTMan:
				if(TntManStats.ContainsKey(enemyLevel))
				return TntManStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.TNTMan+" Did`n contain "+enemyLevel +" lvl");
					return TntManStats[1];
				}				
			case UnitType.LightTank:
				if(TankStats.ContainsKey(enemyLevel))
				return TankStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.LightTank+" Did`n contain "+enemyLevel +" lvl");
					return TankStats[1];
				}				
			case UnitType.Submarine:
				if(SubmarineStats.ContainsKey(enemyLevel))
				return SubmarineStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Submarine+" Did`n contain "+enemyLevel +" lvl");
					return SubmarineStats[1];
				}				
			case UnitType.SmallShip:
				if(SmallShipStats.ContainsKey(enemyLevel))
				return SmallShipStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SmallShip+" Did`n contain "+enemyLevel +" lvl");
					return SmallShipStats[1];
				}				
			case UnitType.BigShip:
				if(BigShipStats.ContainsKey(enemyLevel))
				return BigShipStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.BigShip+" Did`n contain "+enemyLevel +" lvl");
					return BigShipStats[1];
				}				
			case UnitType.SubmarineBoss:
				if(SubmarineBossStats.ContainsKey(enemyLevel))
				return SubmarineBossStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SubmarineBoss+" Did`n contain "+enemyLevel +" lvl");
					return SubmarineBossStats[1];
				}				
			// Plane is requested by both the CityWorld and WaterWorld rosters, so both worlds
			// receive entries from this single PlaneStats table at a given level.
			case UnitType.Plane:
				if(PlaneStats.ContainsKey(enemyLevel))
				return PlaneStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Plane+" Did`n contain "+enemyLevel +" lvl");
					return PlaneStats[1];
				}
			case UnitType.Copter:
				if(CopterStats.ContainsKey(enemyLevel))
				return CopterStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Copter+" Did`n contain "+enemyLevel +" lvl");
					return CopterStats[1];
				}				
			case UnitType.HeavyCopter:
				if(HeavyCopterStats.ContainsKey(enemyLevel))
				return HeavyCopterStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.HeavyCopter+" Did`n contain "+enemyLevel +" lvl");
					return HeavyCopterStats[1];
				}				
			case UnitType.Missle:
				if(MissleStats.ContainsKey(enemyLevel))
				return MissleStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Missle+" Did`n contain "+enemyLevel +" lvl");
					return MissleStats[1];
				}				
			case UnitType.Bee:
				if(BeeStats.ContainsKey(enemyLevel))
				return BeeStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Bee+" Did`n contain "+enemyLevel +" lvl");
					return BeeStats[1];
				}				
			case UnitType.Piranha:
				if(PiranhaStats.ContainsKey(enemyLevel))
				return PiranhaStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Piranha+" Did`n contain "+enemyLevel +" lvl");
					return PiranhaStats[1];
				}				
			case UnitType.Trindun:
				if(TrindunStats.ContainsKey(enemyLevel))
				return TrindunStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Trindun+" Did`n contain "+enemyLevel +" lvl");
					return TrindunStats[1];
				}				
			// WaterTrindun has no table of its own and reads TrindunStats. Only the logged unit
			// name differs from the Trindun case.
			case UnitType.WaterTrindun:
				if(TrindunStats.ContainsKey(enemyLevel))
				return TrindunStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.WaterTrindun+" Did`n contain "+enemyLevel +" lvl");
					return TrindunStats[1];
				}				
			case UnitType.SpaceTrindun:
				if(SpaceTrindunStats.ContainsKey(enemyLevel))
				return SpaceTrindunStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceTrindun+" Did`n contain "+enemyLevel +" lvl");
					return SpaceTrindunStats[1];
				}				
			case UnitType.Cow:
				if(CowStats.ContainsKey(enemyLevel))
				return CowStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Cow+" Did`n contain "+enemyLevel +" lvl");
					return CowStats[1];
				}				
			// WaterCow reads CowStats, so it returns the same entry as Cow for the same level.
			case UnitType.WaterCow:
				if(CowStats.ContainsKey(enemyLevel))
				return CowStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.WaterCow+" Did`n contain "+enemyLevel +" lvl");
					return CowStats[1];
				}				
			// SpaceCow also reads CowStats, so all three cow unit types share one level table in
			// this lookup.
			case UnitType.SpaceCow:
				if(CowStats.ContainsKey(enemyLevel))
				return CowStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceCow+" Did`n contain "+enemyLevel +" lvl");
					return CowStats[1];
				}	
			case UnitType.HeavyTank:
				if(HeavyTankStats.ContainsKey(enemyLevel))
				return HeavyTankStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.HeavyTank+" Did`n contain "+enemyLevel +" lvl");
					return HeavyTankStats[1];
				}				
			case UnitType.Zeppelin:
				if(ZeppelinStats.ContainsKey(enemyLevel))
				return ZeppelinStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Zeppelin+" Did`n contain "+enemyLevel +" lvl");
					return ZeppelinStats[1];
				}				
			case UnitType.SpaceShip:
				if(SpaceShipStats.ContainsKey(enemyLevel))
				return SpaceShipStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceShip+" Did`n contain "+enemyLevel +" lvl");
					return SpaceShipStats[1];
				}				
			case UnitType.MeteoriteSmall:
				if(MeteoriteSmallStats.ContainsKey(enemyLevel))
				return MeteoriteSmallStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.MeteoriteSmall+" Did`n contain "+enemyLevel +" lvl");
					return MeteoriteSmallStats[1];
				}				
			case UnitType.MeteoriteMedium:
				if(MeteoriteMediumStats.ContainsKey(enemyLevel))
				return MeteoriteMediumStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.MeteoriteMedium+" Did`n contain "+enemyLevel +" lvl");
					return MeteoriteMediumStats[1];
				}				
			case UnitType.MeteoriteBig:
				if(MeteoriteBigStats.ContainsKey(enemyLevel))
				return MeteoriteBigStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.MeteoriteBig+" Did`n contain "+enemyLevel +" lvl");
					return MeteoriteBigStats[1];
				}				
			case UnitType.SpaceSwordsman:
				if(SpaceSwordmanStats.ContainsKey(enemyLevel))
				return SpaceSwordmanStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceSwordsman+" Did`n contain "+enemyLevel +" lvl");
					return SpaceSwordmanStats[1];
				}	
			case UnitType.SpacePistoler:
				if(SpacePistolerStats.ContainsKey(enemyLevel))
				return SpacePistolerStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpacePistoler+" Did`n contain "+enemyLevel +" lvl");
					return SpacePistolerStats[1];
				}				
			case UnitType.SpaceRifleman:
				if(SpaceRiflemanStats.ContainsKey(enemyLevel))
				return SpaceRiflemanStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceRifleman+" Did`n contain "+enemyLevel +" lvl");
					return SpaceRiflemanStats[1];
				}				
			case UnitType.SpaceTntMan:
				if(SpaceTntManStats.ContainsKey(enemyLevel))
				return SpaceTntManStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceTntMan+" Did`n contain "+enemyLevel +" lvl");
					return SpaceTntManStats[1];
				}				
			case UnitType.WaterSwordsman:
				if(WaterSwordmanStats.ContainsKey(enemyLevel))
				return WaterSwordmanStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.WaterSwordsman+" Did`n contain "+enemyLevel +" lvl");
					return WaterSwordmanStats[1];
				}				
			case UnitType.WaterPistoler:
				if(WaterPistolerStats.ContainsKey(enemyLevel))
				return WaterPistolerStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.WaterPistoler+" Did`n contain "+enemyLevel +" lvl");
					return WaterPistolerStats[1];
				}				
			case UnitType.WaterRifleman:
				if(WaterRiflemanStats.ContainsKey(enemyLevel))
				return WaterRiflemanStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.WaterRifleman+" Did`n contain "+enemyLevel +" lvl");
					return WaterRiflemanStats[1];
				}				
			case UnitType.WaterTntMan:
				if(WaterTntManStats.ContainsKey(enemyLevel))
				return WaterTntManStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.WaterTntMan+" Did`n contain "+enemyLevel +" lvl");
					return WaterTntManStats[1];
				}				
			case UnitType.SpaceZeppelin:
				if(SpaceZeppelinStats.ContainsKey(enemyLevel))
				return SpaceZeppelinStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceZeppelin+" Did`n contain "+enemyLevel +" lvl");
					return SpaceZeppelinStats[1];
				}				
			case UnitType.SpaceMissile:
				if(SpaceMissileStats.ContainsKey(enemyLevel))
				return SpaceMissileStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.SpaceMissile+" Did`n contain "+enemyLevel +" lvl");
					return SpaceMissileStats[1];
				}				
			case UnitType.Biker:
				if(BikerStats.ContainsKey(enemyLevel))
				return BikerStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Biker+" Did`n contain "+enemyLevel +" lvl");
					return BikerStats[1];
				}				
			case UnitType.Sniper:
				if(SniperStats.ContainsKey(enemyLevel))
				return SniperStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Sniper+" Did`n contain "+enemyLevel +" lvl");
					return SniperStats[1];
				}				
			case UnitType.Pygmy:
				if(PygmyStats.ContainsKey(enemyLevel))
				return PygmyStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Pygmy+" Did`n contain "+enemyLevel +" lvl");
					return PygmyStats[1];
				}				
			case UnitType.Dino:
				if(DinoStats.ContainsKey(enemyLevel))
				return DinoStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Dino+" Did`n contain "+enemyLevel +" lvl");
					return DinoStats[1];
				}				
			case UnitType.Crab:
				if(CrabStats.ContainsKey(enemyLevel))
				return CrabStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Crab+" Did`n contain "+enemyLevel +" lvl");
					return CrabStats[1];
				}				
			case UnitType.CrabSmall:
				if(CrabSmallStats.ContainsKey(enemyLevel))
				return CrabSmallStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.CrabSmall+" Did`n contain "+enemyLevel +" lvl");
					return CrabSmallStats[1];
				}				
			case UnitType.PygmyGod:
				if(PygmyGodStats.ContainsKey(enemyLevel))
				return PygmyGodStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.PygmyGod+" Did`n contain "+enemyLevel +" lvl");
					return PygmyGodStats[1];
				}				
			case UnitType.MeteoriteBoss:
				if(MeteoriteBossStats.ContainsKey(enemyLevel))
				return MeteoriteBossStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.MeteoriteBoss+" Did`n contain "+enemyLevel +" lvl");
					return MeteoriteBossStats[1];
				}				
			case UnitType.Tesla:
				if(TeslaStats.ContainsKey(enemyLevel))
				return TeslaStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Tesla+" Did`n contain "+enemyLevel +" lvl");
					return TeslaStats[1];
				}				
			case UnitType.Katyusha:
				if(KatyushaStats.ContainsKey(enemyLevel))
				return KatyushaStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.Katyusha+" Did`n contain "+enemyLevel +" lvl");
					return KatyushaStats[1];
				}				
			case UnitType.PygmyDemon:
				if(PygmyDemonStats.ContainsKey(enemyLevel))
				return PygmyDemonStats[enemyLevel];
				else
				{
					Debug.LogError(UnitType.PygmyDemon+" Did`n contain "+enemyLevel +" lvl");
					return PygmyDemonStats[1];
				}				
			// Unit types without a case, for example Stone, Torpede and KatyushaRocket, which have
			// force values below, are logged here and receive null.
			default:									
				Debug.LogError("Unit type not exist" + unitType);
				return null;                  
		}		
	}
	
	/// <summary>
	/// Returns a fixed flow force for a unit type, independent of level. The listed types are
	/// mostly the water roster, plus Swordsman, Stone and Torpede. No listed case returns 0, so a 0
	/// result always means the type fell through to the default branch.
	/// </summary>
	public float GetFlowForce(UnitType unitType)
	{
		switch(unitType)
		{
			case UnitType.Swordsman:				
				return 50.0f;									
			case UnitType.Submarine:				
				return 40.0f;									
			case UnitType.SubmarineBoss:				
				return 5.0f;									
			case UnitType.SmallShip:				
				return 50.0f;									
			case UnitType.BigShip:				
				return 5.0f;									
			case UnitType.Plane:				
				return 50.0f;									
			case UnitType.Piranha:		
				return 25.0f;									
			// Stone and Torpede are not in any world roster of GetAllUnitsStats, yet they have
			// force values here and in the click and swipe methods.
			case UnitType.Stone:		
				return 10.0f;									
			case UnitType.Torpede:				
				return 2.0f;									
			case UnitType.WaterTrindun:				
				return 50.0f;									
			case UnitType.WaterSwordsman:				
				return 50.0f;									
			case UnitType.WaterPistoler:				
				return 50.0f;									
			case UnitType.WaterRifleman:				
				return 50.0f;									
			case UnitType.WaterTntMan:				
				return 50.0f;									
			case UnitType.Missle:
				return 3.0f;
           case UnitType.HeavyCopter:				
				return 50.0f;									
			// Unlisted types, including every space unit and most city units, are logged and get
			// 0. The log message text is the same one used by GetClickForce.
			default:
				Debug.LogError("Click force Dont Setted to "+unitType);		
				return 0.0f;       
		}	
	}
	
	/// <summary>
	/// Returns a fixed click force per unit type, independent of level. For example, Rider gives
	/// 100, LightTank 150 and Submarine 250. Cow, WaterCow, SpaceCow and SpaceTrindun have no case
	/// and reach the default branch.
	/// </summary>
	public float GetClickForce(UnitType unitType)
	{
		switch(unitType)
		{
			case UnitType.Pistoler:				
				return 15.0f;		
			case UnitType.Rifleman:							
				 return 15.0f;				
			case UnitType.HeavyTank:		
				return 50.0f;									
			case UnitType.Zeppelin:									
				return 50.0f;			
			case UnitType.Swordsman:		
				return 15.0f;									
			case UnitType.Biker:		
				return 50.0f;									
			case UnitType.Katyusha:		
				return 50.0f;									
			case UnitType.Sniper:		
				return 50.0f;									
			case UnitType.Pygmy:		
				return 50.0f;									
			case UnitType.Dino:		
				return 50.0f;									
			case UnitType.Crab:		
				return 50.0f;									
			case UnitType.CrabSmall:		
				return 50.0f;									
			case UnitType.PygmyGod:		
				return 50.0f;									
			case UnitType.PygmyDemon:		
				return 50.0f;									
			case UnitType.Wolf:		
				return 18.0f;									
            case UnitType.Rider:		
				return 100.0f;									
			 case UnitType.LightTank:		
				return 150.0f;									
			case UnitType.Submarine:		
				return 250.0f;									
			case UnitType.SubmarineBoss:		
				return 250.0f;									
			case UnitType.SmallShip:		
				return 250.0f;									
			case UnitType.BigShip:		
				return 250.0f;									
			case UnitType.Plane:		
				return 150.0f;									
			case UnitType.Copter:							
				return 150.0f;						
			case UnitType.HeavyCopter:							
				return 200.0f;						
			case UnitType.Bee:									
				return 7.0f;			
			case UnitType.Piranha:									
				return 7.0f;			
				case UnitType.Stone:									
				return 10.0f;			
			case UnitType.Trindun:
				return 50.0f;									
			case UnitType.WaterTrindun:
				return 50.0f;									
			// Missle, Torpede and KatyushaRocket return an explicit 0. Because the default branch
			// also returns 0, a caller can tell these configured zeros from unconfigured types
			// only by the logged error.
			case UnitType.Missle:
					return 0f;
			case UnitType.Torpede:
					return 		 0f;	
			case UnitType.KatyushaRocket:
					return 	 0f;			
			case UnitType.SpaceShip:
				return 5.0f;									
			case UnitType.MeteoriteSmall:
				return 5.0f;									
			case UnitType.MeteoriteMedium:
				return 5.0f;									
			case UnitType.MeteoriteBig:
				return 5.0f;									
			// TNTMan also has an explicit 0 click force, while SpaceTntMan and WaterTntMan return
			// 5 and 50.
			case UnitType.TNTMan:
				return 0.0f;									
			case UnitType.SpaceSwordsman:
				return 5.0f;									
			case UnitType.SpacePistoler:
				return 5.0f;									
			case UnitType.SpaceRifleman:
				return 5.0f;									
			case UnitType.SpaceTntMan:
				return 5.0f;									
			case UnitType.WaterSwordsman:
				return 50.0f;									
			case UnitType.WaterPistoler:
				return 50.0f;									
			case UnitType.WaterRifleman:
				return 50.0f;									
			case UnitType.WaterTntMan:
				return 50.0f;									
			case UnitType.SpaceZeppelin:
				return 5.0f;									
			case UnitType.SpaceMissile:
				return 5.0f;									
			case UnitType.MeteoriteBoss:
				return 5.0f;									
			case UnitType.Tesla:
				return 5.0f;									
			// Unlisted types are logged and get 0, the same value several listed types return on
			// purpose.
			default:									
				Debug.LogError("Click force Dont Setted to "+unitType);
				return 0.0f;                  
		}
	}
	
	/// <summary>
	/// Returns a fixed swipe force per unit type, independent of level. Most city units give 50,
	/// vehicles and ships 100, and space units 20 or 25. No listed case returns 0, so a 0 result
	/// here always comes from the default branch. For example, Cow falls through, is logged and
	/// gets 0.
	/// </summary>
	public float GetSwipeForce(UnitType unitType)
	{
		switch(unitType)
		{
			case UnitType.Pistoler:				
				return 50.0f;		
			case UnitType.Rifleman:							
				return 50.0f;					
			case UnitType.HeavyTank:		
				return 50.0f;									
			case UnitType.Zeppelin:									
				return 50.0f;			
			case UnitType.Swordsman:					
				return 50.0f;					
			case UnitType.Biker:										
				return 50.0f;			
			case UnitType.Katyusha:							
				return 50.0f;				
			case UnitType.Sniper:								
				return 50.0f;				
			case UnitType.Pygmy:									
				return 50.0f;			
			case UnitType.PygmyDemon:									
				return 50.0f;			
			case UnitType.Dino:									
				return 50.0f;			
			case UnitType.Crab:									
				return 50.0f;			
			case UnitType.CrabSmall:									
				return 50.0f;			
			case UnitType.PygmyGod:									
				return 50.0f;			
			case UnitType.Wolf:									
				return 50.0f;			
			case UnitType.Rider:									
				return 50.0f;			
			case UnitType.LightTank:									
				return 100.0f;			
			case UnitType.Submarine:									
				return 100.0f;			
			case UnitType.SubmarineBoss:									
				return 100.0f;			
			case UnitType.SmallShip:									
				return 100.0f;			
			case UnitType.BigShip:									
				return 100.0f;			
			case UnitType.Plane:									
				return 100.0f;			
			case UnitType.Copter:							
				return 50.0f;					
			case UnitType.HeavyCopter:							
				return 50.0f;					
			case UnitType.Bee:							
				return 7.0f;					
			case UnitType.Piranha:							
				return 7.0f;					
			// Missle, Torpede and KatyushaRocket get 5 here, although their click force is 0.
			case UnitType.Missle:			
				return 5.0f;
			case UnitType.Torpede:			
				return 5.0f;
			case UnitType.KatyushaRocket:			
				return 5.0f;
			case UnitType.TNTMan:							
				return 50.0f;					
			case UnitType.Stone:							
				return 20.0f;					
			case UnitType.Trindun:							
				return 50.0f;					
			case UnitType.WaterTrindun:							
				return 50.0f;					
			case UnitType.SpaceShip:							
				return 25.0f;						
			case UnitType.MeteoriteSmall:							
				return 25.0f;						
			case UnitType.MeteoriteMedium:							
				return 25.0f;						
			case UnitType.MeteoriteBig:							
				return 25.0f;						
			case UnitType.SpaceSwordsman:							
				return 25.0f;						
			case UnitType.SpacePistoler:							
				return 25.0f;						
			case UnitType.SpaceRifleman:							
				return 25.0f;						
			case UnitType.SpaceTntMan:							
				return 25.0f;						
			case UnitType.WaterSwordsman:							
				return 50.0f;						
			case UnitType.WaterPistoler:							
				return 50.0f;						
			case UnitType.WaterRifleman:							
				return 50.0f;						
			case UnitType.WaterTntMan:							
				return 50.0f;						
			case UnitType.SpaceZeppelin:							
				return 25.0f;						
			case UnitType.SpaceMissile:							
				return 20.0f;						
			case UnitType.MeteoriteBoss:							
				return 20.0f;						
			case UnitType.Tesla:							
				return 20.0f;						
			// Types with no case, including all three cow types and SpaceTrindun, are logged and
			// get 0.
			default:									
				Debug.LogError("Swipe force Dont Setted to "+unitType);				
				return 0.0f;                  
		}
	}
	
}
