/*
 * Drives one sword-carrying enemy that walks a ground path, rides a horse, or drops in by
 * parachute along an airborne path, attacks the Goopalo body on contact and dies from clicks,
 * swipes or the nuclear event. One of three initializers sets stats, speed and the OnNuclearUse
 * subscription, then starts a DOTween path on the unit's parent object. _phase1 stages the
 * movement: while it is false the next action moves the unit onto a ground path, and once it is
 * true a finished path removes the unit from the controller and destroys it. Attack animations
 * deal damage from their animation event, chosen by distance to the goop's two bottom points.
 * withHorse changes how death, freezing and destruction treat the parent object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class Swordsman : UnitControl, IHealsDamage, IHelmet
{
    int _attacksCount = 1;
    /// <summary>
    /// Seconds AttackDelay waits before calling PhaseFinished.
    /// </summary>
    float _attackDelay = 1f;
    public tk2dSpriteAnimator add_dead_anim;
    public GameObject parachute, parachute_ragdoll, parachute_ragdoll2;
    /// <summary>
    /// Horse animator; its looped idle sound and animation are paused and resumed by Freez and
    /// UnFreez.
    /// </summary>
    public tk2dSpriteAnimator horse;
    public bool inAir;
    /// <summary>
    /// Base reach in world units to a goop bottom point; the attack methods halve it on the side
    /// away from the spawn side.
    /// </summary>
    float _hitDistance = 2.5f;
    Vector3 local_scale;
    /// <summary>
    /// _phase1 false means the next GenerateNextAction moves the unit onto the ground; true means a
    /// completed path ends the unit. _isFirst picks the first or second airborne and ground
    /// waypoint groups.
    /// </summary>
    bool _spawnFromCopter, _isAttacking, _phase1 = true, _isFirst = true;
    /// <summary>
    /// IsAttacked stops CheckGoopaloHit from starting further attacks. onHorse becomes false when a
    /// rider is killed by a swipe.
    /// </summary>
    public bool IsAttacked, withHorse, onHorse = true;
    /// <summary>
    /// Hits in the air that do not set IsAttacked; the airborne initializer sets 3, so hits one to
    /// three only count down and the fourth sets IsAttacked.
    /// </summary>
    int _airBornAttacks;
    int _attacks;
    bool _wasInAir;
    /// <summary>
    /// Airborne path tween, whose timeScale WaypointPassed changes at each waypoint.
    /// </summary>
    Tween _tween;
    bool unitSwiped;
    List<Vector3> _waypoints = new List<Vector3>();
    private SwordmanStats _swordmanStats;
    private SwordsmanRiderStats _swordmanRiderStats;

    /// <summary>
    /// Bar position recorded by InitHelmet; right-side spawns move the bar to
    /// healsBarInvertedPosition instead.
    /// </summary>
    private Vector3 healsBarRegularPosition;
    private Vector3 healsBarInvertedPosition = new Vector3(0.57f, 1.57f, 0.0f);
    
    [SerializeField] private HealsBar _healsBar;
    [SerializeField] private GameObject _helmet;
    
    public HealsBar HealsBar => _healsBar;
    public GameObject Helmet => _helmet;

    /// <summary>
    /// Dead units ignore contacts. The UnitControl lookup falls back to the parent because the
    /// collider can sit on a child. The result may still be null and is passed to UnitHitedBy as
    /// is.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if(Health <= 0)
            return;

        UnitControl _unitControl = coll.GetComponent<UnitControl>();
        if (_unitControl == null)
            _unitControl = coll.GetComponentInParent<UnitControl>();

        // Only units on foot start a Goopalo attack on entering contact.
        if (!withHorse)
            CheckGoopaloHit(coll);
        UnitHitedBy(_unitControl);
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if(Health <= 0)
            return;

        UnitControl _unitControl = coll.gameObject.GetComponent<UnitControl>();
        if (_unitControl == null)
            _unitControl = coll.gameObject.GetComponentInParent<UnitControl>();

        // A touching unit in stone mode is skipped while checkSpeed() is true. This handler never
        // checks for the Goopalo, so attacks start only on enter.
        if (_unitControl != null && _unitControl.StoneModeActive && checkSpeed())
            return;

        UnitHitedBy(_unitControl);
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    /// <summary>
    /// Setup for a unit on foot. The small random z offset gives overlapping units slightly
    /// different depths.
    /// </summary>
    protected override void InitializeControl()
    {
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "swordsman";
        ThisUnitType = UnitType.Swordsman;
        // Click and swipe force multipliers; the click one is used by PushDown when a click kills
        // the unit.
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Swordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Swordsman);
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // Stats must be a SwordmanStats here, or the cast throws.
        this._swordmanStats = (SwordmanStats)Stats;
        moveSpeedModifier = _swordmanStats.speed;
        UnitParent = transform.parent.gameObject;
        UnitDamage = _swordmanStats.damage;

        // Runs before the speed change and the first action; it adds helmet health to Health and
        // sizes the heals bar from that total.
        InitHelmet();
        // Removed again in start_death_sequence and OnDestroy.
        GameController.OnNuclearUse += UnitClicked;
        // moveSpeed is multiplied in place, so running an initializer twice would apply the
        // modifier twice.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;
        // With _phase1 true and _attacks 0 by default, this starts the ground line path.
        GenerateNextAction();

        if (UnitIsMagic)
            this.AliveTk2DAnimator.transform.GetComponent<Animation>().Play();

        // The tutorial command runs once per device; the key is written after it runs, so later
        // spawns skip it.
        if(!ObscuredPrefs.HasKey("SwordsmanTutorial"))
        {
            var command = new CommandInvoker();
            var tr = GameObject.FindObjectOfType<TutorialReceiver>();
            ICommand swordsmanTutorialCmd = new SwordsmanTutorialCmd(tr);
            command.SetCommand(swordsmanTutorialCmd);
            command.Run();

            ObscuredPrefs.SetBool("SwordsmanTutorial", true);
        }
    }

    /// <summary>
    /// Rider setup. It offsets the parent instead of the unit itself, starts the horse's looped
    /// idle sound, expects SwordsmanRiderStats and does not call InitHelmet. withHorse is set
    /// before GenerateNextAction so the idle animation is chosen.
    /// </summary>
    public void initializeSwordsHorseControl()
    {
        transform.parent.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "swordsman";
        ThisUnitType = UnitType.Swordsman;
        SoundManager.PlaySFXLoop(horse.gameObject, "HorseIdle", true, float.MaxValue, float.MaxValue);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Swordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Swordsman);
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        this._swordmanRiderStats = (SwordsmanRiderStats)Stats;
        moveSpeedModifier = _swordmanRiderStats.speed;
        GameController.OnNuclearUse += UnitClicked;
        UnitParent = transform.parent.gameObject;
        UnitDamage = _swordmanRiderStats.damage;

        moveSpeed *= moveSpeedModifier;
        withHorse = true;
        EnemyType = EnemyType.Infantry;
        GenerateNextAction();

        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();

        if (!ObscuredPrefs.HasKey("HorsemanTutorial"))
        {
            var command = new CommandInvoker();
            var tr = GameObject.FindObjectOfType<TutorialReceiver>();
            ICommand horsemanTutorialCmd = new HorsemanTutorialCmd(tr);
            command.SetCommand(horsemanTutorialCmd);
            command.Run();

            ObscuredPrefs.SetBool("HorsemanTutorial", true);
        }
    }

    /// <summary>
    /// Parachute entry. Time mode turns off Goopalo attacks. _phase1 is set to false, and the
    /// path's own OnComplete hands over to the ground path. The position is nudged 0.004 forward or
    /// back by side, and movement starts at once instead of through GenerateNextAction.
    /// </summary>
    public void initializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> Path)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
            isNeedToAtackGoopalo = false;
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "swordsman";
        ThisUnitType = UnitType.Swordsman;
        _swordmanStats = (SwordmanStats)Stats;
        UnitDamage = _swordmanStats.damage;
        moveSpeedModifier = _swordmanStats.speed;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Swordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Swordsman);
        GameController.OnNuclearUse += UnitClicked;
        UnitParent = transform.parent.gameObject;
        _airBornAttacks = 3;
        _spawnFromCopter = true;
        _phase1 = false;
        SpawnFromLeft = isLeft;
        _isFirst = isFirstWaypoint;
        transform.localPosition += 0.004f * (SpawnFromLeft ? Vector3.forward : Vector3.back);
        inAir = true;
        _wasInAir = true;
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;

        if (UnitIsMagic)
            this.AliveTk2DAnimator.transform.GetComponent<Animation>().Play();

        _waypoints = Path;
        StartAirBornMoving(_waypoints);
    }

    /// <summary>
    /// Sets SpawnFromLeft and _isFirst first, because AirbornedPathLeft and AirbornedPathRight read
    /// them to pick the path.
    /// </summary>
    public void initializeAirborneControl(bool isFirstWaypoint, bool isLeft)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
            isNeedToAtackGoopalo = false;
        SpawnFromLeft = isLeft;
        _isFirst = isFirstWaypoint;
        initializeAirborneControl(isFirstWaypoint, isLeft, SpawnFromLeft ? AirbornedPathLeft() : AirbornedPathRight());
    }

    /// <summary>
    /// SpawnUper picks the upper lane over the middle lane; _isFirst picks the first or second
    /// drop.
    /// </summary>
    private List<Vector3> AirbornedPathLeft()
    {
        if (_isFirst)
        {
            return SpawnUper ? waypoint.GetLeftFirstAirborneUp() : waypoint.GetLeftFirstAirborneMiddle();
        }
        else
        {
            return SpawnUper ? waypoint.GetLeftSecondAirborneUp() : waypoint.GetLeftSecondAirborneMiddle();
        }
    }

    private List<Vector3> AirbornedPathRight()
    {
        if (_isFirst)
        {
            return SpawnUper ? waypoint.GetRightFirstAirborneUp() : waypoint.GetRightFirstAirborneMiddle();
        }
        else
        {
            return SpawnUper ? waypoint.GetRightSecondAirborneUp() : waypoint.GetRightSecondAirborneMiddle();
        }
    }

    /// <summary>
    /// Ground path groups chosen by side, lane and whether this is the first group.
    /// </summary>
    private List<Vector3> NextWayPointsGroupLeft(bool isFirstPhase)
    {
        if (isFirstPhase)
        {
            return SpawnUper ? waypoint.GetLeftUpGroundLeftFirstToEnd() : waypoint.GetLeftMiddleGroundLeftFirstToEnd();
        }
        else
        {
            return SpawnUper ? waypoint.GetLeftUpGroundLeftSecondToEnd() : waypoint.GetLeftMiddleGroundLeftSecondToEnd();
        }
    }

    private List<Vector3> NextWayPointsGroupRight(bool isFirstPhase)
    {
        if (isFirstPhase)
        {
            return SpawnUper ? waypoint.GetRightUpGroundRightFirstToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
        }
        else
        {
            return SpawnUper ? waypoint.GetRightUpGroundRightSecondToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
        }
    }

    /// <summary>
    /// Puts the parent on the first point, then tweens along the whole path at twice moveSpeed,
    /// speed based and linear. The path needs at least one point. WaypointPassed drives the
    /// parachute, and on completion the unit continues on the ground from the last point and clears
    /// inAir.
    /// </summary>
    void StartAirBornMoving(List<Vector3> Path)
    {
        AliveTk2DAnimator.Play("swordsman_parachute");
        UnitParent.transform.localPosition = Path[0];
        _tween = UnitParent.transform.DOLocalPath(Path.ToArray(), moveSpeed * 2, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green)
                    .SetSpeedBased()
                    .SetEase(Ease.Linear)
                    .SetLookAt(0.1f, default(Vector3?), Vector3.left)
                    .OnWaypointChange(WaypointPassed)
                    .OnComplete(()=>
        {
            StartMoveOnGround(Path[Path.Count - 1]);
            inAir = false;
        });
    }

    /// <summary>
    /// Linear scan for the closest waypoint by 2D distance, so z is ignored and ties keep the
    /// earlier index; an empty list returns 0. Example: from (0,0) over (3,0),(1,1),(2,0) the
    /// distances are 3, 1.41 and 2, so it returns 1.
    /// </summary>
    int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int nearestIndex = 0;
        float nearestDist = float.PositiveInfinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            float currentDistance = Vector2.Distance(position, waypoints[i]);
            if (nearestDist > currentDistance)
            {
                nearestDist = currentDistance;
                nearestIndex = i;
            }
        }
        return nearestIndex;
    }

    /// <summary>
    /// Called from GenerateNextAction while _phase1 is false. It sets _phase1 so PhaseFinished ends
    /// the unit when this path completes. It reparents under ToShake only if the unit was in the
    /// air.
    /// </summary>
    void StartMoveOnGround()
    {
        _phase1 = true;

        _waypoints = SpawnFromLeft ? NextWayPointsGroupLeft(_isFirst) : NextWayPointsGroupRight(_isFirst);

        if (_wasInAir)
            UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("swordsman_walk");
        UnitParent.transform.localPosition = _waypoints[0];
        UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f, default(Vector3?), default(Vector3?))
            .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// The landing x picks the side (x &lt; 0 is left). The unit joins the middle ground path at
    /// the waypoint nearest the landing point and follows the rest of it, starting from the landing
    /// point itself. Example: with 6 waypoints and nearest index 2, count is 4, so waypoints 2 to 5
    /// are used.
    /// </summary>
    void StartMoveOnGround(Vector3 startPoint)
    {
        _phase1 = true;
        SpawnFromLeft = startPoint.x < 0.0f;
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);
        UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("swordsman_walk");
        int index = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        int count = _waypoints.Count - index;
        List<Vector3> fromIndexPath = _waypoints.GetRange(index, count);
        UnitParent.transform.localPosition = startPoint;
        UnitParent.transform.DOLocalPath(fromIndexPath.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f, default(Vector3?), default(Vector3?))
            .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// Dead units on foot stop here, but riders carry on. If _phase1 is false it moves to the
    /// ground; otherwise, with no attacks counted, it runs the side and lane line path. A rider
    /// still on the horse idles, a unit on foot walks, and a dismounted rider keeps its current
    /// animation.
    /// </summary>
    void GenerateNextAction()
    {
        if (Health <= 0 && !withHorse)
            return;

        if (!_phase1)
            StartMoveOnGround();
        else
            if (_attacks == 0)
        {
            if (SpawnFromLeft)
            {
                _waypoints = SpawnUper ? waypoint.GetLeftUpGroundLineRespToEnd() : waypoint.GetLeftMiddleGroundLineRespToEnd();
            }
            else
            {
                _waypoints = SpawnUper ? waypoint.GetRightUpGroundLineRespToEnd() : waypoint.GetRightMiddleGroundLineRespToEnd();
            }
            if (withHorse && onHorse)
                AliveTk2DAnimator.Play("swordsman_idle");
            else
            if (onHorse)
                AliveTk2DAnimator.Play("swordsman_walk");

            UnitParent.transform.localPosition = _waypoints[0];
            UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f, default(Vector3?), default(Vector3?))
            .OnComplete(PhaseFinished);
        }
    }

    /// <summary>
    /// An attack starts only on the GoopaloBody tag, only before IsAttacked is set and only when
    /// isNeedToAtackGoopalo is true; inAir picks the in-air variant.
    /// </summary>
    public void CheckGoopaloHit(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("GoopaloBody"))
        {
            if (!IsAttacked)
            {
                if (inAir)
                {
                    if (isNeedToAtackGoopalo)
                        AnimateShootInAir();
                }
                else
                {
                    if (isNeedToAtackGoopalo)
                        AnimateShoot();
                }
            }
        }
    }

    /// <summary>
    /// Each waypoint cuts the airborne speed by 10%, compounding: three waypoints give 0.9^3 ≈
    /// 0.73. Waypoint 2 opens the parachute, 5 plays it backwards and hides it when done, and 6
    /// resets the speed to 1.
    /// </summary>
    void WaypointPassed(int waypointIndex)
    {
        _tween.timeScale -= _tween.timeScale * 0.1f;
        switch (waypointIndex)
        {
            case 2:
                {
                    parachute.SetActive(true);
                    break;
                }
            case 5:
                {
                    parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                    parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) => parachute.SetActive(false);
                    break;
                }
            case 6:
                {
                    _tween.timeScale = 1f;
                    break;
                }

        }
    }

    /// <summary>
    /// Coroutine that waits _attackDelay seconds and then calls PhaseFinished.
    /// </summary>
    IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(_attackDelay);
        PhaseFinished();
    }

    /// <summary>
    /// Path completion handler. Dead units on foot ignore it. While _phase1 is false it clears
    /// inAir and asks for the next action; otherwise it removes the unit under its current UnitName
    /// and destroys the parent.
    /// </summary>
    void PhaseFinished()
    {
        if (Health <= 0 && !withHorse)
            return;

        if (!_phase1)
        {
            inAir = false;
            GenerateNextAction();
        }
        else
        {
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
            Destroy(UnitParent);
        }
    }

    void OnDestroy()
    {
        // Checked so teardown does not fail when the controller is already null.
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Unsubscribes first so the nuclear event no longer reaches a dying unit. Units on foot run
    /// the base death and level the parent's Y rotation. Riders only stop kinematics, level their
    /// own rotation and move under ToShake, leaving the horse parent. The side picks the dead-state
    /// object, and the parachute ragdoll if in the air, as the parent for details.
    /// </summary>
    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;
        if (!gameObject)
        {
            return;
        }

        if (!withHorse)
            base.start_death_sequence();
        else
            stop_kinematics();

        if (!withHorse)
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0f, UnitParent.transform.rotation.eulerAngles.z);
        else
        {
            transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, 0f, transform.rotation.eulerAngles.z);
            gameObject.transform.SetParent(GameController.ToShake.transform);
        }
        if (SpawnFromLeft)
        {
            if (inAir)
            {
                parachute_ragdoll.SetActive(true);
            }
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
        }
        else
        {
            if (inAir)
            {
                parachute_ragdoll2.SetActive(true);
            }
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
        }
        EnemyStateLife.SetActive(false);
    }


    /// <summary>
    /// A rider renames itself "horse" after dying, so the later PhaseFinished removal of the
    /// remaining horse uses that name.
    /// </summary>
    protected override void UnitDies()
    {
        base.UnitDies();

        if (withHorse)
            UnitName = "horse";
    }

    /// <summary>
    /// Attack in the air; reach on the far side is halved (a left spawn reaches 2.5 to the left
    /// point but 1.25 to the right). On the animation event it strikes the nearer point if it is in
    /// reach, else the right point if that is in reach. Each hit spends one airborne attack until
    /// none remain, then sets IsAttacked. The event handler clears itself so each animation deals
    /// at most one hit, and a miss leaves IsAttacked false so a later contact can attack again.
    /// </summary>
    void AnimateShootInAir()
    {
        float hitRangeModificatorLeft = 1f;
        float hitRangeModificatorRight = 1f;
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
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"), false, 0.0f, float.MaxValue, float.MaxValue);
            float distanceLeft = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
            float distanceRight = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
            if (distanceLeft < distanceRight && distanceLeft < _hitDistance * hitRangeModificatorLeft)
            {
                if (_airBornAttacks > 0)
                {
                    _airBornAttacks--;
                }
                else
                {
                    IsAttacked = true;
                }
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall);
            }
            else if (distanceRight < _hitDistance * hitRangeModificatorRight)
            {
                if (_airBornAttacks > 0)
                {
                    _airBornAttacks--;
                }
                else
                {
                    IsAttacked = true;
                }
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall);
            }
            AliveTk2DAnimator.AnimationEventTriggered = null;
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            _isAttacking = false;
            Debug.Log("Hited In Air");
            AliveTk2DAnimator.Play("swordsman_idle");
            AliveTk2DAnimator.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Ground attack. Units on foot pause the parent's path tween unless already attacking and
    /// resume walking when the animation completes; riders go back to idle. Any hit sets IsAttacked
    /// at once, and the handler clears itself before checking distance.
    /// </summary>
    protected void AnimateShoot()
    {
        float hitRangeModificatorLeft = 1f;
        float hitRangeModificatorRight = 1f;
        if (!withHorse)
            if (!_isAttacking)
                transform.parent.DOPause();
        AliveTk2DAnimator.Play("swordsman_attack");
        if (SpawnFromLeft)
        {
            hitRangeModificatorRight = 0.5f;
        }
        else
        {
            hitRangeModificatorLeft = 0.5f;
        }
        _isAttacking = true;
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            AliveTk2DAnimator.AnimationEventTriggered = null;
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"), false, 0.0f, float.MaxValue, float.MaxValue);
            float distanceLeft = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
            float distanceRight = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
            if (distanceLeft < distanceRight && distanceLeft < _hitDistance * hitRangeModificatorLeft)
            {
                IsAttacked = true;
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall);
            }
            else if (distanceRight < _hitDistance * hitRangeModificatorRight)
            {
                IsAttacked = true;
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall);
            }
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            if (!withHorse)
            {
                AliveTk2DAnimator.Play("swordsman_walk");
                transform.parent.DOPlay();
            }
            else
                AliveTk2DAnimator.Play("swordsman_idle");
            _isAttacking = false;
        };
    }

    /// <summary>
    /// Damage path for clicks and the nuclear event. The heals bar is updated through GetDamage,
    /// then the helmet check runs on the new Health. On death it runs the base click handling,
    /// pushes the body down with the click force and hides any open parachute.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if(Health <= 0)
            return;

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue);
        RemoveHelmet();

        if (Health <= 0)
        {
            base.UnitClicked();
            
            PushDown(ClickForceMultiplier);

            if(inAir == true)
            {
                parachute.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A plain click counts as 1 damage.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    /// <summary>
    /// Swipes deal 1 damage either way. On a kill it updates the kill and combo counters, frees the
    /// magic unit slot, dismounts a rider, hides the parachute, and then runs start_death_sequence
    /// before UnitDies.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if(Health <= 0)
            return;
        
        int damage = !GameController.BoosterFuryActivated ? 1 : 1;

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue);
        RemoveHelmet();

        if (Health <= 0)
        {
            unitSwiped = true;
            GameController.Killed++;
            if (UnitIsMagic)
                GameController.MagicUnitSpawned = false;
            if (withHorse)
                onHorse = false;
            if (isSecondary)
                GameController.KilledWithCombo++;

            if (inAir == true)
            {
                parachute.SetActive(false);
            }
            start_death_sequence();
            UnitDies();
        }
    }

    /// <summary>
    /// Punches the sprite up; for riders it also punches the parent's child at index 1, so it
    /// depends on the order of children.
    /// </summary>
    public void Shake()
    {
        if (Health <= 0)
            return;

        AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1);
        if (withHorse)
            UnitParent.transform.GetChild(1).DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1);
    }

    /// <summary>
    /// Riders also pause the parent's tweens, the horse's audio and its animation, each only while
    /// the horse still exists.
    /// </summary>
    public override void Freez()
    {
        if (withHorse)
        {
            if (horse)
            {
                UnitParent.transform.DOPause();
                horse.GetComponent<AudioSource>().Pause();
                horse.Pause();
            }
            if (this != null)
                base.Freez();
        }
        else
            base.Freez();
    }

    public override void UnFreez()
    {
        if (withHorse)
        {
            if (horse)
            {
                UnitParent.transform.DOPlay();
                horse.GetComponent<AudioSource>().UnPause();
                horse.Resume();
            }
            if (this != null)
                base.UnFreez();
        }
        else
            base.UnFreez();
    }

    /// <summary>
    /// Adds helmet health and sizes the bar from the total (for example, 2 + 1 gives 3). The
    /// regular bar position is stored first. Right-side spawns mirror the bar by 180° on Y at a
    /// fixed position and push the helmet 0.02 forward in z.
    /// </summary>
    public void InitHelmet()
    {
        if (!hasHelmet) return;
        
        Helmet.SetActive(true);
        Health += EnemyStats.Instance.HelmetHealth;
        HealsBar.Initialization((int)Health);
        healsBarRegularPosition = HealsBar.transform.localPosition;

        if (SpawnFromLeft)
            return;
        
        HealsBar.transform.localPosition = healsBarInvertedPosition;
        Helmet.transform.position += Vector3.forward * 0.02f;
        HealsBar.transform.localPosition = healsBarInvertedPosition;
        HealsBar.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
    }
    
    /// <summary>
    /// Drops the helmet once Health is 1 or less: it moves under NotAUnits, gets physics and a
    /// timed destroy, and the bar is hidden. Clearing hasHelmet keeps this to a single drop.
    /// Example: at Health 3, the first click leaves 2 with the helmet on, and the second click
    /// leaves 1 and drops it.
    /// </summary>
    public void RemoveHelmet()
    {
        if (!hasHelmet) return;
        if(Health > 1) return;
        
        Helmet.transform.parent = GameController.NotAUnits;
        Helmet.layer = LayerMask.NameToLayer("enemy");
        Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
        Helmet.AddComponent<DestroyByTime>();
        HealsBar.HideHeals(0);
        hasHelmet = false;
    }

    /// <summary>
    /// Units on foot destroy the whole parent; riders destroy only their own object, leaving the
    /// horse parent.
    /// </summary>
    public override void OnDestraction()
    {
        if (!withHorse)
            Destroy(UnitParent);
        else
            Destroy(gameObject);
    }
}
