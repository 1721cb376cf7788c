/*
 * Spawns classic and space units: each method loads a prefab from the Units/ resource folder,
 * takes the UnitControl on the prefab's first child, applies the given stats and flags, files the
 * unit in a per-type collection keyed by the shared UnitId counter, and calls init_gc to start it.
 * Both methods end by recording the root object in CreatedObjects and the unit in _spawnedUnits
 * under the same UnitId, and count only non-civilian units in spawnedCount. Ground units are
 * parented under ToShake, while air and space units go under NotToShake. For single units neither
 * method advances UnitId, so the caller has to supply a fresh id before each call; only bees
 * consume ids here. Trindun units postpone init_gc until an invite animation has finished.
 */
using System;
using System.Linq;
using Assets.Scripts.Phys;
using DefaultNamespace;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


public partial class GameController : MonoBehaviour, IGoogleAnalytics
{

    #region Spawn classic eenemies 




    /// <summary>
    /// Builds one classic unit of the requested type. Each branch follows the same order: create
    /// the prefab, parent it, fetch the controller, run the attack check, set Stats and
    /// UnitIsMagic, add it to the type collection, then call init_gc. Bees and Trinduns depart from
    /// this order. Afterwards the common tail registers the unit under the current UnitId. If no
    /// branch matches, obj stays null and the method returns without registering anything.
    /// </summary>
    private void SpawnClassicUnitOnScene(UnitType unitType, Stats stats,bool isMagic, bool isLeft, bool isUp,
        bool hasHelmet)
    {
        // Resource folder prefix; each branch appends its own prefab name, e.g. "Units/" +
        // "pistoler".
        string prefabPAth = "Units/";

        // Both stay null when unitType matches no branch. The null check on obj near the end
        // depends on this to skip registration.
        GameObject obj = null;
        UnitControl unitControl = null;
        if (unitType == UnitType.Pistoler)
        {
            // The second argument is the type's enum name, so a Pistoler spawn passes
            // "Units/pistoler" and "Pistoler".
            obj = CreateGameObject_phys(prefabPAth + "pistoler",UnitType.Pistoler.ToString());
            // The parent is chosen per type: infantry, vehicles and tanks go under ToShake, while
            // flying units are placed under NotToShake.
            obj.transform.parent = ToShake.transform;

            // The controller lives on the first child of the prefab root rather than on the root
            // itself. CreatedObjects stores the root, while the collections store this child's
            // component.
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            // Runs before Stats and init_gc are applied, so the check sees the controller in its
            // freshly loaded state.
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            // The cast throws InvalidCastException if the prefab's controller is not a Pistoler.
            // The unit is filed under UnitId before init_gc, so it is already listed while it
            // initialises.
            _pistolers.Add(UnitId, (Pistoler) unitControl);

           
                
            // init_gc comes last so the controller starts with its stats, magic flag and
            // collection entry already in place. The final two flags carry the spawn side and the
            // helmet choice through.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }
        else if (unitType == UnitType.Rifleman)
        {
            obj = CreateGameObject_phys(prefabPAth + "Rifleman",UnitType.Rifleman.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _riflemans.Add(UnitId, (Rifleman) unitControl);

           
                

            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.Wolf)
        {
            obj = CreateGameObject_phys(prefabPAth + "Wolf",UnitType.Wolf.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _wolves.Add(UnitId, (Wolf) unitControl);

           
                

            // Wolves ignore the hasHelmet argument and are always initialised with false.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false);
        }

        else if (unitType == UnitType.Swordsman)
        {
            obj = CreateGameObject_phys(prefabPAth + "swordsman",UnitType.Swordsman.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _swordsmans.Add(UnitId, (Swordsman) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.Biker)
        {
            obj = CreateGameObject_phys(prefabPAth + "Biker",UnitType.Biker.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _bikers.Add(UnitId, (Biker) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.Sniper)
        {
            obj = CreateGameObject_phys(prefabPAth + "Sniper",UnitType.Sniper.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _snipers.Add(UnitId, (Sniper) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.Dino)
        {
            obj = CreateGameObject_phys(prefabPAth + "Dino",UnitType.Dino.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _dinos.Add(UnitId, (Dino) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.PygmyGod)
        {
            obj = CreateGameObject_phys(prefabPAth + "PygmyGod",UnitType.PygmyGod.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _pygmyGods.Add(UnitId, (PygmyGod) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.Pygmy)
        {
            obj = CreateGameObject_phys(prefabPAth + "Pygmy",UnitType.Pygmy.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _pygmis.Add(UnitId, (Pygmy) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.PygmyDemon)
        {
            // Log-only marker for demon spawns; it has no effect on the spawn itself.
            Debug.Log("DEMON IS HERE");

            obj = CreateGameObject_phys(prefabPAth + "PygmyDemon",UnitType.PygmyDemon.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            // Demons have their own collection, but the controller is cast to PygmyGod, so the
            // demon prefab's controller has to be a PygmyGod or a subclass of it.
            _pygmyDemons.Add(UnitId, (PygmyGod) unitControl);

           
            // Unlike the plain Pygmy and PygmyGod branches, this call passes a third true flag.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet,true);
        }

        else if (unitType == UnitType.Katyusha)
        {
            obj = CreateGameObject_phys(prefabPAth + "Katyusha",UnitType.Katyusha.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _katyushas.Add(UnitId, (Katyusha) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.Crab)
        {
            obj = CreateGameObject_phys(prefabPAth + "Crab",UnitType.Crab.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _crabs.Add(UnitId, (Crab) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }

        else if (unitType == UnitType.CrabSmall)
        {
            obj = CreateGameObject_phys(prefabPAth + "CrabSmall",UnitType.CrabSmall.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            // Small crabs share the Crab controller type but go in their own collection, and, like
            // demons, their init_gc call passes an extra true.
            _crabSmall.Add(UnitId, (Crab) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet,true);
        }
        else if (unitType == UnitType.Rider)
        {
            // Riders use the "swordshorse" prefab yet are stored in _swordsmans, so both swordsmen
            // and riders live in that one collection.
            obj = CreateGameObject_phys(prefabPAth + "swordshorse",UnitType.Rider.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _swordsmans.Add(UnitId, (Swordsman) unitControl);

           
                

            // Riders pass false for the flag that every other branch sets to true, and they also
            // skip the helmet. After init_gc, the Swordsman-specific horse setup runs; if the
            // controller is not a Swordsman, the as-cast yields null and that call throws.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, false, false, false);
            (unitControl as Swordsman).initializeSwordsHorseControl();
        }
        else if (unitType == UnitType.TNTMan)
        {
            obj = CreateGameObject_phys(prefabPAth + "tntMan",UnitType.TNTMan.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _tntMans.Add(UnitId, (TntMan) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, hasHelmet);
        }
        else if (unitType == UnitType.LightTank)
        {
            obj = CreateGameObject_phys(prefabPAth + "lightTank",UnitType.LightTank.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _lightTanks.Add(UnitId, (LightTank) unitControl);

           
                
            // Tanks and air units wear no helmet; autoInitialize is passed so the call binds to the
            // overload that takes the spawn side.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.HeavyTank)
        {
            obj = CreateGameObject_phys(prefabPAth + "HeavyTank",UnitType.HeavyTank.ToString());
            obj.transform.parent = ToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _heavyTanks.Add(UnitId, (HeavyTank) unitControl);

           
                

            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.Zeppelin)
        {
            obj = CreateGameObject_phys(prefabPAth + "Zeppelin",UnitType.Zeppelin.ToString());
            // Zeppelins, planes, copters and missiles are parented under NotToShake rather than
            // ToShake.
            obj.transform.parent = NotToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _zeppelins.Add(UnitId, (Zeppelin) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.Plane)
        {
            obj = CreateGameObject_phys(prefabPAth + "planer",UnitType.Plane.ToString());
            obj.transform.parent = NotToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _planers.Add(UnitId, (BomberPlaner) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.Copter)
        {
            obj = CreateGameObject_phys(prefabPAth + "copter",UnitType.Copter.ToString());
            obj.transform.parent = NotToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _copters.Add(UnitId, (Copter) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.HeavyCopter)
        {
            obj = CreateGameObject_phys(prefabPAth + "HeavyCopter",UnitType.HeavyCopter.ToString());
            obj.transform.parent = NotToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            // Unlike its neighbours, this collection is reached through HeavyCopters instead of an
            // underscore-prefixed field.
            HeavyCopters.Add(UnitId, (HeavyCopter) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.Missle)
        {
            obj = CreateGameObject_phys(prefabPAth + "missile",UnitType.Missle.ToString());
            obj.transform.parent = NotToShake.transform;
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.Stats = (stats);

            unitControl.UnitIsMagic = (isMagic);

            _missiles.Add(UnitId, (Missile) unitControl);

           
                
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        else if (unitType == UnitType.Bee)
        {
            // The troop size comes from the wave currently in use. The cast throws if that wave is
            // not a ClassicWave.
            var originalWaveData = ((ClassicWave) Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId));
            // The integer overload of Random.Range excludes the upper bound, so BeesTroopCount (3,
            // 6) yields 3, 4 or 5 bees. The x and y components are truncated to int first.
            int randomCount = Random.Range((int) originalWaveData.BeesTroopCount.x, (int) originalWaveData.BeesTroopCount.y);
            // A range such as (0, 1) can only produce 0, and a reversed range can produce less.
            // Both are logged as errors and clamped to a single bee.
            if (randomCount <= 0)
            {
                Debug.LogError("Bees count in bees troop = 0 in wave № " + Waves.CurrentUsedWaveId);
                randomCount = 1;
            }

            // The troop object is named from the enum plus "Troop" and floats under NotToShake
            // like the other flying units.
            obj = CreateGameObject_phys(prefabPAth + "BeesTroop",UnitType.Bee + "Troop");
            obj.transform.parent = NotToShake.transform;

            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            CheckThatIsNeedToAttackGoopalo(unitControl);

            unitControl.transform.parent = obj.transform;

            // The troop takes an id 1000 above the current counter, which keeps it clear of the
            // bee ids that start at UnitId. With UnitId 10 and three bees, the troop is 1010 and
            // the bees are 10, 11 and 12.
            int troopId = UnitId + 1000;
            // The troop is counted once here. Individual bees never raise spawnedCount, and the
            // troop skips the common tail below.
            spawnedCount++;
            _beesTroops.Add(troopId, (BeesTroop) unitControl);
            _spawnedUnits.Add(troopId, unitControl);
            // Each bee gets its own UnitId and its own entries in _spawnedUnits, _bees and
            // CreatedObjects. The counter then advances by one, so after the loop UnitId points
            // past the last bee.
            for (int i = 0; i < randomCount; i++)
            {
                obj = CreateGameObject_phys(prefabPAth + "Bee",UnitType.Bee.ToString());
                // Bee prefabs carry their controller on the root object, not on a child as the
                // other prefabs do.
                UnitControl unitc = obj.GetComponent<UnitControl>();
                CheckThatIsNeedToAttackGoopalo(unitControl);
                
                // Each bee is parented under the troop's controller, so the bees follow the
                // troop's transform.
                unitc.transform.parent = unitControl.transform;
                _spawnedUnits.Add(UnitId, unitc);
                // Every bee in a troop receives the same Stats instance that was passed in.
                unitc.Stats = (stats);
                _bees.Add(UnitId, (Assets.Scripts.Phys.Bee) unitc);

                unitc.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
                CreatedObjects.Add(UnitId, unitc.gameObject);
                UnitId++;
            }
            // The troop starts under troopId with its side forced to true and up to false,
            // whatever isLeft and isUp were given. Only the bees receive the caller's sides.
            unitControl.init_gc(this, troopId, waypoints,true,false, true);
            // Returns early because the troop and its bees are already registered. Running the
            // common tail would add the troop's root again under the now-advanced UnitId.
            return;
        }
        else if (unitType == UnitType.Trindun)
        {
            // Only one Trindun may exist; while _trinduns holds any entry, further requests are
            // dropped without registering.
            if (_trinduns.Count > 0)
            {
                return;
            }

            // The Trindun is not parented under either container and skips the attack check and
            // the magic flag.
            obj = CreateGameObject_phys(prefabPAth + "trindun",UnitType.Trindun.ToString());
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            unitControl.Stats =(stats);
           // Parks the Trindun at x = -40 until its deferred init_gc runs.
           obj.transform.position = new Vector3(-40, 1, 1);

            _trinduns.Add(UnitId, (Trindun) unitControl);
            

            // The side decides which invite animation plays, left or right.
            if (isLeft)
            {
                this.CurrentTrindunInvite = TrindunInviteLeftAnim.transform;
            }
            else
            {
                this.CurrentTrindunInvite = TrindunInviteRightAnim.transform;
            }

            CurrentTrindunInvite.gameObject.SetActive(true);
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("TrindunIn"));
            // The invite's animation is restarted each time a Trindun arrives.
            CurrentTrindunInvite.GetComponent<tk2dSpriteAnimator>().Play();

            // UnitId is copied now because the callback may fire after other spawns have moved the
            // counter. The unit must start under the id it was registered with.
            int currId = UnitId;
            // Marked Civilian before the tail runs, so the Trindun is registered but not added to
            // spawnedCount.
            unitControl.EnemyType = EnemyType.Civilian;
            // Assigning rather than adding replaces any earlier completion handler. When the
            // animation ends, the Trindun starts and the invite is hidden.
            CurrentTrindunInvite.GetComponent<tk2dSpriteAnimator>().AnimationCompleted =
            (a,b) =>
            {
                unitControl.init_gc(this, currId, waypoints, isLeft, isUp, true);
                CurrentTrindunInvite.gameObject.SetActive(false);
            };
        }
        else if (unitType == UnitType.Cow)
        {
            // Cows are left without a parent container and skip the attack check and the magic
            // flag.
            obj = CreateGameObject_phys(prefabPAth + "Cow",UnitType.Cow.ToString());
            unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
            unitControl.Stats = stats;
            // Cows record their prefab root in UnitParent, which the other classic branches do not
            // set.
            unitControl.UnitParent = obj;
            unitControl.EnemyType = EnemyType.Civilian;
            _cows.Add(UnitId, (Cow) unitControl);

            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true);
        }
        // Skips registration for unmatched types, since obj is still null for them.
        if (obj == null || obj.name == "BeesTroop(Clone)")
        {
            return;
        }

        // The root object and the child controller are stored under the same id. This id is the
        // one the branch passed to init_gc, apart from the Trindun, which uses its captured copy.
        CreatedObjects.Add(UnitId,obj);
        _spawnedUnits.Add(UnitId, unitControl);

        // Civilians, meaning Cows and Trinduns here, are tracked in _spawnedUnits but excluded
        // from spawnedCount.
        if (unitControl.EnemyType != EnemyType.Civilian)
        {
            spawnedCount++;
        }
    }


    /// <summary>
    /// Space counterpart of the classic spawner. The prefab name is derived from the enum name, and
    /// the setup shared by all types runs once before the per-type branch files the unit and starts
    /// it. Every space unit is parented under NotToShake.
    /// </summary>
    private void SpawnSpaceUnitOnScene(UnitType unitType, Stats stats, bool isMagic,bool isLeft, bool isUp,
        bool hasHelmet)
    {
        string prefabPAth = "Units/";

        GameObject obj = null;
        UnitControl unitControl = null;
        // The single-Trindun rule is checked before anything is loaded, so a repeated request
        // creates no object.
        if (unitType.Equals(UnitType.SpaceTrindun))
        {
            if (_spaceTrinduns.Count != 0)
            {
                return;
            }
        }

        // The prefab path is the enum name itself: SpaceShip loads "Units/SpaceShip". A missing
        // prefab is caught by the null check that follows.
        obj = CreateGameObject_phys(prefabPAth+unitType.ToString(),unitType.ToString());
        // This is the only early exit for a failed load. Nothing has been registered yet at this
        // point.
        if (obj == null)
        {
            Debug.Log(unitType.ToString() +" did`n found in folder");
            return;
        }

        // As with classic units, the controller sits on the prefab's first child.
        unitControl = obj.transform.GetChild(0).GetComponent<UnitControl>();
        CheckThatIsNeedToAttackGoopalo(unitControl);
        unitControl.UnitIsMagic = (isMagic);
        unitControl.Stats = stats;
        // Every space unit records its prefab root in UnitParent, whereas only cows do so on the
        // classic side.
        unitControl.UnitParent = obj;


        obj.transform.parent = NotToShake.transform;
        if (unitType == UnitType.SpaceShip)
        {
            _spaceShips.Add(UnitId, (SpaceShip) unitControl);
            // Non-infantry space units all pass true, false, false. Only the infantry branches
            // forward hasHelmet.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.MeteoriteSmall)
        {
            _meteoritesSmall.Add(UnitId, (MeteoriteSmall) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.MeteoriteMedium)
        {
            _meteoritesMedium.Add(UnitId, (MeteoriteMedium) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.MeteoriteBig)
        {
            _meteoritesBig.Add(UnitId, (MeteoriteBig) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.MeteoriteBoss)
        {
            _meteoriteBosses.Add(UnitId, (MeteoriteBoss) unitControl);
            // The boss meteorite also switches on the shared shiningPrefab object; nothing in this
            // method turns it off again.
            shiningPrefab.SetActive(true);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.Tesla)
        {
            // Reads the last wave in the current story level's wave list, not the wave currently
            // in use. The cast to SpaceWave below throws if that wave is of another kind.
            Wave lastWave = Waves.Instance.GetWaveData(storyLevelData.wavesIDs[storyLevelData.wavesIDs.Length-1]);
            SpaceWave wave = (SpaceWave)lastWave;
            if (wave.Tesla == 1)
            {
                Debug.Log("THIS IS  SECOND TYPE TESLA");
                wave.Tesla = 1;
            }
            Debug.Log("add this tesla pls");
            _teslas.Add(UnitId, (Tesla) unitControl);
            Debug.Log("count tesla" + _teslas.Count);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.SpaceSwordsman)
        {
            _SpaceSwordsmans.Add(UnitId, (SpaceSwordsman) unitControl);
            // Space infantry (swordsman, pistoler, rifleman, TNT man) use the shorter overload
            // with the helmet flag and are filed in their own collections.
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp,true,hasHelmet);
        }
        else if (unitType == UnitType.SpacePistoler)
        {
            _SpacePistolers.Add(UnitId, (SpacePistoler) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp,true,hasHelmet);
            
        }
        else if (unitType == UnitType.SpaceRifleman)
        {
            _SpaceRiflemans.Add(UnitId, (SpaceRifleman) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp,true,hasHelmet);
        }
        else if (unitType == UnitType.SpaceTntMan)
        {
            _SpaceTntMans.Add(UnitId, (SpaceTntMan) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp,true,hasHelmet);
        }
        else if (unitType == UnitType.SpaceZeppelin)
        {
            _spaceZeppelins.Add(UnitId, (SpaceZeppelin) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.SpaceCow)
        {
            // Space cows go in the same _cows collection as classic cows and, as Civilians, are
            // not counted in spawnedCount.
            unitControl.EnemyType = EnemyType.Civilian;
            _cows.Add(UnitId, (Cow) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.SpaceMissile)
        {
            // The type is set before init_gc, so the missile starts with EnemyType ExplodingUnits
            // already in place.
            unitControl.EnemyType = EnemyType.ExplodingUnits;
            _spaceMissile.Add(UnitId, (SpaceMissile) unitControl);
            unitControl.init_gc(this, UnitId, waypoints, isLeft, isUp, true, false, false);
        }
        else if (unitType == UnitType.SpaceTrindun)
        {
            
            // Civilian like the classic Trindun, so it is registered but not counted, and it is
            // parked at x = -40 until the invite ends.
            unitControl.EnemyType = EnemyType.Civilian;
            _spaceTrinduns.Add(UnitId, (SpaceTrindun) unitControl);
            obj.transform.position = new Vector3(-40, 1, 1);
            // The id is copied for the deferred start, because UnitId can change before the invite
            // callback runs.
            int currId = UnitId;
            // Instead of driving the animator here, TrindunInvite receives the side and a
            // callback, and the unit's init_gc runs inside that callback.
            this.TrindunInvite(isLeft,()=>{
                unitControl.init_gc(this, currId, waypoints, isLeft, isUp, true, false, false);
            });
        }
        else
        {
            // An unexpected type is only logged. Because obj is not null, the object is still
            // added to CreatedObjects and _spawnedUnits below, and non-civilians are counted.
            Debug.LogError(unitType+ " is Unexpected in this swicth");
        }
        
        
        if (obj == null)
        {
            return;
        }

        // Registration mirrors the classic tail: the root and the controller share the current
        // UnitId, and the counter is left for the caller to advance.
        CreatedObjects.Add(UnitId,obj);
        _spawnedUnits.Add(UnitId, unitControl);
        if (unitControl.EnemyType != EnemyType.Civilian)
        {
            spawnedCount++;
        }
    }
    #endregion
}
