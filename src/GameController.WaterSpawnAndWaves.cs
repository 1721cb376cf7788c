using System.Collections.Generic;
using Assets.Scripts.Phys;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using System.Collections;
using DefaultNamespace;
using System;
using Adjust = DefaultNamespace.Adjust;

public partial class GameController : MonoBehaviour, IGoogleAnalytics
{
    /// <summary>
    /// Creates the prefab for one water-world unit, sets its stats and magic flag, and registers it
    /// under UnitId in its type map, CreatedObjects and _spawnedUnits. Each cast throws if the
    /// prefab's first child carries a different UnitControl subtype.
    /// </summary>
    private void SpawnWaterUnitOnScene(UnitType unitType, Stats stats, bool isMagic, bool isLeft, bool isUp,
        bool hasHelmet)
    {
        var path = "Units/";
        GameObject untitGo = null;
        UnitControl unitControl = null;
        switch (unitType)
        {
            case UnitType.Plane:
                untitGo = CreateGameObject_phys(path + "planer", UnitType.Plane.ToString());
                // Air units hang under NotToShake and water and ground units under ToShake. The
                // choice of parent decides which of those two roots moves them.
                untitGo.transform.parent = NotToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _planers.Add(UnitId, (BomberPlaner) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;
            case UnitType.HeavyCopter:
                untitGo = CreateGameObject_phys(path + "HeavyCopter",
                    UnitType.HeavyCopter.ToString());
                untitGo.transform.parent = NotToShake.transform;
                unitControl =
                    (untitGo.transform.GetChild(0)).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                HeavyCopters.Add(UnitId, (HeavyCopter) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;

            case UnitType.Missle:
                untitGo = CreateGameObject_phys(path + "missile", UnitType.Missle.ToString());
                untitGo.transform.parent = NotToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _missiles.Add(UnitId, (Missile) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;
            case UnitType.WaterPistoler:
                untitGo = CreateGameObject_phys(path + "WaterPistoler",
                    UnitType.WaterPistoler.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _waterPistolers.Add(UnitId, (WaterPistoler) unitControl);
                // Only the infantry types pass hasHelmet through to init_gc. Vehicles always pass
                // false.
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet, false);
                break;
            case UnitType.WaterRifleman:
                untitGo = CreateGameObject_phys(path + "WaterRifleman",
                    UnitType.WaterRifleman.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _waterRiflemans.Add(UnitId, (WaterRifleman) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet, false);
                break;
            case UnitType.WaterSwordsman:
                untitGo = CreateGameObject_phys(path + "WaterSwordsman",
                    UnitType.WaterSwordsman.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _waterSwordsmans.Add(UnitId, (WaterSwordsman) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet, false);
                break;
            case UnitType.WaterTntMan:
                untitGo = CreateGameObject_phys(path + "WaterTntMan",
                    UnitType.WaterTntMan.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _waterTntMans.Add(UnitId, (WaterTntMan) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet, false);
                break;
            case UnitType.Submarine:
                untitGo = CreateGameObject_phys(path + "Submarine",
                    UnitType.Submarine.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _submarines.Add(UnitId, (Submarine) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;
            case UnitType.SubmarineBoss:
                untitGo = CreateGameObject_phys(path + "SubmarineBoss",
                    UnitType.SubmarineBoss.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _submarineBosses.Add(UnitId, (SubmarineBoss) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;
            case UnitType.SmallShip:
                untitGo = CreateGameObject_phys(path + "SmallShip",
                    UnitType.SmallShip.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _smallShips.Add(UnitId, (SmallShip) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;
            case UnitType.BigShip:
                untitGo = CreateGameObject_phys(path + "BigShip",
                    UnitType.BigShip.ToString());
                untitGo.transform.parent = ToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitIsMagic = isMagic;
                _bigShips.Add(UnitId, (BigShip) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                break;
            case UnitType.Piranha:
                var wave = (WaterWave) Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
                // Random.Range with int arguments excludes the upper bound. A range of (3, 6)
                // yields 3, 4 or 5, and equal bounds yield that bound.
                var piranhasCount = UnityEngine.Random.Range((int) wave.PiranhaTroopCount.x, (int) wave.PiranhaTroopCount.y);
                // A zero or negative count would leave an empty troop, so it is logged and raised
                // to one piranha.
                if (piranhasCount <= 0)
                {
                    Debug.LogError("Piranhas count in piranha troop = 0 in wave № " + Waves.CurrentUsedWaveId);
                    piranhasCount = 1;
                }

                untitGo = CreateGameObject_phys(path + "PiranhaTroop",
                    UnitType.Piranha.ToString() + "Troop");
                untitGo.transform.parent = NotToShake.transform;
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.transform.parent = untitGo.transform;
                // The troop is keyed at UnitId + 1000 so it does not clash with its piranhas' keys
                // in _spawnedUnits. For example, with UnitId 50 and three piranhas, the piranhas
                // take 50, 51 and 52 and the troop takes 1050.
                int currentId = UnitId + 1000;
                // The troop counts once toward spawnedCount. Its piranhas never add to it, because
                // this branch returns before the shared count step at the end.
                spawnedCount++;
                _piranhaTroops.Add(currentId, (PiranhaTroop) unitControl);
                _spawnedUnits.Add(currentId, unitControl);
                for (var i = 0; i < piranhasCount; i++)
                {
                    untitGo = CreateGameObject_phys(path + "Piranha",
                        UnitType.Piranha.ToString());
                    var piranhaUnit = untitGo.GetComponent<UnitControl>();
                    CheckThatIsNeedToAttackGoopalo(unitControl);
                    piranhaUnit.transform.parent = unitControl.transform;
                    _spawnedUnits.Add(UnitId, piranhaUnit);
                    piranhaUnit.Stats = stats;
                    _piranhas.Add(UnitId, (Piranha) piranhaUnit);
                    piranhaUnit.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
                    CreatedObjects.Add(UnitId, piranhaUnit.gameObject);
                    // Each piranha takes the current UnitId and then advances it, so UnitId ends
                    // one past the last piranha.
                    UnitId++;
                }

                // The troop is initialised only after its piranhas exist, using the offset key
                // rather than UnitId, which the loop has already moved past the last piranha.
                unitControl.init_gc(this, currentId, waypoints, true, false);
                // Returning here skips the shared registration below. The troop is never added to
                // CreatedObjects, and its piranhas were registered inside the loop.
                return;
            case UnitType.WaterCow:
                untitGo = CreateGameObject_phys(path + "WaterCow",
                    UnitType.WaterCow.ToString());
                unitControl = untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                unitControl.UnitParent = untitGo;
                unitControl.EnemyType = EnemyType.Civilian;
                _cows.Add(UnitId, (Cow) unitControl);
                unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);

                break;
            case UnitType.WaterTrindun:
                // Only one water trindun may exist at a time. A second request returns before
                // anything is created, so nothing is registered or counted.
                if (_waterTrinduns.Count > 0)
                {
                    return;
                }
                untitGo = CreateGameObject_phys(path + "WaterTrindun",
                    UnitType.WaterTrindun.ToString());
                unitControl =
                    untitGo.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                unitControl.Stats = stats;
                untitGo.transform.position = new Vector3(-40f, 1f, 1f);
                _waterTrinduns.Add(UnitId, (WaterTrindun) unitControl);
                // The id is copied now because the callback runs after the invite animation ends,
                // and UnitId may have changed by then.
                var _currentId = UnitId;
                unitControl.EnemyType = EnemyType.Civilian;
                // init_gc is deferred until the invite animation completes, so the trindun is
                // registered below before it is initialised.
                TrindunInvite(isLeft, () =>
                {
                    unitControl.init_gc(this, _currentId, waypoints, isLeft, isUp, true, false, false);
                });
                break;
            default:
                Debug.LogError(unitType + " is Unexpected in this swicth");
                break;
        }

        // Only the default branch reaches this point with untitGo null. A missing prefab in any
        // other branch would already have thrown when its transform was used.
        if (untitGo == null)
        {
            return;
        }

        // Dictionary.Add throws if UnitId is already a key, so every spawn needs a UnitId not yet
        // in CreatedObjects or _spawnedUnits.
        CreatedObjects.Add(UnitId, untitGo);
        _spawnedUnits.Add(UnitId, unitControl);
        // Civilians such as cows and the trindun are tracked but do not add to spawnedCount.
        if (unitControl.EnemyType != EnemyType.Civilian)
        {
            spawnedCount++;
        }
    }

    /// <summary>
    /// Spawns a helper object such as a torpedo or rocket. It gets a fresh id and a place in
    /// CreatedObjects, but stays out of _spawnedUnits and spawnedCount, so it never affects wave
    /// checks. Other names are created and registered only in CreatedObjects.
    /// </summary>
    public UnitControl SpawnNonCountableUnit(string unitType)
    {
        UnitId++;
        var go = CreateGameObject_phys("Units/" + unitType, unitType);
        var unit = go.transform.GetChild(0).gameObject.GetComponent<UnitControl>();
        unit.SetBaseValue(this, UnitId);
        switch (unitType)
        {
            case "Torpede":
                _torpedes.Add(UnitId, (Torpede) unit);
                break;
            case "KatyushaRocket":
                _katyushaRockets.Add(UnitId, (KatyushaRocket) unit);
                break;
        }

        go.transform.parent = NotToShake.transform;
        CreatedObjects.Add(UnitId, go);
        return unit;
    }

    /// <summary>
    /// Drops the Frezable and UnFrezable references when this controller is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Frezable = null;
        UnFrezable = null;
    }

    /// <summary>
    /// Spawns a unit from a known name, counts it toward spawnedCount, and parents Pygmy under
    /// ToShake and all others under NotToShake. An unknown name returns null after the object was
    /// instantiated, and UnitId stays advanced.
    /// </summary>
    public UnitControl Spawn_phys_Airborne(string unitType, Stats stats)
    {
        UnitId += 1;
        var go = CreateGameObject_phys("Units/" + unitType, unitType);
        var unitControl = go.transform.GetChild(0).gameObject.GetComponent<UnitControl>();

        unitControl.Stats = stats;
        switch (unitType)
        {
            case "Rifleman":
                _riflemans.Add(UnitId, (Rifleman) unitControl);
                break;
            case "pistoler":
                _pistolers.Add(UnitId, (Pistoler) unitControl);
                break;
            case "tntMan":
                _tntMans.Add(UnitId, (TntMan) unitControl);
                break;
            case "swordsman":
                _swordsmans.Add(UnitId, (Swordsman) unitControl);
                break;
            case "WaterRifleman":
                _waterRiflemans.Add(UnitId, (WaterRifleman) unitControl);
                break;
            case "WaterPistoler":
                _waterPistolers.Add(UnitId, (WaterPistoler) unitControl);
                break;
            case "WaterTntMan":
                _waterTntMans.Add(UnitId, (WaterTntMan) unitControl);
                break;
            case "WaterSwordsman":
                _waterSwordsmans.Add(UnitId, (WaterSwordsman) unitControl);
                break;
            case "MeteoriteSmall":
                _meteoritesSmall.Add(UnitId, (MeteoriteSmall) unitControl);
                break;      
            case "MeteoriteMedium":
                _meteoritesMedium.Add(UnitId, (MeteoriteMedium) unitControl);
                break;
            case "Pygmy":
                _pygmis.Add(UnitId, (Pygmy) unitControl);
                break;
            default:
                Debug.Log(unitType + " is Unexpected");
                return null;
        }

        unitControl.init_gc(this, UnitId, waypoints, false, false);

        if (unitType == "Pygmy")
        {
            go.transform.parent = ToShake.transform;
        }
        else
        {
            go.transform.parent = NotToShake.transform;
        }

        unitControl.UnitParent = go;
        CreatedObjects.Add(UnitId, go);
        _spawnedUnits.Add(UnitId, unitControl);
        spawnedCount += 1;

        return unitControl;
    }

    private void TrindunInvite(bool isLeft, Action OnComplite)
    {
        if (isLeft)
        {
            CurrentTrindunInvite = TrindunInviteLeftAnim.transform;
        }
        else
        {
            CurrentTrindunInvite = TrindunInviteRightAnim.transform;
        }

        CurrentTrindunInvite.gameObject.SetActive(true);
        // Child 0 is the space-world variant and child 1 is the water-world variant. City and None
        // show only the parent.
        switch (_currentWorldType)
        {
            case WorldType.None:
                break;
            case WorldType.CityWorld:
                break;
            case WorldType.SpaceWorld:
                CurrentTrindunInvite.transform.GetChild(0).gameObject.SetActive(true);
                break;
            case WorldType.WaterWorld:
                CurrentTrindunInvite.transform.GetChild(1).gameObject.SetActive(true);
                break;
            default:
                break;
        }

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("TrindunIn"), false, 0f, float.MaxValue,
            float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        CurrentTrindunInvite.GetComponent<tk2dSpriteAnimator>().Play();
        // Assigning with "=" replaces any earlier handler, so only the most recent OnComplite
        // fires. The field CurrentTrindunInvite is read when the animation ends, not when it
        // starts.
        CurrentTrindunInvite.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) =>
        {
            // OnComplite runs before the invite is hidden, and both world children are switched
            // off whichever one was shown.
            OnComplite();
            CurrentTrindunInvite.gameObject.SetActive(false);
            CurrentTrindunInvite.transform.GetChild(0).gameObject.SetActive(false);
            CurrentTrindunInvite.transform.GetChild(1).gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Dictionary.Remove returns false for a missing key rather than throwing, so removing an id
    /// twice leaves the map unchanged.
    /// </summary>
    private void CheckContains<T>(Dictionary<int, T> dict, string name, int iD)
    {
        try
        {
            dict.Remove(iD);
        }
        catch
        {
            Debug.LogError(name + "  " + iD + "trying duplicate remove");
        }
    }

    /// <summary>
    /// Called when a unit leaves play. It always clears the shared maps, then the type map chosen
    /// by world and name. The name must match a case in that world's switch, or only the shared
    /// maps are cleared.
    /// </summary>
    public void RemoveFromCreatedUnitsCollection(string unitName, int iD)
    {
        CheckContains(CreatedObjects, unitName, iD);
        CheckContains(_spawnedUnits, unitName, iD);
        switch (_currentWorldType)
        {
            case WorldType.CityWorld:
                RemoveClassicUnitsFromCollection(unitName, iD);
                break;
            case WorldType.SpaceWorld:
                RemoveSpaceUnitsFromCollection(unitName, iD);
                break;
            case WorldType.WaterWorld:
                RemoveWaterUnitsFromCollection(unitName, iD);
                break;
            default:
                Debug.LogError("For Current " + _currentWorldType + " RemoveFromCreatedUnitsCollection Did`t Setted");
                break;
        }

        // Every removal restarts the wave check, which can spawn the next wave right away.
        UnitDied = true;
        SpawnNextWave();
    }

    private void RemoveClassicUnitsFromCollection(string unitName, int iD)
    {
        switch (unitName)
        {
            case "pistoler":
                CheckContains(_pistolers, unitName, iD);
                break;
            case "Rifleman":
                CheckContains(_riflemans, unitName, iD);
                break;
            case "tntMan":
                CheckContains(_tntMans, unitName, iD);
                break;
            case "lightTank":
                CheckContains(_lightTanks, unitName, iD);
                break;
            case "HeavyTank":
                CheckContains(_heavyTanks, unitName, iD);
                break;
            case "Zeppelin":
                CheckContains(_zeppelins, unitName, iD);
                break;
            case "horse":
                CheckContains(_horses, unitName, iD);
                break;
            case "Biker":
                CheckContains(_bikers, unitName, iD);
                break;
            case "Sniper":
                CheckContains(_snipers, unitName, iD);
                break;
            case "Dino":
                CheckContains(_dinos, unitName, iD);
                break;
            case "PygmyGod":
                CheckContains(_pygmyGods, unitName, iD);
                break;
            case "Pygmy":
                CheckContains(_pygmis, unitName, iD);
                break;
            case "PygmyDemon":
                CheckContains(_pygmyDemons, unitName, iD);
                break;
            case "Katyusha":
                CheckContains(_katyushas, unitName, iD);
                break;
            case "Crab":
                CheckContains(_crabs, unitName, iD);
                break;
            case "CrabSmall":
                CheckContains(_crabSmall, unitName, iD);
                break;

            case "swordsman":
                try
                {
                    // A mounted swordsman is moved into _horses under the same id before it leaves
                    // _swordsmans. The exception from a missing id or an id already in _horses is
                    // swallowed.
                    if (_swordsmans[iD].withHorse)
                    {
                        _horses.Add(iD, _swordsmans[iD]);
                    }
                }
                catch
                {
                }

                CheckContains(_swordsmans, unitName, iD);
                break;
            case "Wolf":
                CheckContains(_wolves, unitName, iD);
                break;
            case "copter":
                CheckContains(_copters, unitName, iD);
                break;
            case "HeavyCopter":
                CheckContains(HeavyCopters, unitName, iD);
                break;
            case "missile":
                CheckContains(_missiles, unitName, iD);
                break;
            case "planer":
                CheckContains(_planers, unitName, iD);
                break;
            case "trindun":
                CheckContains(_trinduns, unitName, iD);
                break;
            case "Cow":
                CheckContains(_cows, unitName, iD);
                break;
            case "Bee":
                CheckContains(_bees, unitName, iD);
                break;
            case "BeesTroop":
                CheckContains(_beesTroops, unitName, iD);
                break;
            case "KatyushaRocket":
                CheckContains(_katyushaRockets, unitName, iD);
                break;
            default:
                Debug.LogError(unitName + " is Unexpected name");
                break;
        }
    }

    private void RemoveSpaceUnitsFromCollection(string unitName, int iD)
    {
        switch (unitName)
        {
            case "SpaceShip":
                CheckContains(_spaceShips, unitName, iD);
                break;
            case "MeteoriteSmall":
                CheckContains(_meteoritesSmall, unitName, iD);
                break;
            case "MeteoriteMedium":
                CheckContains(_meteoritesMedium, unitName, iD);
                break;
            case "MeteoriteBig":
                CheckContains(_meteoritesBig, unitName, iD);
                break;
            case "MeteoriteBoss":
                CheckContains(_meteoriteBosses, unitName, iD);
                break;
            case "Tesla":
                Debug.Log("now we are remove this tesla");
                CheckContains(_teslas, unitName, iD);
                break;
            case "SpaceSwordsman":
                CheckContains(_SpaceSwordsmans, unitName, iD);
                break;
            case "SpacePistoler":
                CheckContains(_SpacePistolers, unitName, iD);
                break;
            case "SpaceRifleman":
                CheckContains(_SpaceRiflemans, unitName, iD);
                break;
            case "SpaceTntMan":
                CheckContains(_SpaceTntMans, unitName, iD);
                break;
            case "SpaceZeppelin":
                CheckContains(_spaceZeppelins, unitName, iD);
                break;
            case "Cow":
                CheckContains(_cows, unitName, iD);
                break;
            case "SpaceTrindun":
                CheckContains(_spaceTrinduns, unitName, iD);
                break;
            case "SpaceMissile":
                CheckContains(_spaceMissile, unitName, iD);
                break;
            default:
                Debug.LogError(unitName + " is Unexpactable");
                break;
        }
    }

    private void RemoveWaterUnitsFromCollection(string unitName, int iD)
    {
        switch (unitName)
        {
            case "swordsman":
                CheckContains(_swordsmans, unitName, iD);
                break;
            case "Piranha":
                CheckContains(_piranhas, unitName, iD);
                break;
            case "Torpede":
                CheckContains(_torpedes, unitName, iD);
                break;
            case "Submarine":
                CheckContains(_submarines, unitName, iD);
                break;
            case "SmallShip":
                CheckContains(_smallShips, unitName, iD);
                break;
            case "BigShip":
                CheckContains(_bigShips, unitName, iD);
                break;
            case "SubmarineBoss":
                CheckContains(_submarineBosses, unitName, iD);
                break;
            case "PiranhaTroop":
                CheckContains(_piranhaTroops, unitName, iD);
                break;
            case "WaterSwordsman":
                CheckContains(_waterSwordsmans, unitName, iD);
                break;
            case "WaterPistoler":
                CheckContains(_waterPistolers, unitName, iD);
                break;
            case "WaterRifleman":
                CheckContains(_waterRiflemans, unitName, iD);
                break;
            case "WaterTntMan":
                CheckContains(_waterTntMans, unitName, iD);
                break;
            case "HeavyCopter":
                CheckContains(HeavyCopters, unitName, iD);
                break;
            case "missile":
                CheckContains(_missiles, unitName, iD);
                break;
            case "planer":
                CheckContains(_planers, unitName, iD);
                break;
            case "Cow":
                CheckContains(_cows, unitName, iD);
                break;
            case "WaterTrindun":
                CheckContains(_waterTrinduns, unitName, iD);
                break;
        }
    }

    /// <summary>
    /// Stops any running check loop first so that only one polling coroutine is alive at a time.
    /// </summary>
    private void SpawnNextWave()
    {
        if (_spawnCorutine != null)
        {
            StopCoroutine(_spawnCorutine);
        }

        _spawnCorutine = StartCoroutine(SpawnNextWaveIEnumerator());
    }

    /// <summary>
    /// Checks once per second whether the next wave may spawn. It restarts itself and stores the
    /// handle so that SpawnNextWave can stop it. The loop ends only when roundFinished is true at
    /// the start of a pass.
    /// </summary>
    private IEnumerator SpawnNextWaveIEnumerator()
    {
        if (roundFinished) yield break;
        if (!spawn)
        {
            yield return new WaitUntil(() => spawn);
        }
        bool checkResult;
        switch (_playerData.CurrentGameMode)
        {
            case GameModeType.SurvivalMode:
                // Survival and time modes spawn when the map check passes or their counter reaches
                // zero. Story mode needs the check to pass and NeedToKill to be nonzero.
                checkResult = CheckAgressiveUnits() || ReverseCounter == 0;
                break;
            case GameModeType.StoryMode:
                checkResult = CheckAgressiveUnits() && NeedToKill != 0;
                break;
            case GameModeType.TimeMode:
                checkResult = CheckAgressiveUnits() || TimeModeEnemyCounter == 0;
                break;
            default:
                Debug.LogError(_playerData.CurrentGameMode + " is unexpacted");
                checkResult = false;
                break;
        }

        if (checkResult)
        {
            _gameModeController.SpawnNextWave();
        }
        yield return new WaitForSeconds(1);
        _spawnCorutine = StartCoroutine(SpawnNextWaveIEnumerator());
    }

    /// <summary>
    /// Returns true when every unit on the map is one of the listed aggressive types and the mode's
    /// counter still exceeds their number. For example, 2 wolves on a map of 2 units with
    /// ReverseCounter 5 gives 0 &lt;= 0 and 3 &gt; 0, so the result is true.
    /// </summary>
    private bool CheckAgressiveUnits()
    {
        bool result;
        int aggressiveUnits = 0;
        if (_bees.Count != 0)
        {
            aggressiveUnits += _bees.Count;
        }

        if (_wolves.Count != 0)
        {
            aggressiveUnits += _wolves.Count;
        }

        if (_heavyTanks.Count != 0)
        {
            aggressiveUnits += _heavyTanks.Count;
        }

        if (_zeppelins.Count != 0)
        {
            aggressiveUnits += _zeppelins.Count;
        }

        if (_spaceShips.Count != 0)
        {
            aggressiveUnits += _spaceShips.Count;
        }

        if (_spaceZeppelins.Count != 0)
        {
            aggressiveUnits += _spaceZeppelins.Count;
        }

        switch (_playerData.CurrentGameMode)
        {
            case GameModeType.SurvivalMode:
                result = GetUnitsCountOnMap() - aggressiveUnits <= 0 && ReverseCounter - aggressiveUnits > 0;
                break;
            case GameModeType.StoryMode:
                result = GetUnitsCountOnMap() - aggressiveUnits <= 0 && NeedToKill - aggressiveUnits > 0;
                break;
            case GameModeType.TimeMode:
                result = GetUnitsCountOnMap() - aggressiveUnits <= 0 && TimeModeEnemyCounter - aggressiveUnits > 0;
                break;
            default:
                Debug.LogError(_playerData.CurrentGameMode + " is unexpacted");
                return false;
        }

        return result;
    }

    /// <summary>
    /// Shows at most one tutorial per run, each once ever, keyed in ObscuredPrefs and tied to
    /// levels 1, 2 and 3. SimpleTutorialComplite is set only when all three keys already exist.
    /// </summary>
    private IEnumerator BaseTutorial()
    {
        WaitForSeconds waitForSeconds = new WaitForSeconds(2.5f);
        if (!ObscuredPrefs.HasKey("TapTutorial") && _playerData.CurrentLevel.LevelNumber == 1)
        {
            yield return waitForSeconds;
            CommandInvoker invoker = new CommandInvoker();
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
            ICommand command = new TapTutorialCmd(receiver);
            invoker.SetCommand(command);
            invoker.Run();
            ObscuredPrefs.SetBool("TapTutorial", true);
            yield break;
        }

        if (!ObscuredPrefs.HasKey("SwipeTutorial") && _playerData.CurrentLevel.LevelNumber == 2)
        {
            yield return waitForSeconds;
            CommandInvoker invoker = new CommandInvoker();
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
            ICommand command = new SwipeTutorialCmd(receiver);
            invoker.SetCommand(command);
            invoker.Run();
            ObscuredPrefs.SetBool("SwipeTutorial", true);
            yield break;
        }

        // While the capture key is missing, this exits on every level, so the completion flag
        // below waits until level 3 has shown it.
        if (!ObscuredPrefs.HasKey("CaptureTutorial"))
        {
            if (_playerData.CurrentLevel.LevelNumber == 3)
            {
                yield return waitForSeconds;
                CommandInvoker invoker = new CommandInvoker();
                TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
                ICommand command = new CaptureTutorialCmd(receiver);
                invoker.SetCommand(command);
                invoker.Run();
                ObscuredPrefs.SetBool("CaptureTutorial", true);
            }

            yield break;
        }

        _playerData.SimpleTutorialComplite = true;
    }

    public GameObject CreateGameObject_phys(string Path)
    {
        return CreateGameObject_phys(Path, Path);
    }

    /// <summary>
    /// Returns null when no resource exists at path. The name is overwritten so that the instance
    /// does not keep Unity's "(Clone)" suffix.
    /// </summary>
    public GameObject CreateGameObject_phys(string path, string name)
    {
        GameObject go = null;
        if (Resources.Load(path) != null)
        {
            go = Instantiate(Resources.Load(path)) as GameObject;
            go.name = name;
        }

        return go;
    }

    /// <summary>
    /// An unknown world returns 99999 so that any threshold compared against it reads as too
    /// complex.
    /// </summary>
    public float GetUnitsComplexity()
    {
        switch (_currentWorldType)
        {
            case WorldType.CityWorld:
                return GetClassicUnitsComplexity();
            case WorldType.SpaceWorld:
                return GetSpaceUnitsComplecsity();
            case WorldType.WaterWorld:
                return GetWaterUnitsComplecsity();
            default:
                Debug.LogError("For " + _currentWorldType + " UnitsComplexity Did`t setted");
                return 99999f;
        }
    }

    private float GetClassicUnitsComplexity()
    {
        float complexity = 0;
        complexity += _pistolers.Count * 1f;
        complexity += _riflemans.Count * 1f;
        complexity += _swordsmans.Count * 1f;
        complexity += _wolves.Count * 1f;
        complexity += _tntMans.Count * 1f;
        complexity += _lightTanks.Count * 1f;
        complexity += _heavyTanks.Count * 1f;
        complexity += _zeppelins.Count * 1f;
        // Trinduns weigh zero and never add to complexity.
        complexity += _trinduns.Count * 0f;
        complexity += _planers.Count * 1f;
        complexity += _copters.Count * 1f;
        complexity += HeavyCopters.Count * 1f;
        complexity += _missiles.Count * 1f;
        complexity += _beesTroops.Count * 1f;
        complexity += _bikers.Count * 1f;
        complexity += _snipers.Count * 1f;
        complexity += _dinos.Count * 1f;
        complexity += _pygmyGods.Count * 1f;
        complexity += _pygmis.Count * 1f;
        complexity += _pygmyDemons.Count * 1f;
        complexity += _katyushas.Count * 1f;
        complexity += _crabs.Count * 1f;
        complexity += _crabSmall.Count * 1f;
        return complexity;
    }

    private float GetSpaceUnitsComplecsity()
    {
        float complecsity = 0;
        complecsity += _spaceShips.Count * 1f;
        complecsity += _meteoritesSmall.Count * 1f;
        complecsity += _meteoritesMedium.Count * 1f;
        complecsity += _meteoritesBig.Count * 1f;
        complecsity += _SpaceSwordsmans.Count * 1f;
        complecsity += _SpacePistolers.Count * 1f;
        complecsity += _SpaceRiflemans.Count * 1f;
        complecsity += _SpaceTntMans.Count * 1f;
        complecsity += _spaceZeppelins.Count * 1f;
        complecsity += _teslas.Count * 1f;
        complecsity += _spaceTrinduns.Count * 0f;
        complecsity += _spaceMissile.Count * 1f;
        complecsity += _meteoriteBosses.Count * 1f;

        return complecsity;
    }
}
