/*
 * Drives one pistol-armed enemy soldier: it walks or parachutes along waypoint paths, stops at
 * shooting spots to fire at the goop target, takes click, swipe and nuclear damage, and removes
 * itself at the end of its route or on death. Ground units run the ChangeState machine. There,
 * each move's tween completion sets _nextState and re-enters ChangeState, and each Attack entry
 * runs one shot cycle through AttackWithDelay before re-entering it. Airborne units use either the
 * GenerateNextAction/PhaseFinished loop, driven by phase flags and hit counters, or a fixed path
 * that lands, fires until needHitsPos1 reaches zero and then walks off. All flows share the single
 * tween field and the round-robin LazerShot pool.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine;


public class SpacePistoler : UnitControl, IHealsDamage, IHelmet
{
    #region Fields
    /// <summary>
    /// The muzzle: LanchLazer aims from its world position and launches shots from there.
    /// </summary>
    [SerializeField]
    Transform _shootPoint;
    /// <summary>
    /// Its children become the LazerShot pool in InitLazers. The container is then reparented away
    /// from the unit and destroyed on death or removal.
    /// </summary>
    [SerializeField]
    Transform _shootsCountainer;
    [SerializeField]
    HealsBar _healsBar;
    [SerializeField]
    GameObject _helmet;

    public HealsBar HealsBar { get { return _healsBar; } }
    public GameObject Helmet { get { return _helmet; } }

    public tk2dSpriteAnimator add_dead_anim;

    public GameObject parachute;
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;

    /// <summary>
    /// Aim target for both the turn-to-face check in AttackWithDelay and the laser direction in
    /// LanchLazer. Set in InitLazers.
    /// </summary>
    private Transform _goopaloBody;
    /// <summary>
    /// _lastState remembers which move led into an Attack, so the Attack case knows which counter
    /// to spend. _nextState is the step the next ChangeState call runs.
    /// </summary>
    private ShootingUnitState _lastState;
    private ShootingUnitState _nextState;
    /// <summary>
    /// Round-robin pool: LanchLazer dequeues the front shot and enqueues it again at once, so the
    /// queue size never changes.
    /// </summary>
    private Queue<LazerShot> _shootsPool = new Queue<LazerShot>();
    /// <summary>
    /// Path of the current tween. It is reassigned by every airborne drop and every ground walk
    /// start.
    /// </summary>
    private List<Vector3> _waypoints = new List<Vector3>();

    /// <summary>
    /// True while airborne. On death it decides whether the parachute ragdoll is shown and whether
    /// the live parachute is hidden.
    /// </summary>
    public bool inAir;


    public Unit.FlightState FlightState;
    public Unit.FlightAttackState FlightAttackState;
    /// <summary>
    /// Phase flags for the GenerateNextAction/PhaseFinished loop, set in order: phase0 (landed),
    /// phase1 (first-spot shots done), FirstWaypoint (second-spot shots done or skipped), phase3
    /// (walk-off started). FirstWaypoint also selects the airborne path.
    /// </summary>
    private bool phase1;
    private bool FirstWaypoint;

    private bool phase3;

    /// <summary>
    /// Shots to fire at the first and second spot. BaseInitialize splits
    /// _SpacePistolerStats.hitCount between them, so they sum to hitCount.
    /// </summary>
    private int needHitsPos1;
    private int needHitsPos2;
    /// <summary>
    /// Progress counters for the airborne phase loop. Each counts the move into a spot as its first
    /// step, so a spot with N shots is finished when its counter reaches N.
    /// </summary>
    private int hitCountPos1 = 0;
    private int hitCountPos2 = 0;

    /// <summary>
    /// _shotInAir is 1 or 2 mid-air shots, because Random.Range(1, 3) on ints excludes 3.
    /// _shootStep spaces them evenly over the drop: 0.5 for one shot, about 0.333 for two.
    /// </summary>
    int _shotInAir;
    bool phase0 = true;
    bool wasInAir;
    float _shootStep;

    /// <summary>
    /// The regular position is captured in InitHelmet before any flip. ChangeUnitRotation restores
    /// it when SpawnFromLeft is true.
    /// </summary>
    Vector3 healsBarRegularPosition;
    Vector3 healsBarInvertedPosition = new Vector3(0.6f, 1.385f, 0);

    /// <summary>
    /// Single handle to the current path tween. WaypointPassed changes its timeScale and
    /// AirBornShoting reads its progress, so starting a new move replaces what both of them see.
    /// </summary>
    Tween tween;
    /// <summary>
    /// x is the minimum and y the maximum random wait before each shot in AttackWithDelay.
    /// </summary>
    Vector2 _attackDelayRange;
    SpacePistolerStats _SpacePistolerStats;
    #endregion


    #region IHitSoundMaker

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    #endregion

    #region UnitInitialization
    
    /// <summary>
    /// Shared setup for all three entry points. It fills stats, speed, the shot split, UnitParent
    /// and the laser pool, so it must run before any movement. Example with hitCount 3: a true coin
    /// flip gives 0 and 3; otherwise Random.Range(1, 4) gives 1, 2 or 3 for the first spot, and the
    /// second spot gets the rest.
    /// </summary>
    void BaseInitialize()
    {
        // Random offset of up to 0.01 in depth and up to 1 unit sideways from the spawn point.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * UnityEngine.Random.Range(-1f, 1f));

        UnitName = "SpacePistoler";
        ThisUnitType = UnitType.SpacePistoler;
        EnemyType = global::EnemyType.Infantry;

        // Stats must be a SpacePistolerStats here, or the cast throws InvalidCastException.
        _SpacePistolerStats = (SpacePistolerStats)Stats;
        moveSpeedModifier = _SpacePistolerStats.speed;
        UnitDamage = _SpacePistolerStats.damage;
        _attackDelayRange = _SpacePistolerStats.AttackDelayRange;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpacePistoler);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpacePistoler);

        // This is an even coin flip. With true, the soldier skips the first spot and makes all of
        // its attacks at the second spot (see InitializeControl).
        bool halfChance = PlayerData.ReturnRandomByWeight(new bool[2] { true, false }, new float[2] { 1, 1 });
        if (halfChance)
        {
            needHitsPos1 = 0;
        }
        else
        {
            needHitsPos1 = UnityEngine.Random.Range(1, _SpacePistolerStats.hitCount + 1);
        }
        // With a helmet, Health includes the helmet bonus from this point on.
        InitHelmet();
        // Removed again in OnDestroy and start_death_sequence. While subscribed, a nuclear use
        // deals damage through UnitClicked(int).
        GameController.OnNuclearUse += UnitClicked;
        needHitsPos2 = _SpacePistolerStats.hitCount - needHitsPos1;
        // Every tween moves this parent object, and OnDestraction destroys it.
        UnitParent = gameObject.transform.parent.gameObject;
        // Scales moveSpeed once per BaseInitialize call. Each entry point below calls it once.
        moveSpeed *= moveSpeedModifier;
        
        // Needs GameController ready, since it reads the goop controller and NotAUnits.
        InitLazers();
    }

    /// <summary>
    /// Ground entry. With no first-spot shots it starts at MoveToSecondPosition, whose route runs
    /// through the first spot without stopping. Otherwise it starts at MoveToFirstPosition.
    /// </summary>
    protected override void InitializeControl()
    {
        BaseInitialize();
        AliveTk2DAnimator.Play("Idle");
        if (needHitsPos1 == 0)
        {
            _nextState = _lastState = ShootingUnitState.MoveToSecondPosition;
            ChangeState();
        }
        else
        {
            _nextState = _lastState = ShootingUnitState.MoveToFirstPosition;
            ChangeState();
        }

        // Magic units also play the Animation component on the sprite object.
        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Airborne entry that hands control to the GenerateNextAction/PhaseFinished loop. phase0 false
    /// makes the first step a parachute drop. The inverted isFirstWaypoint picks the first airborne
    /// path when true. When false, it also makes the loop skip the second-spot shooting and walk
    /// home from the second spot.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft)
    {
        BaseInitialize();
        
        _shotInAir = UnityEngine.Random.Range(1, 3);
        _shootStep = 1f / (_shotInAir + 1);
        phase0 = false;
        FirstWaypoint = !isFirstWaypoint;
        SpawnFromLeft = isLeft;
        inAir = true;
        wasInAir = true;

        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();

        GenerateNextAction();
    }

    /// <summary>
    /// Airborne entry with a caller-given path. The chain is: drop along path, then
    /// AttackWithDelay(true) repeating until needHitsPos1 is 0, then a ground walk from the path's
    /// last point, then OnDestraction. path needs at least one point, since its first and last
    /// elements are read.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> path)
    {
        BaseInitialize();

        _shotInAir = UnityEngine.Random.Range(1, 3);
        _shootStep = 1f / (_shotInAir + 1);
        // Every shot of this flow is spent at the landing spot.
        needHitsPos1 = _SpacePistolerStats.hitCount;
        phase0 = false;
        FirstWaypoint = !isFirstWaypoint;
        SpawnFromLeft = isLeft;
        inAir = true;
        wasInAir = true;

        _waypoints = path;
        StartAirBornMove(_waypoints, _waypoints[0], () => {
            StartCoroutine(AttackWithDelay(true, () => {
                StartMoveOnGround(_waypoints[_waypoints.Count - 1], OnDestraction);
            }));
        });

        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Fills the shot pool from the container's children, then moves the container under NotAUnits
    /// so shots in flight no longer follow the unit. It needs at least one child, because
    /// LanchLazer dequeues without checking.
    /// </summary>
    private void InitLazers()
    {
        // Aim target: three parents up from the goop controller's transform.
        _goopaloBody = GameController.goopController.transform.parent.parent.parent;

        foreach (Transform shoot in _shootsCountainer)
        {
            var shootComponent = shoot.GetComponent<LazerShot>();
            _shootsPool.Enqueue(shootComponent);
        }

        _shootsCountainer.parent = GameController.NotAUnits;
    }
    #endregion

    #region WaypointsFinders

    /// <summary>
    /// Picks one of eight airborne paths by side, SpawnUper and FirstWaypoint. FirstWaypoint false
    /// selects the first-spot paths.
    /// </summary>
    private List<Vector3> ReturnAirBornPathByWaypoints()
    {
        if (SpawnFromLeft)
        {
            if (!FirstWaypoint)
            {
                if (SpawnUper)
                    return waypoint.GetLeftFirstAirborneUp();
                else
                    return waypoint.GetLeftFirstAirborneMiddle();
            }
            else
            {
                if (SpawnUper)
                    return waypoint.GetLeftSecondAirborneUp();
                else
                    return waypoint.GetLeftSecondAirborneMiddle();
            }
        }
        else
        {
            if (!FirstWaypoint)
            {
                if (SpawnUper)
                    return waypoint.GetRightFirstAirborneUp();
                else
                    return waypoint.GetRightFirstAirborneMiddle();
            }
            else
            {
                if (SpawnUper)
                    return waypoint.GetRightSecondAirborneUp();
                else
                    return waypoint.GetRightSecondAirborneMiddle();
            }
        }
    }

    /// <summary>
    /// This and the next two pickers choose by side and SpawnUper, one per leg: spawn to first
    /// spot, first spot to second, second spot to end.
    /// </summary>
    private List<Vector3> ReturnPathToFirstShotPosition()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                return waypoint.GetLeftUpGroundLineRespToLeftFirst();
            else
                return waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
        }
        else
        {
            if (SpawnUper)
                return waypoint.GetRightUpGroundLineRespToRightFirst();
            else
                return waypoint.GetRightMiddleGroundLineRespToRightFirst();
        }
    }

    private List<Vector3> ReturnPathFromFirstShotPositionToSecond()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                return waypoint.GetLeftUpGroundLeftFirstToLeftSecond();
            else
                return waypoint.GetLeftMiddleGroundLeftFirstToLeftSecond();
        }
        else
        {
            if (SpawnUper)
                return waypoint.GetRightUpGroundRightFirstToRightSecond();
            else
                return waypoint.GetRightMiddleGroundRightFirstToRightSecond();
        }
    }

    private List<Vector3> ReturnPathHomeFromSecondShotPosition()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                return waypoint.GetLeftUpGroundLeftSecondToEnd();
            else
                return waypoint.GetLeftMiddleGroundLeftSecondToEnd();
        }
        else
        {
            if (SpawnUper)
                return waypoint.GetRightUpGroundRightSecondToEnd();
            else
                return waypoint.GetRightMiddleGroundRightSecondToEnd();
        }
    }

    /// <summary>
    /// Linear scan with Vector2.Distance, so depth is ignored. Ties keep the earlier index because
    /// the comparison is strict, and an empty list returns 0.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int waypointIndex = 0;
        float minDistance = Mathf.Infinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            float currentDistance = Vector2.Distance(position, waypoints[i]);
            if (minDistance > currentDistance)
            {
                minDistance = currentDistance;
                waypointIndex = i;
            }
        }

        return waypointIndex;
    }

    #endregion

    #region Movement

    /// <summary>
    /// Snaps UnitParent to StartPosition and flies the path with straight segments at twice walking
    /// speed. Each reached waypoint is passed to WaypointPassed. A path starting at positive x
    /// turns the unit 180 degrees around Y, which start_death_sequence later resets.
    /// </summary>
    private void StartAirBornMove(List<Vector3> Path, Vector3 StartPosition, Action OnComplete = null)
    {
        _waypoints = Path;
        if (_waypoints[0].x > 0)
            UnitParent.transform.eulerAngles = new Vector3(0, 180, 0);

        AliveTk2DAnimator.Play("pistoler_parachute");
        UnitParent.transform.localPosition = StartPosition;
        tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 2, PathType.Linear, PathMode.Ignore, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnWaypointChange(WaypointPassed)
            .OnComplete(()=>{
                if (OnComplete != null)
                    OnComplete();
            });
    }

    /// <summary>
    /// Loop-driven drop: the path comes from side, height and FirstWaypoint, and landing hands over
    /// to PhaseFinished.
    /// </summary>
    private void StartAirBornMove()
    {
        _waypoints = ReturnAirBornPathByWaypoints();
        StartAirBornMove(_waypoints, _waypoints[0], PhaseFinished);
    }

    /// <summary>
    /// Array overload used by the phase loop. It snaps to Path[0], follows a smoothed CatmullRom
    /// curve facing along the path, and always ends in PhaseFinished.
    /// </summary>
    private void StartMove(Vector3[] Path)
    {
        UnitParent.transform.localPosition = Path[0];
        tween = UnitParent.transform.DOLocalPath(Path, moveSpeed, PathType.CatmullRom, PathMode.Ignore, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .SetLookAt(0.1f)
                .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// State-machine overload. It does not move the unit to the path start, so callers place
    /// UnitParent first. OnComplete is invoked without a null check, so it must be supplied.
    /// </summary>
    private void StartMove(List<Vector3> Path, Action OnComplete)
    {
        // The first point is removed, so the tween starts from wherever UnitParent currently
        // stands.
        List<Vector3> linerPath = CustomWaypoints.AddPathNoise(Path);
        linerPath.Remove(linerPath[0]);
        tween = UnitParent.transform.DOLocalPath(linerPath.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Ignore, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .OnComplete(()=> {
                    OnComplete();
                });
    }

    /// <summary>
    /// Picks a side 50/50, joins that side's middle ground route at the waypoint nearest
    /// startPoint, and walks to the route's end. Example: with 6 waypoints and index 2 nearest,
    /// GetRange(2, 4) yields waypoints 2 to 5.
    /// </summary>
    private void StartMoveOnGround(Vector3 startPoint, Action OnComplete = null)
    {
        SpawnFromLeft = PlayerData.ReturnRandomByWeight(new bool[2] { true, false }, new float[2] { 50, 50 });
        Debug.Log(startPoint);
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);
        // Setting Transform.parent keeps the world position. The localPosition set below is then
        // measured in ToShake's space.
        UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("Idle");

        int waypointIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        int numberOfElementsAfterWaypoint = _waypoints.Count - waypointIndex;
        List<Vector3> path = _waypoints.GetRange(waypointIndex, numberOfElementsAfterWaypoint);
        
        UnitParent.transform.localPosition = startPoint;
        tween = UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Ignore, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .SetLookAt(0.1f)
                .OnComplete(() => {
                    if (OnComplete != null)
                        OnComplete();
                });
    }

    #endregion

    #region ChangeState

    /// <summary>
    /// Runs the step named by _nextState. Move cases set _lastState and come back here with Attack
    /// when their tween completes. The Attack case chooses the following state before shooting, and
    /// AttackWithDelay calls back here when the shot ends. The four leaving cases end in
    /// OnDestraction.
    /// </summary>
    private void ChangeState()
    {
        List<Vector3> waypoints = new List<Vector3>();
        switch (_nextState)
        {
            case ShootingUnitState.MoveToFirstPosition:
                _lastState = ShootingUnitState.MoveToFirstPosition;
                waypoints = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);

                // StartMove(List, Action) does not snap to the path start, so the snap happens
                // here.
                UnitParent.transform.localPosition = waypoints[0];

                // Units from the right are mirrored once here. AttackWithDelay may mirror them
                // again, but only for the duration of a shot.
                if (!SpawnFromLeft)
                    RotateUnit();

                StartMove(waypoints, () => {
                    _nextState = ShootingUnitState.Attack;
                    ChangeState();
                });
                break;
            case ShootingUnitState.MoveToSecondPosition:
                _lastState = ShootingUnitState.MoveToSecondPosition;
                // The full route through the first spot to the second, walked without stopping.
                waypoints = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);
                waypoints.AddRange(waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper));

                UnitParent.transform.localPosition = waypoints[0];

                if (!SpawnFromLeft)
                    RotateUnit();

                StartMove(waypoints, () => {
                    _nextState = ShootingUnitState.Attack;
                    ChangeState();
                });
                break;
            case ShootingUnitState.Attack:

                switch (_lastState)
                {
                    // Trace with needHitsPos1 2 and needHitsPos2 1. The first Attack leaves 1 and
                    // shoots. The second reaches 0, switches to MoveFromFirstToSecondPosition and
                    // shoots. After the walk, one more Attack finds needHitsPos2 not above 1 and
                    // leaves after its shot: 3 shots in all.
                    case ShootingUnitState.MoveToFirstPosition:
                        if (needHitsPos1 > 0)
                        {
                            _nextState = ShootingUnitState.Attack;
                            needHitsPos1--;
                        }
                        // Checked after the decrement, so the last first-spot shot already picks
                        // the next move. With nothing left for the second spot, the unit leaves
                        // from here, back or onward, 50/50.
                        if (needHitsPos1 == 0)
                        {
                            _nextState = _lastState = ShootingUnitState.MoveFromFirstToSecondPosition;
                            if(needHitsPos2 < 1)
                                _nextState = PlayerData.ReturnRandomByWeight(new ShootingUnitState[2]{ShootingUnitState.MoveHomeFromFirstPosition, ShootingUnitState.MoveToEndFromFirstPosition},new float[2] { 5, 5 });
                        }
                        break;
                    case ShootingUnitState.MoveToSecondPosition:
                    case ShootingUnitState.MoveFromFirstToSecondPosition:
                        // Compared with 1 rather than 0 because this entry's own shot counts.
                        // needHitsPos2 of 3 gives shots at 3, 2 and 1, and the last of them picks
                        // the exit.
                        if (needHitsPos2 > 1)
                        {
                            _nextState = ShootingUnitState.Attack;
                            needHitsPos2--;
                        }
                        else
                            _nextState = PlayerData.ReturnRandomByWeight(new ShootingUnitState[2] { ShootingUnitState.MoveHomeFromSecondPosition, ShootingUnitState.MoveToEndFromSecondPosition }, new float[2] { 5, 5 });
                        break;
                    // An unexpected previous state is logged and the unit is sent back the way it
                    // came.
                    default:
                        Debug.LogError(_lastState + "is unexpacted in this switch");
                        _nextState = ShootingUnitState.MoveHomeFromFirstPosition;
                        break;
                }


                // Every Attack entry, including the one that picks an exit, runs one shot cycle
                // before ChangeState continues.
                StartCoroutine(AttackWithDelay(false, ChangeState));

                break;
            // Leaves the way it came along the reversed spawn path. The side flag is flipped, the
            // health bar is set for the new side, and the body is mirrored.
            case ShootingUnitState.MoveHomeFromFirstPosition:
                waypoints = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);
                waypoints.Reverse();
                SpawnFromLeft = !SpawnFromLeft;
                ChangeUnitRotation();
                AliveTk2DAnimator.Play("Idle");
                RotateUnit();
                StartMove(waypoints, OnDestraction);
                break;
            case ShootingUnitState.MoveFromFirstToSecondPosition:
                _lastState = ShootingUnitState.MoveFromFirstToSecondPosition;
                waypoints = waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper);

                AliveTk2DAnimator.Play("Idle");

                StartMove(waypoints, () => {
                    _nextState = ShootingUnitState.Attack;
                    ChangeState();
                });
                break;
            case ShootingUnitState.MoveHomeFromSecondPosition:
                waypoints = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);
                waypoints.AddRange(waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper));
                waypoints.Reverse();
                SpawnFromLeft = !SpawnFromLeft;
                ChangeUnitRotation();
                AliveTk2DAnimator.Play("Idle");
                RotateUnit();
                StartMove(waypoints, OnDestraction);
                break;
            // Carries on past the second spot to the far end without stopping there.
            case ShootingUnitState.MoveToEndFromFirstPosition:
                waypoints = waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper);
                waypoints.AddRange(waypoint.GetSpacePathFromSecondShotPositionToEnd(SpawnFromLeft, SpawnUper));
                AliveTk2DAnimator.Play("Idle");
                StartMove(waypoints, OnDestraction);
                break;
            case ShootingUnitState.MoveToEndFromSecondPosition:
                waypoints = waypoint.GetSpacePathFromSecondShotPositionToEnd(SpawnFromLeft, SpawnUper);
                AliveTk2DAnimator.Play("Idle");
                StartMove(waypoints, OnDestraction);
                break;
            default:
                Debug.LogError(_nextState + " is unexpacted state in this switch");
                break;
        }
    }

    /// <summary>
    /// Sets the health bar absolutely from SpawnFromLeft through Math.Abs, so repeated calls give
    /// the same result, unlike RotateUnit.
    /// </summary>
    private void ChangeUnitRotation()
    {
        if (!SpawnFromLeft)
        {
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localScale = new Vector3(Math.Abs(HealsBar.transform.localScale.x) * -1,
                                                        HealsBar.transform.localScale.y,
                                                        HealsBar.transform.localScale.z);
        }
        else
        {
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localScale = new Vector3(Math.Abs(HealsBar.transform.localScale.x),
                                                        HealsBar.transform.localScale.y,
                                                        HealsBar.transform.localScale.z);
        }
    }

    /// <summary>
    /// Toggles facing by negating UnitParent's x scale. Two calls cancel out, which AttackWithDelay
    /// relies on to turn back after shooting.
    /// </summary>
    private void RotateUnit()
    {
        UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1,
                                                             UnitParent.transform.localScale.y,
                                                             UnitParent.transform.localScale.z);
    }

    #endregion

    #region GenerateActionPhases

    /// <summary>
    /// Phase loop for the first airborne entry: it either starts the next move or counts the next
    /// shot, and PhaseFinished decides whether to shoot before calling back. Trace with
    /// needHitsPos1 2: the drop raises hitCountPos1 to 1 and landing shoots; the next call raises
    /// it to 2 and shoots again; the third call sets phase0 and phase1 and moves on.
    /// </summary>
    void GenerateNextAction()
    {
        // A dead unit stops the loop here, so no further moves start.
        if (Health <= 0)
            return;

        if (!phase0)
        {
            if (hitCountPos1 == 0)
            {
                hitCountPos1++;
                StartAirBornMove();
            }
            else if (hitCountPos1 < needHitsPos1)
            {
                hitCountPos1++;
                PhaseFinished();
            }
            else
            {
                // phase1 is set together with phase0, so the ground walk to the first spot in the
                // branch below is skipped.
                phase0 = true;
                phase1 = true;
                GenerateNextAction();
            }

        }
        else
        {
            List<Vector3> path;
            if (!phase1)
            {
                if (hitCountPos1 == 0)
                {
                    hitCountPos1++;
                    path = ReturnPathToFirstShotPosition();
                    if (wasInAir)
                    {
                        // A unit that came down by parachute is moved under ToShake before
                        // walking.
                        UnitParent.transform.parent = GameController.ToShake.transform;
                    }
                    AliveTk2DAnimator.Play("pistoler_walk");
                    StartMove(path.ToArray());
                }
                else if (hitCountPos1 < needHitsPos1)
                {
                    hitCountPos1++;
                    PhaseFinished();
                }
                else
                {
                    phase1 = true;
                    GenerateNextAction();
                }
            }
            else if (!FirstWaypoint)
            {
                if (hitCountPos2 == 0)
                {
                    hitCountPos2++;
                    path = ReturnPathFromFirstShotPositionToSecond();
                    // With no second-spot shots, the unit turns back along the reversed spawn path
                    // instead. phase3 is set so PhaseFinished removes it on arrival.
                    if (hitCountPos2 > needHitsPos2)
                    {
                        path = ReturnPathToFirstShotPosition();
                        path.Reverse();
                        FirstWaypoint = true;
                        phase3 = true;
                        SpawnFromLeft = !SpawnFromLeft;
                    }
                    AliveTk2DAnimator.Play("pistoler_walk");
                    StartMove(path.ToArray());
                }
                else if (hitCountPos2 < needHitsPos2)
                {
                    hitCountPos2++;
                    PhaseFinished();
                }
                else
                {
                    // Second-spot shots are done. FirstWaypoint now marks that phase finished, and
                    // the recursion starts the walk home.
                    FirstWaypoint = true;
                    GenerateNextAction();
                }
            }
            else if (!phase3)
            {
                // Set before the walk, so the PhaseFinished after it takes the final OnDestraction
                // branch.
                phase3 = true;
                path = ReturnPathHomeFromSecondShotPosition();
                AliveTk2DAnimator.Play("pistoler_walk");
                StartMove(path.ToArray());
            }
        }
    }
    /// <summary>
    /// Each reached waypoint cuts timeScale by 10%. If indices 0 to 5 report once each, speed falls
    /// to 0.9^6, about 0.53 of the start, until index 6 restores 1. Index 0 starts the mid-air
    /// shots, 2 opens the parachute, and 5 plays it closing and hides it when that clip ends.
    /// </summary>
    private void WaypointPassed(int waypointIndex)
    {
        tween.timeScale -= tween.timeScale * 0.1f;
        switch (waypointIndex)
        {
            case 0:
                StartCoroutine(AirBornShoting());
                break;
            case 2:
                parachute.SetActive(true);
                break;
            case 5:
                parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (animator, clip) => {
                    parachute.SetActive(false);
                };
                break;
            case 6:
                tween.timeScale = 1f;
                break;
        }
    }

    /// <summary>
    /// Called when a move ends or when the phase loop counts a shot, and the first unfinished phase
    /// decides. With &lt;=, the shot for the current counter value still fires: hitCountPos1 1 with
    /// needHitsPos1 1 shoots once, while needHitsPos1 0 moves straight on.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0)
            return;

        if (!phase1)
        {
            if (hitCountPos1 <= needHitsPos1)
            {
                // Landing ends the airborne state here, so later deaths do not show the parachute
                // ragdoll.
                inAir = false;
                StartCoroutine(AttackWithDelay(false, GenerateNextAction));
            }
            else
            {
                GenerateNextAction();
            }
        }
        else if (!FirstWaypoint)
        {
            if (hitCountPos2 <= needHitsPos2)
            {
                StartCoroutine(AttackWithDelay(false, GenerateNextAction));
            }
            else
            {
                GenerateNextAction();
            }
        }
        else if (!phase3)
        {
            if (hitCountPos2 <= needHitsPos2)
            {
                StartCoroutine(AttackWithDelay(false, GenerateNextAction));
            }
            else
            {
                GenerateNextAction();
            }
        }
        else
        {
            OnDestraction();
        }
    }

    #endregion

    #region CollizionsOverlaps

    /// <summary>
    /// Looks for a UnitControl on the collider, then in its parents. A hitting unit in stone mode
    /// for which checkSpeed() is true causes no hit. UnitHitedBy receives null when neither lookup
    /// finds one.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0)
            return;

        UnitControl hittingUnit = coll.gameObject.GetComponent<UnitControl>();

        if (hittingUnit == null)
        {
            hittingUnit = coll.GetComponentInParent<UnitControl>();
        }

        if ( hittingUnit && hittingUnit.StoneModeActive && checkSpeed() )
        {
            return;
        }

        UnitHitedBy(hittingUnit);
    }

    /// <summary>
    /// Same test as OnTriggerEnter2D, repeated every physics step while the colliders overlap.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
            return;

        UnitControl hittingUnit = coll.gameObject.GetComponent<UnitControl>();

        if (hittingUnit == null)
        {
            hittingUnit = coll.GetComponentInParent<UnitControl>();
        }

        if (hittingUnit != null && hittingUnit.StoneModeActive && checkSpeed())
        {
            return;
        }

        UnitHitedBy(hittingUnit);
    }

    #endregion

    #region DeathCalls
    /// <summary>
    /// End-of-route removal. It unregisters the unit, destroys the shot container, which no longer
    /// sits under UnitParent, and then destroys UnitParent with this unit inside it.
    /// </summary>
    public override void OnDestraction()
    {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        // Unity's overloaded null check treats a container destroyed earlier as null.
        if (_shootsCountainer != null)
            Destroy(_shootsCountainer.gameObject);

        Destroy(UnitParent);
    }

    #endregion

    #region ShootMethods

    /// <summary>
    /// One shot cycle: idle, a random wait, turn toward the target if it is behind, wait out any
    /// freeze, shoot, turn back, then OnComplete. With ShootAll, each shot decrements needHitsPos1.
    /// While it stays above 0, a fresh coroutine repeats the cycle and carries OnComplete, so
    /// OnComplete runs only after the last shot.
    /// </summary>
    IEnumerator AttackWithDelay(bool ShootAll = false, Action OnComplete = null)
    {
        AliveTk2DAnimator.Play("Idle");

        float delay = UnityEngine.Random.Range(_attackDelayRange.x, _attackDelayRange.y);
        bool rotated = false;

        yield return new WaitForSeconds(delay);


        // Behind-check by spawn side: a left-spawned unit turns when the target's x is smaller
        // than its own, a right-spawned unit when it is larger.
        if (SpawnFromLeft ? (_goopaloBody.position.x < transform.position.x) : ( _goopaloBody.position.x > transform.position.x))
        {
            RotateUnit();
            rotated = true;
        }

        // The freeze wait comes after the random delay has already run.
        if (isFreez)
        {
            yield return new WaitWhile(() => isFreez);
        }

        // AnimateShoot's completion callback clears this flag, and WaitWhile polls it every frame.
        bool isShooting = true;


        if (ShootAll)
        {
            AnimateShoot(() => {
                isShooting = false;
                needHitsPos1--;
                if (rotated)
                {
                    RotateUnit();
                }
            });
            yield return new WaitWhile(() => isShooting);
            if (needHitsPos1 > 0)
            {
                StartCoroutine(AttackWithDelay(true, OnComplete));
                yield break;
            }
        }
        else
        {
            AnimateShoot(() => {
                isShooting = false;
            });
            yield return new WaitWhile(() => isShooting);
        }

        if (rotated)
        {
            RotateUnit();
        }

        if (OnComplete != null)
            OnComplete();
    }

    /// <summary>
    /// Polls each fixed step and fires when the drop tween passes the next multiple of _shootStep:
    /// with two shots, at 1/3 and 2/3 of the path. These shots damage the goop directly through
    /// GoopGetDamage rather than launching lasers.
    /// </summary>
    IEnumerator AirBornShoting()
    {
        bool AirShoting = true;
        int shootsMaked = 0;
        // The hit-reaction side starts from SpawnFromLeft and flips whenever a shot's position
        // fails ShootRangeIn. Because the variable is shared, a flip carries over to later shots.
        bool inverse = SpawnFromLeft;

        while (AirShoting)
        {
            if (Health <= 0)
                yield break;

            if (tween.ElapsedPercentage() >= _shootStep * (shootsMaked + 1))
            {
                shootsMaked++;
                AliveTk2DAnimator.Play("Fire");
                // The handler clears itself first, so one animation event gives one hit.
                AliveTk2DAnimator.AnimationEventTriggered = (animator, clip, frame) => {
                    AliveTk2DAnimator.AnimationEventTriggered = null;
                    if (!GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x))
                    {
                        inverse = !inverse;
                    }
                    GameController.GoopGetDamage(UnitDamage, inverse ? HitReactionType.Left : HitReactionType.Right, false);
                };
                // After the fire clip, the parachute clip resumes and this handler is cleared.
                AliveTk2DAnimator.AnimationCompleted = (animator, clip) => {

                    AliveTk2DAnimator.Play("pistoler_parachute");
                    transform.DOPlay();
                    AliveTk2DAnimator.AnimationCompleted = null;
                };
            }

            if (shootsMaked >= _shotInAir)
            {
                AirShoting = false;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Plays the fire clip, launches one laser at the clip's event frame, and reports completion
    /// when the clip ends. When isNeedToAtackGoopalo is false, it fires nothing and reports
    /// completion at once, so callers still advance their counters.
    /// </summary>
    protected void AnimateShoot(Action OnComplete = null)
    {
        if (Health <= 0)
            return;

        if (isNeedToAtackGoopalo)
        {
            AliveTk2DAnimator.Play("Fire");
            AliveTk2DAnimator.AnimationEventTriggered = (animator, clip, frame) => {
                AliveTk2DAnimator.AnimationEventTriggered = null;
                LanchLazer();
            };
            AliveTk2DAnimator.AnimationCompleted = (animator, clip) => {
                if (OnComplete != null)
                    OnComplete();
                AliveTk2DAnimator.AnimationCompleted = null;
            };
        }
        else
        {
            if (OnComplete != null)
                OnComplete();
            AliveTk2DAnimator.AnimationCompleted = null;
        }
        

    }

    /// <summary>
    /// Aims 3 units above _goopaloBody. Vector2.Angle gives 0 to 180 degrees from the left-pointing
    /// vector, and the sign depends on whether the target is above the muzzle. A target up and to
    /// the left at 45 degrees gives -45; one down and to the left gives 45.
    /// </summary>
    private void LanchLazer()
    {
        AudioClip shotSound = SoundManager.LoadFromGroup("LazerShot");

        SoundManager.PlaySFX(shotSound);

        Vector2 firstVector = new Vector2(-1, 0);
        Vector2 deltaVector = Vector2.up * 3;
        Vector2 target = (Vector2)_goopaloBody.position + deltaVector;

        Vector2 secondVector = (target - (Vector2)_shootPoint.position).normalized;
        float rot = Vector2.Angle(firstVector, secondVector);

        if (target.y > _shootPoint.position.y)
        {
            rot = -rot;
        }

        // The front shot moves to the back, so with N pooled shots the launch after N reuses the
        // first one.
        LazerShot shoot = _shootsPool.Dequeue();
        _shootsPool.Enqueue(shoot);

        shoot.InitMove(GameController, _shootPoint.position, new Vector3(0, 0, rot), secondVector, 20, _SpacePistolerStats.damage);
    }



    #endregion



    #region Death
    /// <summary>
    /// Unsubscribes if the unit is destroyed without the death sequence. Removing a handler that is
    /// not subscribed has no effect on a C# event.
    /// </summary>
    void OnDestroy()
    {
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Unsubscribes first so a later nuclear use cannot hit the dead unit. It then destroys the
    /// pooled shots, including any in flight, resets the Y rotation StartAirBornMove may have set,
    /// and swaps the alive objects for the dead ones.
    /// </summary>
    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
        Destroy(_shootsCountainer.gameObject);

        UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
        if (inAir)
        {
            parachute_ragdoll.SetActive(true);
        }

        EnemyStateDead.SetActive(true);
        EnemyStateLife.SetActive(false);
    }
    #endregion

    #region UnitGetHitVariants

    /// <summary>
    /// Damage entry for clicks and nuclear use. The helmet check runs on every hit, and a kill
    /// pushes the body with the click force.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0)
            return;

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();
        if (Health <= 0)
        {
            // base. is required here. The unqualified call would resolve to the override below,
            // which only forwards back to this method and would stop at the health check.
            base.UnitClicked();
            PushDown(ClickForceMultiplier);
            if(inAir)
                parachute.SetActive(false);
        }
    }

    /// <summary>
    /// Both branches give 1, so every swipe deals 1 damage. A swipe kill updates the kill counters
    /// itself, then runs start_death_sequence and UnitDies.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
            return;

        int damage = GameController.BoosterFuryActivated ? 1 : 1;
        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();
        if (Health <= 0)
        {
            GameController.Killed++;

            if (UnitIsMagic)
                GameController.MagicUnitSpawned = false;

            if (isSecondary)
                GameController.KilledWithCombo++;
            if (inAir)
                parachute.SetActive(false);
            start_death_sequence();
            UnitDies();
        }
    }

    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    #endregion

    #region Animation
    /// <summary>
    /// Punches the sprite 0.3 up over 0.3 seconds, only while the unit is alive.
    /// </summary>
    public void Shake()
    {
        if (Health > 0)
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0.0f, 0.3f, 0.0f), 0.3f, 10, 1.0f, false);
    }
    #endregion

    #region Helmet

    /// <summary>
    /// Acts only when hasHelmet is set. It raises Health by HelmetHealth and re-initialises the bar
    /// with the new total. The regular bar position is stored before any flip, and for units from
    /// the right the bar is moved and mirrored by negating its x scale.
    /// </summary>
    public void InitHelmet()
    {
        if (hasHelmet)
        {
            Helmet.SetActive(true);
            Health += EnemyStats.Instance.HelmetHealth;
            HealsBar.Initialization((int)Health);

            healsBarRegularPosition = HealsBar.transform.localPosition;
            if (!SpawnFromLeft)
            {
                HealsBar.transform.localPosition = healsBarInvertedPosition;
                HealsBar.transform.localScale = new Vector3(HealsBar.transform.localScale.x * -1,
                                                         HealsBar.transform.localScale.y,
                                                         HealsBar.transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Runs after each hit and acts once, when Health has dropped to 1 or below. The helmet is
    /// detached under NotAUnits on the enemy layer, made non-kinematic and given a DestroyByTime
    /// component. Clearing hasHelmet stops it from running again.
    /// </summary>
    public void RemoveHelmet()
    {
        if (hasHelmet && Health <= 1)
        {
            
            Helmet.transform.parent = GameController.NotAUnits;
            Helmet.layer = LayerMask.NameToLayer("enemy");
            Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            Helmet.AddComponent<DestroyByTime>();
            HealsBar.HideHeals(0);
            hasHelmet = false;
        }
    }

    #endregion
}
