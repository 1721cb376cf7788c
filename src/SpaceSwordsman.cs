/*
 * Runs one enemy swordsman unit in three modes: a foot soldier, a horse rider, or a paratrooper
 * dropped along an airborne path. DOTween path tweens on UnitParent drive all movement. Each
 * tween's completion calls PhaseFinished, which either starts the next move through
 * GenerateNextAction or removes and destroys the unit, depending on _phase1. Trigger contacts
 * reach UnitHitedBy, and for foot units also CheckGoopaloHit, whose attack animation event damages
 * the goop when it is near enough. Clicks, swipes and the nuclear event lower Health, knock off
 * the helmet at 1 or less and start the death sequence at zero.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpaceSwordsman : UnitControl, IHealsDamage, IHelmet
{

       /// <summary>
       /// Helmet object, shown by InitHelmet while hasHelmet is set and detached to fall by
       /// RemoveHelmet.
       /// </summary>
       [SerializeField]
       private UnityEngine.GameObject _helmet;
       public tk2dSpriteAnimator add_dead_anim;
       public GameObject parachute;
       public GameObject parachute_ragdoll;
       public GameObject parachute_ragdoll2;
       public tk2dSpriteAnimator horse;
       public tk2dSpriteAnimation tk2dAnimation;
       /// <summary>
       /// Set by the airborne initializer and cleared when the drop ends; it selects the air
       /// attack, the parachute hiding and the parachute ragdoll on death.
       /// </summary>
       public bool inAir;
       private Vector3 local_scale;
       private bool _spawnFromCopter=false;
       /// <summary>
       /// True while an attack animation plays; AnimateShoot pauses the parent's path tween only
       /// when this is still false.
       /// </summary>
       private bool _isAttacking=false;
       /// <summary>
       /// Once true, CheckGoopaloHit ignores every later goop contact, so the unit stops starting
       /// attacks.
       /// </summary>
       public bool IsAttacked=false;
       public bool withHorse;
       /// <summary>
       /// Extra hits allowed in the air before IsAttacked is set; starting at 3 it counts 3→2→1→0,
       /// so the fourth landed air hit locks further attacks.
       /// </summary>
       private int _airBornAttacks;
       /// <summary>
       /// GenerateNextAction compares _attacks with this: zero plays the approach path, below this
       /// count waits _attackDelay, and anything else plays the exit path.
       /// </summary>
       private int _attacksCount = 1;
       /// <summary>
       /// Seconds AttackDelay waits before calling PhaseFinished.
       /// </summary>
       private float _attackDelay = 1;
       /// <summary>
       /// Base reach, in world units, from this unit to a goop bottom corner; the corner on the far
       /// side of the spawn gets half of it.
       /// </summary>
       private float _hitDistance = 5;
       private int _attacks = 0;
       /// <summary>
       /// When false, the next PhaseFinished keeps the unit alive and calls GenerateNextAction.
       /// When true, finishing the current path destroys the unit.
       /// </summary>
       private bool _phase1 = true;
       /// <summary>
       /// Chooses the first or second airborne path and the matching ground path group.
       /// </summary>
       private bool _isFirst = true;
       /// <summary>
       /// Makes the parameterless StartMoveOnGround reparent the unit under the shake root.
       /// </summary>
       private bool _wasInAir=false;
       /// <summary>
       /// The airborne path tween, kept so WaypointPassed can change its timeScale.
       /// </summary>
       private Tween _tween;
       /// <summary>
       /// Current path; each movement method replaces it before tweening along it.
       /// </summary>
       private List<Vector3> _waypoints = new List<Vector3>();
       
       
       /// <summary>
       /// Chooses between the horse and foot idle animations; a swipe kill clears it for horse
       /// riders.
       /// </summary>
       public bool onHorse = true;

        private bool unitSwiped;
        private SpaceSwordmanStats _spaceSwordmanStats;
        private SwordsmanRiderStats _swordmanRiderStats;
        private Vector3 healsBarRegularPosition;
        [SerializeField]
        private HealsBar _healsBar;
        /// <summary>
        /// Local position used for the mirrored health bar on units that spawn from the right.
        /// </summary>
        private Vector3 healsBarInvertedPosition = new Vector3(0.62f, 1.337f, 0f);

    
    public HealsBar HealsBar
    {
        get { return _healsBar; }
    }
    
    public GameObject Helmet
    {
        get { return _helmet; }
    }


    /// <summary>
    /// Ignores contacts once dead. It looks for a UnitControl on the collider, then on its parents,
    /// so unit may still be null when passed to UnitHitedBy. Only foot units check for the goop.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
       {
        if(Health <= 0)
        {
            return;
        }

        UnitControl unit = coll.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        if (!this.withHorse)
        {
            CheckGoopaloHit(coll);
        }

        this.UnitHitedBy(unit);
    }

    
    /// <summary>
    /// Runs for every physics step a contact lasts, with the same lookup as OnTriggerEnter2D. A
    /// unit in stone mode is skipped while checkSpeed returns true.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
        {
            return;
        }

        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.gameObject.GetComponentInParent<UnitControl>();
        }

        if (unit != null && unit.StoneModeActive)
        {
            if(checkSpeed() == true)
            {
                return;
            }
        }
        
        this.UnitHitedBy(unit);
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    /// <summary>
    /// The random z offset of up to ±0.01 gives each unit a slightly different depth.
    /// </summary>
    protected override void InitializeControl()
    {
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));

        UnitName = "SpaceSwordsman";
        ThisUnitType = UnitType.SpaceSwordsman;

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceSwordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceSwordsman);
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // Stats must hold a SpaceSwordmanStats here, or the cast throws InvalidCastException.
        _spaceSwordmanStats = (SpaceSwordmanStats)Stats;
        moveSpeedModifier = _spaceSwordmanStats.speed;
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _spaceSwordmanStats.damage;
        // Routes the nuclear event to UnitClicked(int); start_death_sequence and OnDestroy remove
        // this handler.
        GameController.OnNuclearUse += UnitClicked;
        // InitHelmet reads SpawnFromLeft to mirror the health bar, so the side must be set before
        // this runs.
        InitHelmet();
        // Multiplies in place, so running an initializer twice would compound the speed.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;
        // With _phase1 true and _attacks at 0, this starts the approach path.
        GenerateNextAction();
        if (UnitIsMagic)
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Set-up for a horse rider. It nudges the parent's depth rather than this transform and starts
    /// a looping horse idle sound on the horse object. Stats must be a SwordsmanRiderStats. It
    /// neither adds a helmet nor subscribes to the nuclear event.
    /// </summary>
    public void initializeSwordsHorseControl()
    {
        transform.parent.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));

        UnitName = "swordsman";
        ThisUnitType = UnitType.Swordsman;
        SoundManager.PlaySFXLoop(horse.gameObject, "HorseIdle",true);

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Swordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Swordsman);
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        _swordmanRiderStats = (SwordsmanRiderStats)Stats;
        moveSpeedModifier = _swordmanRiderStats.speed;
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _swordmanRiderStats.damage;
       
        moveSpeed *= moveSpeedModifier;
        this.withHorse = true;

        EnemyType = EnemyType.Infantry;
        GenerateNextAction();
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // Runs the horseman tutorial once: the saved key is written after the command runs, so
        // later spawns skip it.
        if (!ObscuredPrefs.HasKey("HorsemanTutorial"))
        {
            CommandInvoker commandInvoker = new CommandInvoker();
            TutorialReceiver tutorialReceiver = FindObjectOfType<TutorialReceiver>();
            ICommand cmd = new HorsemanTutorialCmd(tutorialReceiver);
            commandInvoker.SetCommand(cmd);
            commandInvoker.Run();

            ObscuredPrefs.SetBool("HorsemanTutorial", true);
        }
    }

    /// <summary>
    /// Set-up for a paratrooper. _phase1 starts false, and the drop tween's completion hands over
    /// to StartMoveOnGround(Vector3), so GenerateNextAction is not called here.
    /// </summary>
    public void initializeAirborneControl(bool isFirstWaypoint,bool isLeft, List<Vector3> Path)
    {
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));

        UnitName = "swordsman";
        ThisUnitType = UnitType.Swordsman;
        _spaceSwordmanStats = (SpaceSwordmanStats)Stats;
        UnitDamage = _spaceSwordmanStats.damage;
        moveSpeedModifier = _spaceSwordmanStats.speed;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Swordsman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Swordsman);
        UnitParent = gameObject.transform.parent.gameObject;
       
        _airBornAttacks = 3;
        _spawnFromCopter = true;
        _phase1 = false;
        SpawnFromLeft = isLeft;
        _isFirst = isFirstWaypoint;
        // Shifts depth by 0.004, toward +z for left spawns and −z for right spawns.
        transform.localPosition += 0.004f * (SpawnFromLeft? Vector3.forward : Vector3.back);
        inAir = true;
        _wasInAir = true;
        moveSpeed *= moveSpeedModifier;

        EnemyType = EnemyType.Infantry;
        
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        _waypoints = Path;
        // Path must hold at least one point, because StartAirBornMoving reads Path[0].
        StartAirBornMoving(_waypoints);
    }
    
    /// <summary>
    /// Sets SpawnFromLeft and _isFirst before the call, since the path argument is evaluated first
    /// and AirbornedPathLeft/Right read both fields.
    /// </summary>
    public void initializeAirborneControl(bool isFirstWaypoint,bool isLeft)
    {
        SpawnFromLeft = isLeft;
        _isFirst = isFirstWaypoint;
        initializeAirborneControl(isFirstWaypoint, isLeft, SpawnFromLeft ? AirbornedPathLeft() : AirbornedPathRight());
    }

    /// <summary>
    /// Picks one of four left-side drop paths from _isFirst and SpawnUper.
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
    /// Ground path for the remaining walk, used only by the parameterless StartMoveOnGround.
    /// </summary>
    private List<Vector3> NextWayPointsGroupLeft(bool isFirstPhase)
    {
        if (isFirstPhase)
        {
            return SpawnUper
                ? waypoint.GetLeftUpGroundLeftFirstToEnd()
                : waypoint.GetLeftMiddleGroundLeftFirstToEnd();
        }
        else
        {
            return SpawnUper
                ? waypoint.GetLeftUpGroundLeftSecondToEnd()
                : waypoint.GetLeftMiddleGroundLeftSecondToEnd();
        }
    }

    private List<Vector3> NextWayPointsGroupRight(bool isFirstPhase)
    {
        if (isFirstPhase)
        {
            return SpawnUper
                ? waypoint.GetRightUpGroundRightFirstToEnd()
                : waypoint.GetRightMiddleGroundRightSecondToEnd();
        }
        else
        {
            return SpawnUper
                ? waypoint.GetRightUpGroundRightSecondToEnd()
                : waypoint.GetRightMiddleGroundRightSecondToEnd();
        }
    }

    /// <summary>
    /// Snaps the parent to Path[0], then moves it along a Catmull-Rom curve at twice moveSpeed.
    /// SetSpeedBased makes that units per second. SetLookAt turns the unit to face along the path,
    /// with Vector3.left as its forward. On completion it starts walking from the last point and
    /// clears inAir.
    /// </summary>
    private void StartAirBornMoving(List<Vector3> Path)
    {
        AliveTk2DAnimator.Play("swordsman_parachute");
        UnitParent.transform.localPosition = Path[0];
        
        _tween = UnitParent.transform
            .DOLocalPath(Path.ToArray(), moveSpeed*2, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f, null, Vector3.left)
            .OnWaypointChange(WaypointPassed)
            .OnComplete(() =>
            {
                StartMoveOnGround(Path[Path.Count - 1]);
                inAir = false;
            });
    }

    /// <summary>
    /// Linear scan using 2D distance, which ignores z. Strict &gt; keeps the earlier index on ties,
    /// and an empty list returns 0. Example: points (0,0), (3,0), (6,0) and position (4,1) give
    /// 4.12, 1.41 and 2.24, so the result is 1.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int resultIndex = 0;
        float minDistance = float.PositiveInfinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            float distance = Vector2.Distance(position, waypoints[i]);
            if (minDistance > distance)
            {
                minDistance = distance;
                resultIndex = i;
            }
        }

        return resultIndex;
    }
    
    /// <summary>
    /// Sets _phase1 to true first, so the completion of this walk destroys the unit in
    /// PhaseFinished. _waypoints must not be empty, because [0] is read.
    /// </summary>
    private void StartMoveOnGround()
    {
        _phase1 = true;
        _waypoints = SpawnFromLeft ? NextWayPointsGroupLeft(_isFirst) : NextWayPointsGroupRight(_isFirst);

        if (_wasInAir)
        {
            UnitParent.transform.parent = GameController.ToShake.transform;
        }
        AliveTk2DAnimator.Play("swordsman_walk");
        UnitParent.transform.localPosition = _waypoints[0];
        
        UnitParent.transform
            .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(PhaseFinished);
    }
    
    /// <summary>
    /// Lands onto the middle ground path from a drop end point. x &lt; 0 counts as the left side,
    /// and x = 0 counts as the right.
    /// </summary>
    private void StartMoveOnGround(Vector3 startPoint)
    {
        _phase1 = true;
        SpawnFromLeft = startPoint.x < 0;
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);
        
        UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("swordsman_walk");
        
        // Keeps the path from the nearest waypoint to the end. Example: 8 waypoints with nearest
        // index 3 give count 5, so indices 3–7.
        var nearestIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        var count = _waypoints.Count - nearestIndex;
        var groundGropEnd = _waypoints.GetRange(nearestIndex, count);

        // The parent starts at the exact landing point, and the tween carries it from there
        // through the remaining waypoints.
        UnitParent.transform.localPosition = startPoint;

        UnitParent.transform
            .DOLocalPath(groundGropEnd.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// Dead foot units stop here. Horse units pass even at zero Health, so the horse's path chain
    /// keeps running after the rider dies.
    /// </summary>
    private void GenerateNextAction()
    {
        if (Health <= 0 && withHorse == false)
        {
            return;
        }

        if (!_phase1)
        {
            StartMoveOnGround();
            return;
        }
        
        // _attacks at 0 selects the approach path.
        if (_attacks == 0)
        {
            _waypoints = waypoint.GetSpaceSwordsManPath(SpawnFromLeft, SpawnUper);
            if (!SpawnFromLeft)
            {
                // Right-side spawns are turned 180° around y so they face left.
                UnitParent.transform.eulerAngles = new Vector3(0, 180, 0);
            } 

            if (withHorse && onHorse)
            {
                AliveTk2DAnimator.Play("swordsman_idle");
            }
            else if (onHorse)
            {
                AliveTk2DAnimator.Play("Idle"); 
            }

            _waypoints = CustomWaypoints.AddPathNoise(_waypoints);
            // The parent is snapped to the first point of the noised path so the tween begins
            // there.
            UnitParent.transform.localPosition = _waypoints[0];

            UnitParent.transform
                .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .OnComplete(PhaseFinished);
        }
        else if (_attacks < _attacksCount)
        {
            // Middle state: idles, waits _attackDelay seconds, then re-enters through
            // PhaseFinished.
            AliveTk2DAnimator.Play("Idle"); 
            this.StartCoroutine(AttackDelay());
        }
        else
        {
            // Exit path, chosen by side and height, that carries the unit off to the end.
            if (SpawnFromLeft)
            {
                _waypoints = SpawnUper
                    ? waypoint.GetLeftUpGroundLeftMeleeToEnd()
                    : waypoint.GetLeftMiddleGroundLeftMeleeToEnd();
            }
            else
            {
                _waypoints = SpawnUper
                    ? waypoint.GetRightUpGroundRightMeleeToEnd()
                    : waypoint.GetRightMiddleGroundRightMeleeToEnd();
            }

            if (withHorse && onHorse)
            {
                AliveTk2DAnimator.Play("swordsman_idle");
            }
            else if (onHorse)
            {
                AliveTk2DAnimator.Play("swordsman_walk");
            }

            UnitParent.transform.localPosition = _waypoints[0];
            UnitParent.transform
                .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
                .SetSpeedBased()
                .SetEase(Ease.Linear)
                .OnComplete(PhaseFinished);
        }
    }

    /// <summary>
    /// Acts only on colliders tagged GoopaloBody and only until IsAttacked is set; inAir picks the
    /// air or ground attack.
    /// </summary>
    public void CheckGoopaloHit(Collider2D coll)
    {
        if (!coll.gameObject.CompareTag("GoopaloBody") || IsAttacked)
        {
            return;
        }

        if (inAir)
        {
            AnimateShootInAir();
        }
        else
        {
            AnimateShoot();
        }
    }

    /// <summary>
    /// Each waypoint cuts timeScale by 10% (1 → 0.9 → 0.81 …), so the descent slows while the
    /// parachute is out. Index 2 opens the parachute, index 5 folds it and hides it when its
    /// animation ends, and index 6 restores full speed after that cut.
    /// </summary>
    private void WaypointPassed(int waypointIndex)
    {
        _tween.timeScale -= _tween.timeScale * 0.1f;
        switch (waypointIndex)
        {
            case 2:
                parachute.SetActive(true);
                break;
            case 5:
                parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (b, c) =>
                {
                    parachute.SetActive(false);
                };
                break;
            case 6:
                _tween.timeScale = 1f;
                break;
        }
    }

    IEnumerator AttackDelay()
    {
        yield return new WaitForSeconds(_attackDelay);
        PhaseFinished();
    }
    
    /// <summary>
    /// Dead foot units stop, as in GenerateNextAction. A path finished with _phase1 false clears
    /// inAir and continues. Otherwise the unit is removed from the controller's created-unit
    /// records and its whole parent object is destroyed.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0 && withHorse == false)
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
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
            Destroy(UnitParent);
        }
    }

    /// <summary>
    /// Checks GameController for null so teardown does not fail when no controller is set.
    /// </summary>
    private void OnDestroy()
    {
        if(this.GameController != null)
        {
            this.GameController.OnNuclearUse -= UnitClicked;
        }
    }
    
    /// <summary>
    /// Foot units run the base death sequence; horse units only stop kinematics. The yaw is reset
    /// to 0, so the death sprites face forward and the side is shown by the normal or flipped dead
    /// object. For riders, only this transform moves under the shake root, away from the horse.
    /// </summary>
    public override void start_death_sequence()
       {
        GameController.OnNuclearUse -= UnitClicked;

        if (!withHorse)
           {
               base.start_death_sequence();
           }
           else
           {
               stop_kinematics();
           }

           if (!withHorse)
           {
               UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0,
                   UnitParent.transform.rotation.eulerAngles.z);
           }
           else
           {
               transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, 0,
                   transform.rotation.eulerAngles.z);
               this.gameObject.transform.SetParent(GameController.ToShake.transform);
           }

           // The parachute ragdoll matching the spawn side is shown only for units killed while
           // still in the air.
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
    /// The name is changed only after base.UnitDies has run, so the base logic sees the original
    /// name.
    /// </summary>
    protected override void UnitDies()
       {
        base.UnitDies();

        if (withHorse)
        {
            UnitName = "horse";
        }
    }

    /// <summary>
    /// Reach toward each goop corner starts at full _hitDistance and is halved on the side away
    /// from the spawn. For a left spawn that is 5 to the left corner and 2.5 to the right. Damage
    /// is applied on the animation event, not at animation start.
    /// </summary>
    private void AnimateShootInAir()
    {
        float hitRangeModificatorLeft = 1;
        float hitRangeModificatorRight = 1;
        if (SpawnFromLeft)
        {
            hitRangeModificatorRight = 0.5f;
        }
        else
        {
            hitRangeModificatorLeft = 0.5f;
        }
        AliveTk2DAnimator.Play("Attack");

        this._isAttacking = true;
        
        AliveTk2DAnimator.AnimationEventTriggered = (
            (a, b, c) =>
            {
                SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"));
                
                float leftDistance
                    = Vector2.Distance(this.transform.position, GameController.goopController.BottomLeftPoint.position);

                float rightDistance
                    = Vector2.Distance(this.transform.position, GameController.goopController.BottomRightPoint.position);

                // Hits the nearer corner if it is in reach. Example, left spawn: left 4 and right
                // 3 fail the first test; 3 < 2.5 is false, so no damage.
                if (leftDistance < rightDistance && (leftDistance < _hitDistance * hitRangeModificatorLeft))
                {
                    if (this._airBornAttacks > 0)
                    {
                        this._airBornAttacks -= 1;
                    }
                    else
                    {
                        this.IsAttacked = true;
                    }

                    this.GameController.GoopGetDamage(this.UnitDamage,HitReactionType.BottomLeftSmall);
                    
                }
                else if (rightDistance < _hitDistance * hitRangeModificatorRight)
                {
                    if (this._airBornAttacks > 0)
                    {
                        this._airBornAttacks -= 1;
                    }
                    else
                    {
                        this.IsAttacked = true;
                    }
                    this.GameController.GoopGetDamage(this.UnitDamage,HitReactionType.BottomRightSmall);
                    
                }

                // The handler clears itself after the first event, so each attack animation deals
                // damage at most once.
                AliveTk2DAnimator.AnimationEventTriggered = null;
            });

        // Returns to Idle when the swing ends and removes this completion handler.
        AliveTk2DAnimator.AnimationCompleted = (
            (a, b) =>
            {
                _isAttacking = false;
                Debug.Log("Hited In Air");
                AliveTk2DAnimator.Play("Idle");
                AliveTk2DAnimator.AnimationCompleted = null;
            });
    }

    /// <summary>
    /// Ground attack. Foot units pause their path tween, unless already attacking, and resume it
    /// when the swing ends; riders keep moving. When isNeedToAtackGoopalo is false it skips the
    /// swing and resumes at once.
    /// </summary>
    protected void AnimateShoot()
    {
        float hitRangeModificatorLeft = 1;
        float hitRangeModificatorRight = 1;
        if (!withHorse && !_isAttacking)
        {
            transform.parent.DOPause();
        }
        
        if (isNeedToAtackGoopalo)
        {
            AliveTk2DAnimator.Play("Attack");

            if (SpawnFromLeft)
            {
                hitRangeModificatorRight = 0.5f;
            }
            else
            {
                hitRangeModificatorLeft = 0.5f;
            }

            this._isAttacking = true;

            AliveTk2DAnimator.AnimationEventTriggered = (
               (a, b, c) =>
               {
                   // Clearing the handler first means a second event in the same animation cannot
                   // hit again.
                   AliveTk2DAnimator.AnimationEventTriggered = null;
                    //Sound   
                    SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"));

                   float leftDistance
                       = Vector2.Distance(this.transform.position, GameController.goopController.BottomLeftPoint.position);

                   float rightDistance
                       = Vector2.Distance(this.transform.position, GameController.goopController.BottomRightPoint.position);

                   if (leftDistance < rightDistance && (leftDistance < _hitDistance * hitRangeModificatorLeft))
                   {
                      
                       // Any landed ground hit sets IsAttacked, so a grounded unit hits the goop
                       // at most once.
                       this.IsAttacked = true;
                        this.GameController.GoopGetDamage(this.UnitDamage,HitReactionType.BottomLeftSmall);
                    }
                   else if (rightDistance < _hitDistance * hitRangeModificatorRight)
                   {
                      
                       this.IsAttacked = true;
                        this.GameController.GoopGetDamage(this.UnitDamage,HitReactionType.BottomRightSmall);
                    }

               });

            AliveTk2DAnimator.AnimationCompleted = (
                (a, b) =>
                {
                    AliveTk2DAnimator.AnimationCompleted = null;
                    if (!withHorse)
                    {
                        AliveTk2DAnimator.Play("Idle");
                        transform.parent.DOPlay();
                    }
                    else
                    {
                        AliveTk2DAnimator.Play("swordsman_idle");
                    }

                    _isAttacking = false;
                });
        }
        else
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            if (!withHorse)
            {
                AliveTk2DAnimator.Play("Idle");
                transform.parent.DOPlay();
            }
            else
            {
                AliveTk2DAnimator.Play("swordsman_idle");
            }

            _isAttacking = false;
        }
    }

    /// <summary>
    /// Handles clicks and the nuclear event with a given damage. Survivors only take the hit and
    /// may lose the helmet. At zero Health it runs the base click death, pushes the unit down with
    /// the click force and hides the parachute.
    /// </summary>
    public void UnitClicked(int damage)
    { if(Health <= 0)
        {
            return;
        }
        
        this.GetDamage(damage, this.HealsBar);

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

        RemoveHelmet();

        
        if (Health > 0)
        {
            return;
        }


        base.UnitClicked();

        this.PushDown(ClickForceMultiplier);

        if (inAir)
        {
            parachute.SetActive(false);
        }
    }

    /// <summary>
    /// A plain click deals 1 damage through the overload above.
    /// </summary>
    public override void UnitClicked()
    {
        this.UnitClicked(1);
    }

    /// <summary>
    /// A swipe deals 1 damage. At zero Health it counts the kill, clears the controller's
    /// magic-unit flag for magic units and dismounts riders. It counts a combo kill when
    /// isSecondary is set, then runs start_death_sequence and UnitDies in that order.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if(Health <= 0)
        {
            return;
        }

        int damage =  GameController.BoosterFuryActivated ? 1 : 1;
        
        GetDamage(damage, HealsBar);
       
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

        RemoveHelmet();
        

        if (Health > 0)
        {
            return;
        }

        unitSwiped = true;
        GameController.Killed++;
      
        if(this.UnitIsMagic)
        {
            this.GameController.MagicUnitSpawned = false;
        }

        

        if (this.withHorse)
        {
            this.onHorse = false;
        }

        if (isSecondary)
        {
            this.GameController.KilledWithCombo++;
        }

        if (inAir)
        {
            parachute.SetActive(false);
        }

       
        start_death_sequence();

       
       
       UnitDies();
    }

    /// <summary>
    /// Upward punch of 0.3 units over 0.3 s with vibrato 10 and elasticity 1. Riders also punch the
    /// parent's second child, so the parent needs at least two children.
    /// </summary>
    public void Shake()
       {
        if(Health <= 0)
        {
            return;
        }

        AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0.0f, 0.3f, 0.0f), 0.3f, 10, 1, false);

        if (this.withHorse)
        {
            UnitParent.transform.GetChild(1).DOPunchPosition(new Vector3(0.0f, 0.3f, 0.0f), 0.3f, 10, 1, false);
        }

       }

    /// <summary>
    /// Besides the base freeze, pauses the horse's sound and animation; horse uses Unity's null
    /// check.
    /// </summary>
    public override void Freez()
    {
        base.Freez();

        if(this.withHorse && this.horse)
        {
            this.horse.GetComponent<AudioSource>().Pause();
            this.horse.Pause();
        }
    }

    public override void UnFreez()
    {
        base.UnFreez();

        if (this.withHorse && this.horse)
        {
            this.horse.GetComponent<AudioSource>().UnPause();
            this.horse.Resume();
        }
    }

    /// <summary>
    /// Adds HelmetHealth to Health and sizes the bar with the total. For right spawns it moves the
    /// bar to healsBarInvertedPosition and mirrors it by negating the x scale.
    /// </summary>
    public void InitHelmet()
    {
        if (this.hasHelmet)
        {
           this.Helmet.SetActive(true);
            this.Health += EnemyStats.Instance.HelmetHealth;
            this.HealsBar.Initialization((int)Health);
            healsBarRegularPosition = HealsBar.transform.localPosition;

            if (!this.SpawnFromLeft)
            {
                this.HealsBar.transform.localPosition = healsBarInvertedPosition;
                this.HealsBar.transform.localScale = new Vector3(this.HealsBar.transform.localScale.x * -1, this.HealsBar.transform.localScale.y, this.HealsBar.transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Fires once, when Health falls to 1 or less with the helmet on. The helmet is moved under
    /// NotAUnits and physics lets it fall, and DestroyByTime is added. Example: if GetDamage
    /// subtracts the damage, Health 3 loses the helmet on the second 1-damage hit and dies on the
    /// third.
    /// </summary>
    public void RemoveHelmet()
    {
       if(this.hasHelmet && this.Health <=1)
        {
           this.Helmet.transform.parent = GameController.NotAUnits;
            this.Helmet.layer = LayerMask.NameToLayer("enemy");
            this.Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            this.Helmet.AddComponent<DestroyByTime>();
            this.HealsBar.HideHeals();
            this.hasHelmet = false;
        }
    }
}
