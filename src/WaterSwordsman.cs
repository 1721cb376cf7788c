/*
 * An enemy swordsman in the water level that moves its parent object along waypoint paths with
 * DOTween, attacks the Goopalo when its trigger touches a "GoopaloBody" collider, and takes damage
 * from clicks, swipes and the nuclear event. There are three entry points: InitializeControl for a
 * foot soldier, initializeSwordsHorseControl for a horse rider, and initializeAirborneControl for
 * a parachute drop that lands and then runs along a ground line. Completed paths call
 * PhaseFinished, which either starts the next path through GenerateNextAction or removes the unit,
 * depending on _phase1. _waypoints, _phase1, inAir and SpawnFromLeft are shared by all of these
 * steps, so each path start overwrites them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Implements IHelmet through the Helmet and HealsBar properties, which return the serialized
/// fields in the Helmet region.
/// </summary>
public class WaterSwordsman : WaterUnitControl, IHealsDamage, IHelmet
{
    public tk2dSpriteAnimator add_dead_anim;
    public GameObject parachute;
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;
    /// <summary>
    /// Used only when withHorse is set. Its looping sound starts in initializeSwordsHorseControl,
    /// and Freez and UnFreez pause and resume its AudioSource and animation.
    /// </summary>
    public tk2dSpriteAnimator horse;
    /// <summary>
    /// Set by the airborne setup and cleared when the parachute path tween completes. It chooses
    /// between AnimateShootInAir and AnimateShoot, and it decides whether the parachute or a
    /// parachute ragdoll is handled on death.
    /// </summary>
    public bool inAir = false;

    Vector3 local_scale;
    public bool onHorse = true;
    /// <summary>
    /// When PhaseFinished runs with this flag true, the unit is removed. When it is false,
    /// GenerateNextAction starts a ground path instead. Both StartMoveOnGround overloads set it
    /// back to true, so the next completed path ends the unit.
    /// </summary>
    bool _phase1 = true;
    /// <summary>
    /// Chooses between the first and second airborne paths and ground groups.
    /// </summary>
    bool _isFirst = true;
    bool _spawnFromCopter = false;
    bool _isAttacking = false;

    /// <summary>
    /// Holds the path currently being followed, in the local space of UnitParent's parent. Every
    /// path start replaces it.
    /// </summary>
    List<Vector3> _waypoints = new List<Vector3>();

    public bool IsAttacked;
    public bool withHorse = false;
    int _attacksCount = 1;
    /// <summary>
    /// The number of in-air hits that do not set IsAttacked. The airborne setup sets it to 3, so
    /// only the fourth landed in-air hit sets the flag.
    /// </summary>
    int _airBornAttacks = 0;
    int _attacks = 0;
    bool _wasInAir = false;
    /// <summary>
    /// The number of seconds AttackDelay waits before it calls PhaseFinished.
    /// </summary>
    float _attackDelay = 1f;
    /// <summary>
    /// The base horizontal reach of a sword hit, scaled per side. For example, AnimateShoot from
    /// the left gives a left reach of 2 × 2 = 4 and a right reach of 2 × 1 = 2.
    /// </summary>
    float _hitDistance = 2f;
    /// <summary>
    /// Assigned only by StartAirBornMoving, and WaypointPassed changes its timeScale.
    /// </summary>
    Tween _tween;
    private bool unitSwiped = false;
    private WaterSwordmanStats _waterSwordmanStats;
    private SwordsmanRiderStats _swordmanRiderStats;

    #region Helmet
    [SerializeField] private GameObject _helmet;
    [SerializeField] private HealsBar _healsBar;
    /// <summary>
    /// The health bar position used for right-side spawns, where UnitParent is mirrored.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(2f, 1.4f, 0f);
    private Vector3 healsBarRegularPosition;

    public GameObject Helmet
    {
        get { return _helmet; }
    }

    public HealsBar HealsBar
    {
        get { return _healsBar; }
    }
    #endregion

    /// <summary>
    /// Horse riders skip the Goopalo check. unitControl may still be null when it is passed to
    /// UnitHitedBy.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0) return;

        UnitControl unitControl = coll.GetComponent<UnitControl>();
        if (unitControl == null) unitControl = coll.GetComponentInParent<UnitControl>();

        if (!withHorse)  CheckGoopaloHit(coll);

        UnitHitedBy(unitControl);
    }

    /// <summary>
    /// If the touching unit is in stone mode and checkSpeed() returns true, the contact is ignored
    /// for this physics step. Every other contact reaches UnitHitedBy on each step it lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) return;

        UnitControl unitControl = coll.gameObject.GetComponent<UnitControl>();
        if (unitControl == null) unitControl = coll.gameObject.GetComponentInParent<UnitControl>();

        if (unitControl != null)
        {
            if (unitControl.StoneModeActive)
            {
                if (checkSpeed())
                {
                    return;
                }
            }
        }
        UnitHitedBy(unitControl);
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    protected override void InitializeControl()
    {
        // Adds a random depth offset of up to ±0.01, so overlapping units rarely share the same z.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "WaterSwordsman";
        ThisUnitType = UnitType.WaterSwordsman;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.WaterSwordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.WaterSwordsman);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.WaterSwordsman);
        // Random.Range(0, 2) returns 0 or 1, so each sign is equally likely. The result has a
        // magnitude between 3.6 and 6.4, for example 5 or -5.
        waterCurrent = UnityEngine.Random.Range(3.6f, 6.4f)
            * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // Stats must be a WaterSwordmanStats instance, or this cast throws an
        // InvalidCastException.
        _waterSwordmanStats = (WaterSwordmanStats)Stats;
        moveSpeedModifier = _waterSwordmanStats.speed;
        // Unsubscribed again in both start_death_sequence and OnDestroy.
        GameController.OnNuclearUse += UnitClicked;

        UnitParent = transform.parent.gameObject;

        UnitDamage = _waterSwordmanStats.damage;
        // Tweens use SetSpeedBased, so this value is in units per second. For example, a base of 2
        // with a stats speed of 1.5 gives 3.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;

        // For right-side spawns, InitHelmet mirrors the health bar, and the parent flip below
        // mirrors it again. The two flips cancel, so the bar keeps its orientation while the unit
        // faces left.
        InitHelmet();

        if (!SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }

        // With the default _phase1 = true and _attacks = 0, this runs the full side path, and
        // finishing it removes the unit.
        GenerateNextAction();
        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
    }
    /// <summary>
    /// Sets up a horse rider using Swordsman stats. Unlike the foot setup, it sets no flow force,
    /// waterCurrent or helmet, and it does not flip the parent. withHorse is set here, and later
    /// code branches on it.
    /// </summary>
    public void initializeSwordsHorseControl()
    {
        transform.parent.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "swordsman";
        ThisUnitType = UnitType.Swordsman;
        SoundManager.PlaySFXLoop(horse.gameObject, "HorseIdle");
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Swordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Swordsman);
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // Stats must be a SwordsmanRiderStats instance, or this cast throws.
        _swordmanRiderStats = (SwordsmanRiderStats)Stats;
        moveSpeedModifier = _swordmanRiderStats.speed;

        UnitParent = transform.parent.gameObject;

        UnitDamage = _swordmanRiderStats.damage;
        moveSpeed *= moveSpeedModifier;
        withHorse = true;
        EnemyType = EnemyType.Infantry;

        GenerateNextAction();
        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();

        // The horseman tutorial runs once per stored preference. The first rider created without
        // the key runs the command and then writes the key.
        if (!ObscuredPrefs.HasKey("HorsemanTutorial"))
        {
            CommandInvoker commandInvoker = new CommandInvoker();
            TutorialReceiver tutorialReceiver = FindObjectOfType<TutorialReceiver>();
            ICommand horsemanTutorialCmd = new HorsemanTutorialCmd(tutorialReceiver);
            commandInvoker.SetCommand(horsemanTutorialCmd);
            commandInvoker.Run();
            ObscuredPrefs.SetBool("HorsemanTutorial", true);
        }
    }

    /// <summary>
    /// Places the unit on a parachute path. In time mode it is kept from attacking the Goopalo.
    /// _phase1 is cleared and inAir and _wasInAir are set before the path tween starts.
    /// </summary>
    public void initializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> Path)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode) {
            isNeedToAtackGoopalo = false;
        }

        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "WaterSwordsman";
        ThisUnitType = UnitType.WaterSwordsman;
        _waterSwordmanStats = (WaterSwordmanStats)Stats;
        UnitDamage = _waterSwordmanStats.damage;
        moveSpeedModifier = _waterSwordmanStats.speed;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.WaterSwordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.WaterSwordsman);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.WaterSwordsman);
        waterCurrent = UnityEngine.Random.Range(3.9f, 6.5f)
            * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);
        UnitParent = transform.parent.gameObject;
        _airBornAttacks = 3;
        _spawnFromCopter = true;
        _phase1 = false;
        SpawnFromLeft = isLeft;
        _isFirst = isFirstWaypoint;
        // Moves the unit 0.004 toward the camera side that depends on spawn direction: forward for
        // left spawns and back for right spawns.
        transform.localPosition += 0.004f * (SpawnFromLeft ? Vector3.forward : Vector3.back);
        inAir = true;
        _wasInAir = true;
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;
        if (!SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }
        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();

        // The given list is stored as is. StartAirBornMoving reads its first and last points, so
        // it needs at least one point.
        _waypoints = Path;
        StartAirBornMoving(_waypoints);
    }

    /// <summary>
    /// SpawnFromLeft and _isFirst are set before the path is chosen, because AirbornedPathLeft and
    /// AirbornedPathRight read them. The overload then sets them again to the same values.
    /// </summary>
    public void initializeAirborneControl(bool isFirstWaypoint, bool isLeft)
    {
        SpawnFromLeft = isLeft;
        _isFirst = isFirstWaypoint;
        initializeAirborneControl(isFirstWaypoint, isLeft, SpawnFromLeft ? AirbornedPathLeft() : AirbornedPathRight());
    }

    /// <summary>
    /// Chooses one of four left-side parachute paths from _isFirst and SpawnUper.
    /// </summary>
    List<Vector3> AirbornedPathLeft()
    {
        if (_isFirst)
            return SpawnUper ? waypoint.GetLeftFirstAirborneUp() : waypoint.GetLeftFirstAirborneMiddle();
        return SpawnUper ? waypoint.GetLeftSecondAirborneUp() : waypoint.GetLeftSecondAirborneMiddle();
    }

    List<Vector3> AirbornedPathRight()
    {
        if (_isFirst)
            return SpawnUper ? waypoint.GetRightFirstAirborneUp() : waypoint.GetRightFirstAirborneMiddle();
        return SpawnUper ? waypoint.GetRightSecondAirborneUp() : waypoint.GetRightSecondAirborneMiddle();
    }

    /// <summary>
    /// Chooses the left-side ground path that follows a landing, from the phase flag and SpawnUper.
    /// </summary>
    List<Vector3> NextWayPointsGroupLeft(bool isFirstPhase)
    {
        if (isFirstPhase)
            return SpawnUper ? waypoint.GetLeftUpGroundLeftFirstToEnd() : waypoint.GetLeftMiddleGroundLeftFirstToEnd();
        return SpawnUper ? waypoint.GetLeftUpGroundLeftSecondToEnd() : waypoint.GetLeftMiddleGroundLeftSecondToEnd();
    }

    List<Vector3> NextWayPointsGroupRight(bool isFirstPhase)
    {
        if (isFirstPhase)
            return SpawnUper ? waypoint.GetRightUpGroundRightFirstToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
        return SpawnUper ? waypoint.GetRightUpGroundRightSecondToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
    }

    /// <summary>
    /// The unit is placed on the first point and moved along a Catmull-Rom path at four times its
    /// ground speed. When the path completes, the unit continues on the ground from the last point.
    /// </summary>
    void StartAirBornMoving(List<Vector3> Path)
    {
        AliveTk2DAnimator.Play("swordsman_parachute");
        UnitParent.transform.localPosition = Path[0];
        _tween = UnitParent.transform
            .DOLocalPath(Path.ToArray(), moveSpeed * 4, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                // StartMoveOnGround runs before inAir is cleared, so during that call the unit
                // still counts as airborne.
                StartMoveOnGround(Path[Path.Count - 1]);
                inAir = false;
            });
    }

    /// <summary>
    /// Only waypoints ahead of the unit in its running direction are considered. Left spawns skip
    /// points with x below the position, and right spawns skip points with x above it. The distance
    /// uses Vector2, so z is ignored. For example, at x = 1 from the left with points at x = -2, 3
    /// and 5, the first is skipped and index 1 is returned. If no point qualifies, the result is 0.
    /// </summary>
    int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int nearestPoint = 0;
        float nearestDistance = float.PositiveInfinity;

        for (int i = 0; i < waypoints.Count; i++)
        {
            if (SpawnFromLeft && waypoints[i].x < position.x || !SpawnFromLeft && waypoints[i].x > position.x) { continue; }
            float currentDistance = Vector2.Distance(position, waypoints[i]);

            if (nearestDistance > currentDistance)
            {
                nearestDistance = currentDistance;
                nearestPoint = i;
            }
        }

        return nearestPoint;
    }

    /// <summary>
    /// The unit is re-parented to the shake object only if it was airborne at some point.
    /// </summary>
    void StartMoveOnGround()
    {
        _phase1 = true;
        _waypoints = SpawnFromLeft ? NextWayPointsGroupLeft(_isFirst) : NextWayPointsGroupRight(_isFirst);

        if (_wasInAir) UnitParent.transform.parent = (GameController.ToShake.gameObject.transform);
        AliveTk2DAnimator.Play("Run");
        UnitParent.transform.localPosition = _waypoints[0];
        UnitParent.transform
            .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// The side is recomputed from the landing point: x &lt; 0 means the unit runs from the left.
    /// </summary>
    void StartMoveOnGround(Vector3 startPoint)
    {
        _phase1 = true;
        SpawnFromLeft = startPoint.x < 0 ? true : false;
        transform.rotation = Quaternion.identity;

        if (SpawnFromLeft)
        {
            _waypoints = waypoint.GetWaterSwordsmanLeftUpLine();
        }
        else
        {
            // Only the right branch touches the scale; it is set mirrored whatever the mirror
            // state the unit had before landing.
            UnitParent.transform.localScale = new Vector3(-Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
            _waypoints = waypoint.GetWaterSwordsmanRightUpLine();
        }

        // Unlike the parameterless overload, this always re-parents to the shake object.
        UnitParent.transform.parent = (GameController.ToShake.gameObject.transform);
        AliveTk2DAnimator.Play("Run");

        int startWayPointIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        // The path starts at the nearest waypoint ahead and runs to the end of the line. The
        // landing point is prepended so the tween starts exactly where the parachute ended. For
        // example, 6 waypoints with index 2 give GetRange(2, 4), which makes 5 points with the
        // start.
        int lenght = _waypoints.Count - startWayPointIndex;

        var leftToEnd = _waypoints.GetRange(startWayPointIndex, lenght);
        leftToEnd.Insert(0, startPoint);

        UnitParent.transform.localPosition = startPoint;

        UnitParent.transform
           .DOLocalPath(leftToEnd.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
           .SetSpeedBased()
           .SetEase(Ease.Linear)
           .OnComplete(PhaseFinished);
    }

    void GenerateNextAction()
    {
        // A dead foot soldier stops here. A horse unit goes on even at zero health.
        if (Health <= 0 && !withHorse)
        {
            return;
        }

        // Branch order matters. An unfinished airborne phase goes first. Then _attacks selects
        // between the full path, a wait, and the melee path.
        if (!_phase1)
        {
            StartMoveOnGround();
        }
        else if (_attacks == 0)
        {
            _waypoints = waypoint.GetWaterSwordsmanPath(SpawnFromLeft, SpawnUper);
            // A mounted rider shows Idle while the parent moves, and a foot soldier shows Run.
            // When onHorse is false, the current animation is left unchanged.
            if (withHorse && onHorse)
                AliveTk2DAnimator.Play("Idle");
            else if (onHorse)
                AliveTk2DAnimator.Play("Run");

            UnitParent.transform.localPosition = _waypoints[0];
            UnitParent.transform
                .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .OnComplete(PhaseFinished);
        }
        else if (_attacks < _attacksCount)
        {
            AliveTk2DAnimator.Play("Idle");
            // The unit stays in place and idle for _attackDelay seconds, and then the phase is
            // treated as finished.
            StartCoroutine(AttackDelay());
        }
        else
        {
            if (SpawnFromLeft)
                _waypoints = SpawnUper ? waypoint.GetLeftUpGroundLeftMeleeToEnd() : waypoint.GetLeftMiddleGroundLeftMeleeToEnd();
            else
                _waypoints = SpawnUper ? waypoint.GetRightUpGroundRightMeleeToEnd() : waypoint.GetRightMiddleGroundRightMeleeToEnd();

            if (withHorse && onHorse)
                AliveTk2DAnimator.Play("Idle");
            else if (onHorse)
                AliveTk2DAnimator.Play("Run");

            UnitParent.transform.localPosition = _waypoints[0];
            UnitParent.transform
                .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .SetLookAt(0.1f)
                .OnComplete(PhaseFinished);
        }
    }

    public void CheckGoopaloHit(Collider2D coll)
    {
        // Only the Goopalo body starts an attack, and no further attacks start here once
        // IsAttacked is set.
        if (!coll.gameObject.CompareTag("GoopaloBody") || IsAttacked) { return; }

        if (inAir) AnimateShootInAir();
        else AnimateShoot();
    }

    void WaypointPassed(int waypointIndex)
    {
        // Each call cuts the tween speed by 10%, for example 1 → 0.9 → 0.81. Index 6 restores the
        // speed to 1.
        _tween.timeScale -= _tween.timeScale * 0.1f;
        switch (waypointIndex)
        {
            case 2: parachute.SetActive(true); break;

            case 5:
                // The parachute plays its closing animation and hides itself when that animation
                // completes.
                parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) => parachute.SetActive(false);
                break;

            case 6: _tween.timeScale = 1f; break;
        }
    }

    IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(_attackDelay);
        PhaseFinished();
    }

    void PhaseFinished()
    {
        if (Health <= 0 && !withHorse)
        {
            return;
        }
        if (!_phase1)
        {
            inAir = false;
            GenerateNextAction();
        }
        else
        {
            // Reaching the end of a path in phase 1 counts as the unit leaving, so it is marked
            // not alive and handed to OnDestraction.
            IsAlive = false;
            OnDestraction();
        }
    }

    private void OnDestroy()
    {
        // GameController may already be gone while objects are being destroyed, so the
        // unsubscription is guarded.
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;
        // Horse units only stop their kinematics instead of running the base death sequence.
        if (!withHorse) base.start_death_sequence();
        else stop_kinematics();
        transform.rotation = Quaternion.identity;
        if (!withHorse) UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
        else
        {
            transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, 0, transform.rotation.eulerAngles.z);
            // The rider object itself is moved under the shake object, so it leaves its parent.
            gameObject.transform.SetParent(GameController.ToShake.gameObject.transform);
        }

        // The dead state that matches the facing is shown, a parachute ragdoll is added if the
        // unit was in the air, and detached parts are parented to that state.
        if (SpawnFromLeft)
        {
            if (inAir) parachute_ragdoll.SetActive(true);
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
        }
        else
        {
            if (inAir) parachute_ragdoll2.SetActive(true);
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
        }
        EnemyStateLife.SetActive(false);
    }

    protected override void UnitDies()
    {
        base.UnitDies();
        // Runs after the base logic, so a horse unit takes the name "horse" only once the base
        // death handling is done.
        if (withHorse) UnitName = "horse";
    }

    #region Animations

    void AnimateShootInAir()
    {
        if (!isNeedToAtackGoopalo)
        {
            return;
        }

        // In the air the reach is shorter. With _hitDistance = 2, a left spawn reaches 2 on the
        // left side and only 1 on the right.
        float hitRangeModificatorLeft = 1.0f;
        float hitRangeModificatorRight = 1.0f;

        if (SpawnFromLeft)
        {
            hitRangeModificatorRight = 0.5f;
        }
        else
        {
            hitRangeModificatorLeft = 0.5f;
        }

        AliveTk2DAnimator.Play("swordsman_attack");
        _isAttacking = true;

        // On the clip's event, the nearer of the Goopalo's two bottom points is hit, but only if
        // it is within that side's reach. Each landed hit first uses up the remaining in-air hits
        // before it sets IsAttacked.
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"));

            var goopalPosition = transform.position;
            var distanceFromLeggy = Math.Abs(goopalPosition.x - GameController.goopController.BottomLeftPoint.position.x);
            var distanceFromRighty = Math.Abs(transform.position.x - GameController.goopController.BottomRightPoint.position.x);

            if (distanceFromLeggy < distanceFromRighty && distanceFromLeggy < _hitDistance * hitRangeModificatorLeft)
            {
                if (_airBornAttacks > 0)
                {
                    _airBornAttacks--;
                }
                else
                {
                    IsAttacked = true;
                }

                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall, false);
            }
            else if (distanceFromRighty < _hitDistance * hitRangeModificatorRight)
            {
                if (_airBornAttacks > 0)
                {
                    _airBornAttacks--;
                }
                else
                {
                    IsAttacked = true;
                }

                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall, false);
            }

            // The handler clears itself, so one animation deals damage at most once.
            AliveTk2DAnimator.AnimationEventTriggered = null;
        };

        // When the attack clip ends, the unit goes back to Idle and the handler clears itself.
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
           {
               _isAttacking = false;
               Debug.Log("Hited In Air");
               AliveTk2DAnimator.Play("Idle");
               AliveTk2DAnimator.AnimationCompleted = null;
           };
    }

    protected void AnimateShoot()
    {
        if (!isNeedToAtackGoopalo)
        {
            return;
        }

        float hitRangeModificatorLeft = 2.0f;
        float hitRangeModificatorRight = 2.0f;

        // A foot soldier pauses its path tween only if no attack is already running, so
        // overlapping attacks do not pause it twice.
        if (!withHorse && !_isAttacking) transform.parent.DOPause();
        AliveTk2DAnimator.Play("Attack");

        if (SpawnFromLeft)
        {
            hitRangeModificatorRight = 1.0f;
        }
        else
        {
            hitRangeModificatorLeft = 1.0f;
        }

        _isAttacking = true;

        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            // The handler is cleared before the damage check, so any further events in the same
            // clip deal no damage.
            AliveTk2DAnimator.AnimationEventTriggered = null;

            SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"));

            var goopalPosition = transform.position;
            var distanceFromLeggy = Math.Abs(goopalPosition.x - GameController.goopController.BottomLeftPoint.position.x);
            var distanceFromRighty = Math.Abs(transform.position.x - GameController.goopController.BottomRightPoint.position.x);

            if (distanceFromLeggy < distanceFromRighty && distanceFromLeggy < _hitDistance * hitRangeModificatorLeft)
            {
                IsAttacked = true;
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall, false);
            }
            else if (distanceFromRighty < _hitDistance * hitRangeModificatorRight)
            {
                IsAttacked = true;
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall, false);
            }
        };

        // When the clip ends, a foot soldier resumes running and its path tween, and a rider
        // returns to Idle.
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
         {
             AliveTk2DAnimator.AnimationCompleted = null;
             if (!withHorse)
             {
                 AliveTk2DAnimator.Play("Run");
                 transform.parent.DOPlay();
             }
             else AliveTk2DAnimator.Play("Idle");
             _isAttacking = false;
         };
    }

    #endregion

    #region Damage

    /// <summary>
    /// A swipe deals 1 damage, then checks the helmet. If the unit died, it updates the kill and
    /// combo counters before the death sequence.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
        {
            return;
        }

        if (GameController.BoosterFuryActivated)
        {
            GetDamage(1, HealsBar);
        }
        else
        {
            GetDamage(1, HealsBar);
        }

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        // Runs after the damage, so the check on Health ≤ 1 sees the reduced value.
        RemoveHelmet();

        if (Health <= 0)
        {
            GameController.Killed++;

            // Clearing this flag allows another magic unit to be spawned.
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

    public void Shake()
    {
        if (Health <= 0)
        {
            return;
        }
        AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1, false);
        // On a rider, the parent's second child is punched as well.
        if (withHorse) UnitParent.transform.GetChild(1).DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1, false);
    }

    public override void Freez()
    {
        base.Freez();
        if (withHorse && horse)
        {
            horse.GetComponent<AudioSource>().Pause();
            horse.Pause();
        }
    }

    public override void UnFreez()
    {
        base.UnFreez();
        if (withHorse && horse)
        {
            horse.GetComponent<AudioSource>().UnPause();
            horse.Resume();
        }
    }

    public override void UnitClicked()
    {
        // This is also the handler for the nuclear event, and it deals 1 damage.
        UnitClicked(1);
    }

    public void UnitClicked(int damage)
    {
        if (Health <= 0)
        {
            return;
        }

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();

        if (Health <= 0)
        {
            // Base click handling runs only on the killing click, followed by a push scaled by the
            // click force.
            base.UnitClicked();
            PushDown(ClickForceMultiplier);
            if (inAir)
                parachute.SetActive(false);
        }
    }

    #endregion

    #region Helmet

    /// <summary>
    /// The helmet adds EnemyStats' HelmetHealth to the unit's health, and the bar is sized to the
    /// new total. For example, 1 + 2 gives a bar of 3.
    /// </summary>
    public void InitHelmet()
    {
        if (hasHelmet)
        {
            Helmet.SetActive(true);
            Health = Health + EnemyStats.Instance.HelmetHealth;
            HealsBar.Initialization((int)Health);
            healsBarRegularPosition = HealsBar.transform.localPosition;
            if (!SpawnFromLeft)
            {
                HealsBar.transform.localPosition = healsBarInvertedPosition;
                HealsBar.transform.localScale = new Vector3(HealsBar.transform.localScale.x * -1, HealsBar.transform.localScale.y, HealsBar.transform.localScale.z);
            }
        }
    }

    public void RemoveHelmet()
    {
        // At health 1 or less, the helmet drops off. It is moved under NotAUnits, becomes a
        // physics body that floats with the unit's flow force, and is destroyed over time.
        // Clearing hasHelmet makes this happen only once.
        if (hasHelmet && Health <= 1)
        {
            Helmet.transform.parent = GameController.NotAUnits;
            Helmet.layer = LayerMask.NameToLayer("enemy");
            Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            FloatingPart fp = Helmet.AddComponent<FloatingPart>();
            fp.SetParameters(GameController, FlowForceMultiplier);
            Helmet.AddComponent<DestroyByTime>();
            HealsBar.HideHeals(0);
            hasHelmet = false;
        }
    }

    #endregion
}
