/*
 * Drives a helicopter enemy that flies in along a randomly chosen spline, drops a batch of
 * airborne units, then flies out and removes itself. InitializeControl reads the stats and the
 * current wave, then calls GenerateNextAction, which starts the fly-in tween; that tween's
 * completion calls PhaseFinished. PhaseFinished and AnimateShoot then alternate through the
 * UnitSpawnDelay coroutine, one drop per pass, until the wave's capacity or a mode cap is reached.
 * GenerateNextAction then starts the fly-out, whose completion deregisters and destroys the unit.
 * The phase1 and phase2 flags record where the copter is in this sequence, trigger contacts and
 * clicks go to base-class handling, and a swipe kills it outright.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class Copter : UnitControl
{
    /// <summary>
    /// Fire effect played on a click or swipe when the copter spawned from the left;
    /// add_dead_anim_2 serves the right side, and each deactivates itself when its clip ends.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim_1;

    public tk2dSpriteAnimator add_dead_anim_2;

	private Vector3 local_scale;

	/// <summary>
	/// Drop attempts so far; AnimateShoot counts an attempt before any of its checks, so an attempt
	/// that ends in the fly-out still counts.
	/// </summary>
	private int _jumps;
	/// <summary>
	/// How many units this copter may drop, taken from the current wave's copter data and raised to
	/// 1 at init when the wave gives zero or less.
	/// </summary>
	private int _unitsInCopter;

    /// <summary>
    /// Set when the fly-in and the fly-out start and never cleared, so each phase runs once and a
    /// third call to GenerateNextAction does nothing.
    /// </summary>
    private bool phase1;
    private bool phase2;

    private float multiplyer = 50f;
    
    private CopterStats copterStats;
    private EnemyStats _enemyStats;

	/// <summary>
	/// Holds only the fly-in tween, which WaypointPassed slows; the fly-out tween is not stored.
	/// </summary>
	private Tweener tween;
	/// <summary>
	/// True when the fly-in took one of the short paths; only then does WaypointPassed slow the
	/// tween.
	/// </summary>
	private bool shortPath;

	/// <summary>
	/// A unit in stone mode passes through without a hit when checkSpeed() returns true; every
	/// other contact goes to UnitHitedBy, including a collider with no UnitControl on it or its
	/// parents, in which case control is passed as null. A dead copter ignores contacts.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0) return;
        var control = coll.gameObject.GetComponent<UnitControl>();
        if (control == null)
            control = coll.GetComponentInParent<UnitControl>();

        if(control != null)
        {
            if (control.StoneModeActive && checkSpeed() == true) return;
        }

        UnitHitedBy(control);
    }

    /// <summary>
    /// Applies the same filter as OnTriggerEnter2D on every physics step the overlap lasts, so a
    /// lasting contact reaches UnitHitedBy repeatedly.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) return;
        var control = coll.gameObject.GetComponent<UnitControl>();
        if (control == null)
            control = coll.GetComponentInParent<UnitControl>();

        if (control != null)
        {
            if (control.StoneModeActive == true && checkSpeed() == true) return;
        }

        UnitHitedBy(control);
    }
    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    /// <summary>
    /// The random nudge moves the copter by up to 0.01 in depth and up to 1 unit along x, so
    /// copters spawned at the same point do not sit exactly on each other.
    /// </summary>
    protected override void InitializeControl()
    {
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * Random.Range(-1f, 1f));

        UnitName = "copter";
        ThisUnitType = UnitType.Copter;
        copterStats = (CopterStats)Stats;
        _enemyStats = EnemyStats.Instance;

        SoundManager.PlaySFXLoop(EnemyStateLife, "Heli", true);

        ClickForceMultiplier = _enemyStats.GetClickForce(UnitType.Copter);
        SwipeForceMultiplier = _enemyStats.GetSwipeForce(UnitType.Copter);
        moveSpeedModifier = copterStats.speed;
        UnitParent = gameObject.transform.parent.gameObject;

        EnemyType = EnemyType.LightTechnique;
        // moveSpeed is scaled by the stats speed, so a base of 2 and a speed of 1.5 give 3; with
        // SetSpeedBased the tweens read this as units per second.
        moveSpeed *= moveSpeedModifier;

        // Nuclear use reaches the copter as a click through the int overload; the handler is
        // removed again in start_death_sequence and OnDestroy.
        GameController.OnNuclearUse += UnitClicked;

        var _waveData = (ClassicWave)Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
        _unitsInCopter = _waveData.Copters.UnitsInCopter;

        // A count of zero or less would give no drops at all, so it is logged and replaced with 1.
        if(_unitsInCopter <= 0)
        {
            Debug.LogError("Units In copter < = 0 in " + Waves.CurrentUsedWaveId + " Wave");
            _unitsInCopter = 1;
        }
        GenerateNextAction();
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.transform.GetComponent<Animation>().Play();
        }
        
        // The copter tutorial runs only while the CopterTutorial key is absent; setting the key
        // right after the command runs keeps it from running again.
        if (ObscuredPrefs.HasKey("CopterTutorial") == false)
        {
            ICommand tutorial = new CopterTutorialCmd(FindObjectOfType<TutorialReceiver>());
            var tutorialInvoker = new CommandInvoker();
            tutorialInvoker.SetCommand(tutorial);
            tutorialInvoker.Run();
           ObscuredPrefs.SetBool("CopterTutorial", true);
        }
    }

    /// <summary>
    /// Advances the flight one phase per call: the first call picks and starts the fly-in, the
    /// second starts the fly-out, and later calls do nothing. A dead copter starts nothing.
    /// </summary>
    private void GenerateNextAction()
    {
        if (Health <= 0) return;
        if (!phase1)
        {
            phase1 = true;

            List<Vector3> path;
            Vector3 directionVector;
            if (SpawnFromLeft)
            {
                if (SpawnUper)
                {
                    // Random.Range(0, 2) with int bounds yields 0 or 1, so this is an even coin
                    // flip between a short path that steers with Vector3.left and slows at each
                    // waypoint, and a longer path that steers with Vector3.up.
                    if (Convert.ToBoolean(Random.Range(0, 2)))
                    {
                        path = waypoint.GetShortLeftHeliFirst();
                        directionVector = Vector3.left;
                        shortPath = true;
                    }
                    else
                    {
                        path = waypoint.GetLeftHeliRespToLeftFirst();
                        directionVector = Vector3.up;
                    }
                }
                else
                {
                    if (Convert.ToBoolean(Random.Range(0, 2)))
                    {
                        path = waypoint.GetShortLeftHeliSecond();
                        directionVector = Vector3.left;
                        shortPath = true;
                    }
                    else
                    {
                        path = waypoint.GetLeftHeliRespToLeftSecond();
                        directionVector = Vector3.up;
                    }
                }
            }
            else
            {
                if (SpawnUper)
                {
                    if (Convert.ToBoolean(Random.Range(0, 2)))
                    {
                        path = waypoint.GetShortRightHeliFirst();
                        directionVector = Vector3.left;
                        shortPath = true;
                    }
                    else
                    {
                        path = waypoint.GetRightHeliRespToRightFirst();
                        directionVector = Vector3.up;
                    }
                }
                else
                {
                    if (Convert.ToBoolean(Random.Range(0, 2)))
                    {
                        path = waypoint.GetShortRightHeliSecond();
                        directionVector = Vector3.left;
                        shortPath = true;
                    }
                    else
                    {
                        path = waypoint.GetRightHeliRespToRightSecond();
                        directionVector = Vector3.up;
                    }
                }
            }
            AliveTk2DAnimator.Play("helicopter_fly");

            // The parent is placed on the first waypoint before the tween starts, so the path
            // begins where the copter actually is.
            UnitParent.transform.localPosition = path[0];
            // Speed-based linear motion along a Catmull-Rom spline; SetLookAt turns the sprite
            // toward a point 0.1 of the path ahead, with directionVector as its forward axis. Each
            // waypoint reached calls WaypointPassed, and the end calls PhaseFinished, which begins
            // the drops.
            tween = UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
             .SetSpeedBased()
             .SetEase(Ease.Linear)
             .SetLookAt(0.1f, null, directionVector)
             .OnWaypointChange(WaypointPassed)
             .OnComplete(PhaseFinished);

            return;
        }
        else if (!phase2)
        {
            phase2 = true;

            multiplyer = 30;

            List<Vector3> path;

            if (SpawnFromLeft)
            {
                // The fly-out starts at the first point of the exit path for the same spawn
                // corner; it has no waypoint callback, so its speed stays constant.
                path = SpawnUper ? waypoint.GetLeftFirstHeliOut() : waypoint.GetLeftSecondHeliOut();
            }
            else
            {
                path = SpawnUper ? waypoint.GetRightFirstHeliOut() : waypoint.GetRightSecondHeliOut();
            }

            AliveTk2DAnimator.Play("helicopter_fly");
            UnitParent.transform.localPosition = path[0];
            UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
             .SetSpeedBased()           
             .SetEase(Ease.Linear)
             .SetLookAt(0.1f, null, Vector3.right)
             .OnComplete(PhaseFinished);
        }

    }

	/// <summary>
	/// Each waypoint on a short path cuts timeScale by 20%: 1 becomes 0.8, then 0.64, then 0.512,
	/// so the copter keeps slowing until the fly-in ends.
	/// </summary>
	public void WaypointPassed(int waypoint)
	{
		if (shortPath)
		{
			tween.timeScale -= tween.timeScale * 0.2f;
		}
	}

    private IEnumerator UnitSpawnDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        AnimateShoot();
    }

    /// <summary>
    /// Runs at the end of each tween and after each drop. After the fly-in, it schedules another
    /// drop while capacity remains and the map count is below NeedToKill, and otherwise starts the
    /// fly-out; after the fly-out, it deregisters and destroys the whole parent object. With 3
    /// units, drops happen at _jumps 0, 1 and 2, and at 3 the fly-out begins.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0) return;

        if (!phase2)
        {
            if(_jumps < _unitsInCopter && GameController.GetUnitsCountOnMap() < GameController.NeedToKill)
            {
                var _waveData = (ClassicWave)Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);

                float spawnDelay = _waveData.Copters.UnitsSpawnDelay;

                if(spawnDelay <= 0)
                {
                    Debug.LogError("Copter spawn delay < = 0 in" + Waves.CurrentUsedWaveId + " Wave");
                    spawnDelay = 0.5f;
                }

                // The first drop happens at once; later drops wait the wave's delay, and 0.5 s is
                // used when the wave's value is not positive.
                StartCoroutine(_jumps == 0 ? UnitSpawnDelay(0) : UnitSpawnDelay(spawnDelay));
            }
            else
            {
                GenerateNextAction();
            }
        }
        else
        {
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
            Destroy(UnitParent);
        }
    }

    /// <summary>
    /// Removing a handler that start_death_sequence already removed leaves the event unchanged, so
    /// a dead copter can pass through here too.
    /// </summary>
    private void OnDestroy()
    {
        if (GameController != null)
        {

            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    /// <summary>
    /// Copters from the right have their Y rotation reset to 0 and show the flipped dead state;
    /// ParentOfdetails is pointed at whichever dead state is shown before the base sequence runs.
    /// </summary>
    public override void start_death_sequence()
    {
        if (!SpawnFromLeft)
        {
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
        }
        else
        {
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
        }

        EnemyStateLife.SetActive(false);
        GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
    }

    /// <summary>
    /// One drop: it counts the attempt, then starts the fly-out instead of spawning when spawning
    /// is off, the copter is dead, or the current mode's on-map cap is reached. Otherwise it spawns
    /// one weighted random airborne unit at the copter's enemy level and calls PhaseFinished, which
    /// schedules the next drop or the fly-out.
    /// </summary>
    protected void AnimateShoot()
    {
		_jumps++;
        if (!GameController.spawn || Health <= 0 || _unitsInCopter <= 0) { GenerateNextAction(); return; }
        // Each mode caps units on the map by its own counter; reaching the cap starts the
        // fly-out, which stops further drops.
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
        {
            if (GameController.GetUnitsCountOnMap() >= GameController.NeedToKill)
            { GenerateNextAction(); return; }
        }
        else if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            if (GameController.GetUnitsCountOnMap() >= GameController.TimeModeEnemyCounter)
            { GenerateNextAction(); return; }
        }
        else if (PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode)
        {
            if (GameController.GetUnitsCountOnMap() >= GameController.ReverseCounter)
            { GenerateNextAction(); return; }
        }


        var _waveData = (ClassicWave)Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);

        AirbornUnits airbornUnits = PlayerData.ReturnRandomByWeight(_waveData.Copters.UnitsToSpawn, _waveData.Copters.UnitsToSpawnWeight);

        switch (airbornUnits)
        {
            case AirbornUnits.Swordsman:
                ((Swordsman)GameController.Spawn_phys_Airborne("swordsman",
                    _enemyStats.GetStats(UnitType.Swordsman, Stats.EnemyLevel))).initializeAirborneControl(SpawnUper, SpawnFromLeft);
                break;
            case AirbornUnits.TntMan:
                ((TntMan)GameController.Spawn_phys_Airborne("tntMan",
                    _enemyStats.GetStats(UnitType.TNTMan, Stats.EnemyLevel))).initializeAirborneControl(SpawnUper, SpawnFromLeft);
                break;
            case AirbornUnits.Pistoler:
                ((Pistoler)GameController.Spawn_phys_Airborne("pistoler",
                    _enemyStats.GetStats(UnitType.Pistoler, Stats.EnemyLevel))).InitializeAirborneControl(SpawnUper, SpawnFromLeft);
                break;
            case AirbornUnits.Rifleman:
                ((Rifleman)GameController.Spawn_phys_Airborne("Rifleman",
                    _enemyStats.GetStats(UnitType.Rifleman, Stats.EnemyLevel))).InitializeAirborneControl(SpawnUper, SpawnFromLeft);
                break;
            // An unhandled unit kind is logged and nothing spawns, but PhaseFinished still runs,
            // so the attempt still counts toward the capacity.
            default:
                Debug.LogError("for unit " + airbornUnits + " Dont setted spawn");
                break;
        }
        PhaseFinished();
    }

    /// <summary>
    /// Adapter for OnNuclearUse, whose handlers take an int; the damage value is ignored and the
    /// hit is handled as a click.
    /// </summary>
    public void UnitClicked(int damage)
    {
        UnitClicked();
    }

    /// <summary>
    /// Each click pushes the copter down by the click force and plays the side's fire effect.
    /// Assigning AnimationCompleted replaces any earlier handler, so repeated clicks leave only one
    /// hide callback.
    /// </summary>
    public override void UnitClicked()
    {
        if (!IsAlive)
            return;

        base.UnitClicked();

        PushDown(ClickForceMultiplier);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        if (SpawnFromLeft)
        {
            add_dead_anim_1.Play("fire_01");
            add_dead_anim_1.AnimationCompleted = (a, b) => add_dead_anim_1.gameObject.SetActive(false);
        }
        else
        {
            add_dead_anim_2.Play("fire_01");
            add_dead_anim_2.AnimationCompleted = (a, b) => add_dead_anim_2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A swipe kills the copter whatever its health: it counts the kill, counts a combo kill when
    /// isSecondary is set, and clears the magic-unit flag. The death sequence runs before UnitDies.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        Health = 0f;
        GameController.Killed++;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        if (UnitIsMagic) GameController.MagicUnitSpawned = false;

        if (isSecondary) GameController.KilledWithCombo++;

        if (SpawnFromLeft)
        {
            add_dead_anim_1.Play("fire_01");
            add_dead_anim_1.AnimationCompleted = (a, b) => add_dead_anim_1.gameObject.SetActive(false);
        }
        else
        {
            add_dead_anim_2.Play("fire_01");
            add_dead_anim_2.AnimationCompleted = (a, b) => add_dead_anim_2.gameObject.SetActive(false);
        }

        start_death_sequence();
        UnitDies();
    }
}
