/*
 * Resumes frozen enemies in each world type and runs the nuclear booster that hits every enemy on
 * screen. FreezEnd decrements a shared freeze counter. Only when the counter reaches zero does it
 * lift the freeze mask, restart enemies, re-enable the clock button and restart the time-mode
 * timer. UseNuclearSkill spends one charge and plays the hand animation. It then schedules Nuclear
 * after 0.65 and ReturnHandBack after the "Clock" clip length, using Unity's name-based Invoke.
 * Nuclear picks a per-world handler that calls UnitClicked on every enemy, keeping NuclearActive
 * true only for that pass.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Phys;
using DG.Tweening;
using DefaultNamespace;
using UnityEngine;
using Bee = Assets.Scripts.Phys.Bee;
using Piranha = Assets.Scripts.Phys.Piranha;
using Random = UnityEngine.Random;

public partial class GameController : MonoBehaviour, IGoogleAnalytics
{
	/// <summary>
	/// Resumes every unit in each city-world collection. Values are enumerated directly, so an
	/// UnFreez that added or removed entries in the same dictionary would throw during enumeration.
	/// </summary>
	private void StartClassicEnimes(bool withTrindun = false)
	{
		foreach (var pistoler in _pistolers.Values)
		{
			pistoler.UnFreez();
		}

		foreach (var rifleman in _riflemans.Values)
		{
			rifleman.UnFreez();
		}

		foreach (var tntman in _tntMans.Values)
		{
			tntman.UnFreez();
		}

		foreach (var horse in _horses.Values)
		{
			horse.UnFreez();
		}

		foreach (var swordsmans in _swordsmans.Values)
		{
			swordsmans.UnFreez();
		}
		
		foreach (var biker in _bikers.Values)
		{
			biker.UnFreez();
		}
			
		foreach (var sniper in _snipers.Values)
		{
			sniper.UnFreez();
		}

		foreach (var dino in _dinos.Values)
		{
			dino.UnFreez();
		}

		// _pygmyDemons is iterated with PygmyGod as the element type, so foreach casts each value
		// and every entry must be a PygmyGod.
		foreach (PygmyGod pygmy in _pygmyGods.Values)
		{
			pygmy.UnFreez();
		}

		foreach (PygmyGod pygmyDemon in _pygmyDemons.Values)
		{
			pygmyDemon.UnFreez();
		}

		foreach (Katyusha katyusha in _katyushas.Values)
		{
			katyusha.UnFreez();
		}

		foreach (Crab crab in _crabs.Values)
		{
			crab.UnFreez();
		}

		foreach (Crab crabL in _crabSmall.Values)
		{
			crabL.UnFreez();
		}

		foreach (var wolve in _wolves.Values)
		{
			wolve.UnFreez();
		}

		foreach (var lighttank in _lightTanks.Values)
		{
			lighttank.UnFreez();
		}

		foreach (var heavytank in _heavyTanks.Values)
		{
			heavytank.UnFreez();
		}

		foreach (var zeppelin in _zeppelins.Values)
		{
			zeppelin.UnFreez();
		}

		foreach (var copter in _copters.Values)
		{
			copter.UnFreez();
		}

		foreach (var copter in HeavyCopters.Values)
		{
			copter.UnFreez();
		}

		foreach (var missile in _missiles.Values)
		{
			missile.UnFreez();
		}

		foreach (var planer in _planers.Values)
		{
			planer.UnFreez();
		}

		foreach (var katyushaRocket in _katyushaRockets.Values)
		{
			katyushaRocket.UnFreez();
		}

		// Trinduns stay frozen unless the caller passes withTrindun, so they can be resumed
		// separately from the rest.
		if (withTrindun)
		{
			foreach (var trindun in _trinduns.Values)
			{
				trindun.UnFreez();
			}
		}

		foreach (var bee in _bees.Values)
		{
			bee.UnFreez();
		}

		foreach (var beesTr in _beesTroops.Values)
		{
			beesTr.UnFreez();
		}
	}

	/// <summary>
	/// Restarts the space foreground's tk2d animators and sets each legacy Animation's default clip
	/// back to speed 1. It then resumes spawned units, holding back SpaceTrindun unless withTrindun
	/// is set.
	/// </summary>
	private void StartSpaceEnimes(bool withTrindun = false)
	{
		if (spawnEnvironment._spaceForground != null)
		{
			tk2dSpriteAnimator[] anims2 = spawnEnvironment._spaceForground.GetComponentsInChildren<tk2dSpriteAnimator>();
			foreach (var anim in anims2)
			{
				anim.Play();
			}

			Animation[] anims = spawnEnvironment._spaceForground.GetComponentsInChildren<Animation>();
			foreach (var anim in anims)
			{
				// Indexing by anim.clip.name reaches the state of the component's default clip, so
				// each Animation under the foreground needs a clip assigned.
				anim[anim.clip.name].speed = 1f;
			}
		}

		// Space enemies all live in the single _spawnedUnits dictionary, so one loop with a type
		// test replaces the per-type collections used in the city world.
		foreach (var unit in _spawnedUnits.Values)
		{
			if (unit is SpaceTrindun)
			{
				if (withTrindun)
					unit.UnFreez();
			}
			else
			{
				unit.UnFreez();
			}
		}
	}

	/// <summary>
	/// Water variant resumes the foreground animators with Resume rather than Play. It also resumes
	/// heavy copters, missiles and planers, which share their collections with the city world.
	/// </summary>
	private void StartWaterEnimes()
	{
		if (spawnEnvironment._spaceForground != null)
		{
			tk2dSpriteAnimator[] anims2 = spawnEnvironment._spaceForground.GetComponentsInChildren<tk2dSpriteAnimator>();
			foreach (var anim in anims2)
			{
				anim.Resume();
			}
		}

		foreach (var submarineBoss in _submarineBosses.Values)
		{
			submarineBoss.UnFreez();
		}

		foreach (var submarine in _submarines.Values)
		{
			submarine.UnFreez();
		}

		foreach (var smallShip in _smallShips.Values)
		{
			smallShip.UnFreez();
		}

		foreach (var bigShip in _bigShips.Values)
		{
			bigShip.UnFreez();
		}

		foreach (var piranha in _piranhas.Values)
		{
			piranha.UnFreez();
		}

		foreach (var torpede in _torpedes.Values)
		{
			torpede.UnFreez();
		}

		foreach (var piranhaTr in _piranhaTroops.Values)
		{
			piranhaTr.UnFreez();
		}

		foreach (var waterSwordsman in _waterSwordsmans.Values)
		{
			waterSwordsman.UnFreez();
		}

		foreach (var waterPistoler in _waterPistolers.Values)
		{
			waterPistoler.UnFreez();
		}

		foreach (var waterRifleman in _waterRiflemans.Values)
		{
			waterRifleman.UnFreez();
		}
		foreach (var waterTntMan in _waterTntMans.Values)
		{
			waterTntMan.UnFreez();
		}
		
		foreach (var copter in HeavyCopters.Values)
		{
			copter.UnFreez();
		}

		foreach (var missile in _missiles.Values)
		{
			missile.UnFreez();
		}

		foreach (var planer in _planers.Values)
		{
			planer.UnFreez();
		}
	}

	/// <summary>
	/// Freezes can overlap, so freezeCount decides when the last one has ended. With two active
	/// freezes, the first call takes the count from 2 to 1 and returns early; the second takes it
	/// to 0 and runs the restart steps below.
	/// </summary>
	public void FreezEnd(bool force = false)
	{
		freezeCount--;
		// Clamping keeps extra calls from leaving the counter negative, which would make the next
		// freeze end early.
		if (freezeCount < 0)
		{
			freezeCount = 0;
		}

		// force drops all outstanding freezes at once, whatever the count was.
		if (force)
		{
			freezeCount = 0;
		}

		if (freezeCount > 0)
			return;
		UIManager.Instance.FreezMaskOff();

		// Enemies are restarted only while the round is still running and Goopalo is alive.
		if (!roundFinished && _goopaloCurrentHealth > 0)
		{
			StartEnemies(false);
		}

		// The clock button comes back only if clock boosters remain, and it uses the spAttackDelay
		// cooldown.
		if (BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount > 0)
		{
			UIManager.Instance.ClockButtonOn(spAttackDelay);
		}

		// In time mode the round timer is started again with EndOfTimeMode as its callback.
		if (PlayerData.Instance.CurrentGameMode.Equals(GameModeType.TimeMode))
		{
			inGameTimer.StartTimer(EndOfTimeMode);
		}
	}

	/// <summary>
	/// Consumes one nuclear charge, animates the hand, and schedules the blast and the hand's
	/// return. Taps are blocked from here until ReturnHandBack runs.
	/// </summary>
	public void UseNuclearSkill()
	{
		if (GoopaloCurrentHealth <= 0)
			return;

		inSuper = true;
		CanTap = false;
		
		// Charges granted in supersFromBooster are spent before the booster inventory. When an
		// entry reaches 0, for example from 1 to 0, it is removed, so the next use falls through
		// to BoostersModel.
		if (supersFromBooster.ContainsKey("nuclear"))
		{
			supersFromBooster["nuclear"]--;
			if (supersFromBooster["nuclear"] <= 0)
			{
				supersFromBooster.Remove("nuclear");
			}
			Debug.Log("NUCLEAR FROM BOOSTER!");
		}
		else
		{
			BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurentBoosterCount--;
		}
		
		GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Booster")
			.SetEventAction("Used")
			.SetEventLabel("Nuclear"));

		// Stopping first makes Play restart the "Clock" clip from its beginning even if it is
		// already playing.
		goopAnim.Stop();
		goopAnim.Play("Clock");
		StartCoroutine(goopController.bodyTrigger.EnableAnimator());
		goopController.SetAnimOnHand(HandSpriteType.Close, false);
		goopController.PushHandForward();
		goopController.SetWeapon(WeaponType.Nuclear);

		// isActivatingNuclear marks the 0.65 gap between the tap and the blast; Nuclear clears it.
		isActivatingNuclear = true;
		Invoke("Nuclear", 0.65f);

		// Cancelling first leaves only one pending ReturnHandBack, timed to the end of the "Clock"
		// clip. Invoke finds methods by their string name, so renaming Nuclear or ReturnHandBack
		// stops these calls from finding them.
		CancelInvoke("ReturnHandBack");
		Invoke("ReturnHandBack", goopAnim["Clock"].length);
	}

	/// <summary>
	/// Ends the nuclear gesture: re-enables taps and restores the Mace while fury is active,
	/// otherwise no weapon.
	/// </summary>
	private void ReturnHandBack()
	{
		CanTap = true;
		goopController.ReturnHandBack();
		if (!BoosterFuryActivated)
		{
			goopController.SetWeapon(WeaponType.None);	
		}
		else
		{
			goopController.SetWeapon(WeaponType.Mace);	
		}
	}

	/// <summary>
	/// Sets spawn false, plays effects, then runs the current world's handler. NuclearActive is
	/// true only while that handler's UnitClicked calls run, so code reached from them can tell the
	/// damage came from the blast.
	/// </summary>
	private void Nuclear()
	{
		isActivatingNuclear = false;
		spawn = false;
		nuclearEffect.Play();
		Vibration.Vibrate(750);
		NuclearActive = true;

		SoundManager.PlaySFX("GroundHit02", false, 0f);

		// Unhandled world types only log an error; the effects, ground shake and NuclearEnd still
		// happen.
		switch (_currentWorldType)
		{
			case WorldType.CityWorld:
				NuclearClassicEnimies();
				break;
			case WorldType.SpaceWorld:
				SpaceNuclear();
				break;
			case WorldType.WaterWorld:
				WaterNuclear();
				break;
			default:
				Debug.LogError("For Current " + _currentWorldType + " Nuclear Did`t Setted");
				break;
		}

		NuclearActive = false;
		ShakeGround();
		NuclearEnd();
	}

	/// <summary>
	/// Instead of a world handler, this overload passes damage to OnNuclearUse subscribers. With no
	/// subscribers the blast effects play but no enemy is hit.
	/// </summary>
	private void Nuclear(int damage)
	{
		isActivatingNuclear = false;
		spawn = false;
		nuclearEffect.Play();
		Vibration.Vibrate(750);
		NuclearActive = true;

		SoundManager.PlaySFX("GroundHit02", false, 0f);

		if (OnNuclearUse != null)
			OnNuclearUse.Invoke(damage);

		NuclearActive = false;
		ShakeGround();
		NuclearEnd();
	}

	/// <summary>
	/// Hits each city collection with its own nuclear damage value. Keys are copied first so a unit
	/// that leaves its dictionary while being hit does not break the loop. Each later key is still
	/// looked up with the indexer and must be present.
	/// </summary>
	private void NuclearClassicEnimies()
	{
		var fullList = new List<int>(_pistolers.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_pistolers[key].UnitClicked(EnemyStats.InfantryNuclearDamage);
			}
		}

		fullList = new List<int>(_riflemans.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_riflemans[key].UnitClicked(EnemyStats.InfantryNuclearDamage);
			}
		}

		fullList = new List<int>(_tntMans.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				// The Unity bool check skips entries whose object has been destroyed. isNuclear is
				// set before the hit so the TNT man's reaction can see it.
				if (_tntMans[key])
				{
					_tntMans[key].isNuclear = true;
					_tntMans[key].UnitClicked(6);
				}
			}
		}

		// Light tanks, wolves, copters, rockets, planers and bees are hit with the argument-free
		// UnitClicked rather than a nuclear damage value.
		fullList = new List<int>(_lightTanks.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_lightTanks[key].UnitClicked();
			}
		}

		fullList = new List<int>(_heavyTanks.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_heavyTanks[key].UnitClicked(EnemyStats.Instance.HeavyTankNuclearDamage);
			}
		}

		fullList = new List<int>(_zeppelins.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_zeppelins[key].UnitClicked(EnemyStats.Instance.ZeppelinNuclearDamage);
			}
		}

		fullList = new List<int>(_swordsmans.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_swordsmans[key].UnitClicked(EnemyStats.InfantryNuclearDamage);
			}
		}

		fullList = new List<int>(_bikers.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_bikers[key].UnitClicked(EnemyStats.BikerNuclearDamage);
			}
		}

		fullList = new List<int>(_snipers.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_snipers[key].UnitClicked(EnemyStats.SniperNuclearDamage);
			}
		}

		fullList = new List<int>(_dinos.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_dinos[key].UnitClicked(EnemyStats.DinoNuclearDamage);
			}
		}
		
		fullList = new List<int>(_pygmyGods.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_pygmyGods[key].UnitClicked(EnemyStats.PygmyGodNuclearDamage);
			}
		}

		fullList = new List<int>(_pygmis.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_pygmis[key].UnitClicked(EnemyStats.PygmyNuclearDamage);
			}
		}

		fullList = new List<int>(_pygmyDemons.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				// Pygmy demons take a flat 3 rather than a value from EnemyStats.
				_pygmyDemons[key].UnitClicked(3);
			}
		}

		fullList = new List<int>(_katyushas.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_katyushas[key].UnitClicked(EnemyStats.KatyushaNuclearDamage);
			}
		}

		fullList = new List<int>(_crabs.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_crabs[key].UnitClicked(EnemyStats.CrabNuclearDamage);
			}
		}

		fullList = new List<int>(_crabSmall.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_crabSmall[key].UnitClicked(EnemyStats.CrabNuclearDamage);
			}
		}

		fullList = new List<int>(_wolves.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_wolves[key].UnitClicked();
			}
		}

		fullList = new List<int>(_copters.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_copters[key].UnitClicked();
			}
		}

		fullList = new List<int>(HeavyCopters.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				HeavyCopters[key].UnitClicked(EnemyStats.Instance.HeavyCopterNuclearDamage);
			}
		}

		fullList = new List<int>(_missiles.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				// Like TNT men, missiles are checked for destruction and flagged isNuclear before
				// being hit.
				if (_missiles[key])
				{
					_missiles[key].isNuclear = true;
					_missiles[key].UnitClicked();
				}
			}
		}

		fullList = new List<int>(_katyushaRockets.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				if (_katyushaRockets[key])
				{
					_katyushaRockets[key].UnitClicked();
				}
			}
		}

		fullList = new List<int>(_planers.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_planers[key].UnitClicked();
			}
		}

		fullList = new List<int>(_bees.Keys);
		if (fullList.Count > 0)
		{
			foreach (var key in fullList)
			{
				_bees[key].UnitClicked();
			}
		}
	}

	/// <summary>
	/// Spawned-unit variant with a caller-chosen damage; civilians are skipped. Branch order
	/// matters: TntMan and Missile are tested first, and any unit implementing IHealsDamage takes
	/// that branch even if it is also a Zeppelin, HeavyTank or HeavyCopter.
	/// </summary>
	private void NuclearClassicEnimies(int damage)
	{
		var list = new List<UnitControl>(_spawnedUnits.Values);

		foreach (var unit in list)
		{
			if (unit.EnemyType.Equals(EnemyType.Civilian))
				continue;

			if (unit is TntMan)
			{
				TntMan tntMan = (TntMan) unit;
				tntMan.isNuclear = true;
				tntMan.UnitClicked(6);
			}
			else if (unit is Missile)
			{
				Missile missile = (Missile)unit;
				missile.isNuclear = true;
				missile.UnitClicked();
			}else if (unit is IHealsDamage)
			{
				IHealsDamage iHealsDamage = (IHealsDamage) unit;
				iHealsDamage.UnitClicked(damage);
			}else if (unit is Zeppelin)
			{
				Zeppelin zeppelin = (Zeppelin) unit;
				zeppelin.UnitClicked(damage);
			}else if (unit is HeavyTank)
			{
				HeavyTank heavyTank = (HeavyTank) unit;
				heavyTank.UnitClicked(damage);
			}else if (unit is HeavyCopter)
			{
				HeavyCopter heavyCopter = (HeavyCopter) unit;
				heavyCopter.UnitClicked(damage);
			}
			else
			{
				unit.UnitClicked();
			}
		}
	}

	/// <summary>
	/// Space handler over _spawnedUnits, skipping civilians. TNT men and IHealsDamage units take a
	/// flat 6, zeppelins and Teslas take their EnemyStats nuclear values, and every other unit gets
	/// the argument-free hit.
	/// </summary>
	private void SpaceNuclear()
	{
		var list = new List<UnitControl>(_spawnedUnits.Values);

		foreach (var unit in list)
		{
			if (unit.EnemyType.Equals(EnemyType.Civilian))
				continue;

			if (unit is SpaceTntMan)
			{
				SpaceTntMan tntMan = (SpaceTntMan) unit;
				tntMan.isNuclear = true;
				tntMan.UnitClicked(6);
			}
			else if (unit is SpaceMissile)
			{
				SpaceMissile missile = (SpaceMissile) unit;
				missile.isNuclear = true;
				missile.UnitClicked();
			}
			else if (unit is IHealsDamage)
			{
				IHealsDamage iHealsDamage = (IHealsDamage) unit;
				iHealsDamage.UnitClicked(6);
			}
			else if (unit is SpaceZeppelin)
			{
				SpaceZeppelin zeppelin = (SpaceZeppelin) unit;
				zeppelin.UnitClicked(EnemyStats.SpaceZeppelinNuclearDamage);
			}
			else if (unit is Tesla)
			{
				Tesla tesla = (Tesla) unit;
				tesla.UnitClicked(EnemyStats.TeslaNuclearDamage);
			}
			else
			{
				unit.UnitClicked();
			}
		}
	}

	/// <summary>
	/// Same as the space handler, but using damage instead of the fixed values. There is no Tesla
	/// branch, so a Tesla takes whichever earlier branch it matches or the argument-free
	/// UnitClicked.
	/// </summary>
	private void SpaceNuclear(int damage)
	{
		var list = new List<UnitControl>(_spawnedUnits.Values);

		foreach (var unit in list)
		{
			if (unit.EnemyType.Equals(EnemyType.Civilian))
				continue;

			if (unit is SpaceTntMan)
			{
				SpaceTntMan tntMan = (SpaceTntMan) unit;
				tntMan.isNuclear = true;
				tntMan.UnitClicked(damage);
			}else if (unit is SpaceMissile)
			{
				SpaceMissile missile = (SpaceMissile) unit;
				missile.isNuclear = true;
				missile.UnitClicked();
			}else if (unit is IHealsDamage)
			{
				IHealsDamage iHealsDamage = (IHealsDamage) unit;
				iHealsDamage.UnitClicked(damage);
			}else if (unit is SpaceZeppelin)
			{
				SpaceZeppelin zeppelin = (SpaceZeppelin) unit;
				zeppelin.UnitClicked(damage);
			}
			else
			{
				unit.UnitClicked();
			}
		}
	}

	/// <summary>
	/// Water handler copies each collection's values before hitting them, so no key lookup is
	/// needed. It has no civilian check and passes nuclear damage only to bosses, big ships,
	/// infantry, TNT men and heavy copters.
	/// </summary>
	private void WaterNuclear()
	{
		var submarines = new List<Submarine>(_submarines.Values);
		foreach (var unit in submarines)
		{
			unit.UnitClicked();
		}

		var submarineBosses = new List<SubmarineBoss>(_submarineBosses.Values);
		foreach (var unit in submarineBosses)
		{
			unit.UnitClicked(EnemyStats.Instance.SubmarineBossNuclearDamage);
		}

		var smallShips = new List<SmallShip>(_smallShips.Values);
		foreach (var unit in smallShips)
		{
			unit.UnitClicked();
		}

		var bigShips = new List<BigShip>(_bigShips.Values);
		foreach (var unit in bigShips)
		{
			unit.UnitClicked(EnemyStats.Instance.BigShipNuclearDamage);
		}

		var piranhas = new List<Piranha>(_piranhas.Values);
		foreach (var unit in piranhas)
		{
			unit.UnitClicked();
		}

		var torpedes = new List<Torpede>(_torpedes.Values);
		foreach (var unit in torpedes)
		{
			unit.UnitClicked();
		}

		var waterSwordsmans = new List<WaterSwordsman>(_waterSwordsmans.Values);
		foreach (var unit in waterSwordsmans)
		{
			unit.UnitClicked(EnemyStats.InfantryNuclearDamage);
		}

		var waterPistolers = new List<WaterPistoler>(_waterPistolers.Values);
		foreach (var unit in waterPistolers)
		{
			unit.UnitClicked(EnemyStats.InfantryNuclearDamage);
		}

		var waterRiflemans = new List<WaterRifleman>(_waterRiflemans.Values);
		foreach (var unit in waterRiflemans)
		{
			unit.UnitClicked(EnemyStats.InfantryNuclearDamage);
		}

		var waterTntMans = new List<WaterTntMan>(_waterTntMans.Values);
		foreach (var unit in waterTntMans)
		{
			// Only TNT men and missiles are checked for destroyed objects and flagged isNuclear
			// before the hit.
			if (unit)
			{
				unit.isNuclear = true;
				unit.UnitClicked(6);
			}
		}

		var planers = new List<BomberPlaner>(_planers.Values);
		foreach (var unit in planers)
		{
			unit.UnitClicked();
		}
		
		var heavyCopters = new List<HeavyCopter>(HeavyCopters.Values);
		foreach (var unit in heavyCopters)
		{
			unit.UnitClicked(EnemyStats.Instance.HeavyCopterNuclearDamage);
		}
		
		var missiles = new List<Missile>(_missiles.Values);
		foreach (var unit in missiles)
		{
			if (unit)
			{
				unit.isNuclear = true;
				unit.UnitClicked();
			}
		}
	}
}
