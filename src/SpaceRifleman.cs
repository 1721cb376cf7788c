/*
 * Drives an enemy shooter that reaches its firing spots either by walking a ground route or by a
 * parachute drop, and fires bursts of pooled laser shots at the goopalo body. On the ground,
 * InitializeControl starts the state machine in ChangeState. Each move is a DOTween path whose
 * completion sets _nextState and calls ChangeState again, and each Attack state runs
 * AttackWithDelay with ChangeState as its continuation. The drop starts in
 * InitializeAirborneControl: WaypointPassed reacts to path indices, AirBornShoting fires at
 * fractions of the tween, and repeated landed bursts then hand off to StartMoveOnGround.
 * needHitsPos1 and needHitsPos2 count the bursts left at each position, and the mirrored x scale
 * of UnitParent, flipped by RotateUnit, sets which way the unit faces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class SpaceRifleman : UnitControl, IHealsDamage, IHelmet {
    public tk2dSpriteAnimator add_dead_anim;
    public GameObject parachute;
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;
    public bool inAir;
    Vector3 local_scale;

    bool phase0 = true;
    bool phase1 = false;
    bool FirstWaypoint = false;
    bool phase3 = false;

    /// <summary>
    /// Bursts still owed at the first and second shooting positions. BaseInitialize splits the
    /// Bursts stat between them. On the airborne route, needHitsPos1 instead counts the bursts
    /// fired after landing.
    /// </summary>
    int needHitsPos1;
    int needHitsPos2;
    int hitCountPos1 = 0;
    int hitCountPos2 = 0;

    List<Vector3> _waypoints = new List<Vector3>();
    /// <summary>
    /// Number of mid-air attacks (1 or 2) and the fraction of tween progress between them;
    /// AirBornShoting reads both.
    /// </summary>
    int _shotInAir;
    /// <summary>
    /// Round-robin pool filled from the children of _shootsCountainer; a shot is requeued as soon
    /// as it is taken, so the pool never empties.
    /// </summary>
    Queue<LazerShot> _shootsPool = new Queue<LazerShot>();
    bool wasInAir;
    bool ReturnFromFirstPosition;
    Tween tween;
    private bool _unitSwiped;
    private float _shootStep;
    private Vector2 _attackDelayRange;
    private SpaceRiflemanStats _SpaceRiflemanStats;
    private ShootingUnitState _lastState;
    private ShootingUnitState _nextState;
    private Transform _goopaloBody;
    [SerializeField]
    private Transform _shootsCountainer;
    [SerializeField]
    private Transform _shootPoint;

    Vector3 healsBarRegularPosition;
    /// <summary>
    /// Health bar local position used while the unit enters from the right and its bar is mirrored.
    /// </summary>
    Vector3 healsBarInvertedPosition = new Vector3(0.6f, 1.356f, 0);
    [SerializeField]
    private HealsBar _healsBar;

    [SerializeField]
    private GameObject _helmet;
    private bool _alreadyAttacked = false;

    public HealsBar HealsBar {
        get { return _healsBar; }
    }

    public GameObject Helmet {
        get { return _helmet; }
    }

    #region Init
    /// <summary>
    /// Shared setup for both entry routes; it must run before any movement, because it fills
    /// UnitParent, the stats, the target body and the shot pool.
    /// </summary>
    private void BaseInitialize()
    {
        UnitName = "SpaceRifleman";
        ThisUnitType = UnitType.SpaceRifleman; ;
        _SpaceRiflemanStats = (SpaceRiflemanStats)this.Stats;
        moveSpeedModifier = _SpaceRiflemanStats.speed;
        moveSpeed *= moveSpeedModifier;
        UnitDamage = _SpaceRiflemanStats.damage;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceRifleman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceRifleman);
        _attackDelayRange = _SpaceRiflemanStats.AttackDelayRange;
        // A 1:1 weight, so about half the units skip the first position entirely (needHitsPos1 =
        // 0).
        bool priorityPhase1 = PlayerData.ReturnRandomByWeight(new bool[] { true, false }, new float[] { 1, 1 });
        if (priorityPhase1)
        {
            needHitsPos1 = 0;
        }
        else
        {
            // Random.Range on ints excludes the upper bound, so this yields 1..Bursts. With Bursts
            // = 3 and a roll of 2, needHitsPos2 becomes 1.
            needHitsPos1 = Random.Range(1, _SpaceRiflemanStats.Bursts + 1);
        }
        needHitsPos2 = _SpaceRiflemanStats.Bursts - needHitsPos1;
        // The target is the transform three parents above the goop controller; AttackWithDelay and
        // LanchLazer aim at its position.
        _goopaloBody = this.GameController.goopController.transform.parent.parent.parent;
        InitHelmet();
        
        this.GameController.OnNuclearUse += UnitClicked;
        this.UnitParent = this.gameObject.transform.parent.gameObject;
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
        this.transform.Translate(Vector3.right * Random.Range(-1f, 1f));
        this.EnemyType = EnemyType.Infantry;

        // Collects the shots first and only then detaches the container, so the shots stay in
        // place while the unit moves or flips. The container is therefore destroyed explicitly in
        // DestroyUnitNow and start_death_sequence.
        foreach (Transform child in _shootsCountainer)
        {
            LazerShot lazer = child.GetComponent<LazerShot>();
            _shootsPool.Enqueue(lazer);
        }
        _shootsCountainer.parent = this.GameController.NotAUnits;

    }

    /// <summary>
    /// Ground entry: a unit that owes no bursts at the first position walks straight through it to
    /// the second.
    /// </summary>
    protected override void InitializeControl() 
    {
        BaseInitialize();

        AliveTk2DAnimator.Play("Idle");
        if (needHitsPos1 == 0)
        {
            _lastState = _nextState = ShootingUnitState.MoveToSecondPosition;
            ChangeState();
        }
        else
        {
            _lastState = _nextState = ShootingUnitState.MoveToFirstPosition;
            ChangeState();
        }
        if (this.UnitIsMagic)
        {
            this.AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Airborne entry: follows the given path under a parachute, then fires needHitsPos1 bursts in
    /// place before walking off along a ground route and destroying itself.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> path)
    {
        BaseInitialize();
        _shotInAir = Random.Range(1, 3);
        // With _shotInAir = 2 the step is 1/3, so AirBornShoting fires at 33% and 67% of the
        // descent; with 1 it fires once at 50%.
        _shootStep = 1f / (_shotInAir + 1);
        // Every burst goes to the landing spot here, since the airborne route never reaches the
        // second position.
        needHitsPos1 = _SpaceRiflemanStats.Bursts;
        phase0 = false;

        
        // Stored inverted; ReturnAirBornPathByWaypoints picks the "First" path sets when
        // FirstWaypoint is false.
        FirstWaypoint = !isFirstWaypoint;
        SpawnFromLeft = isLeft;

        inAir = true;
        wasInAir = true;
        _waypoints = path;

        // The unit starts at the path's first point. When the tween completes, isSwaped makes
        // AttackWithDelay repeat itself until needHitsPos1 runs out. The ground walk then starts
        // from the last drop point.
        StartAirBornMove(_waypoints, _waypoints[0], () => 
        {
                
                StartCoroutine(AttackWithDelay(isSwaped: true, OnComplete: () =>
                {
                    StartMoveOnGround(_waypoints[_waypoints.Count - 1], () => { DestroyUnitNow(); });
                }));
        });

        if (this.UnitIsMagic)
        {
            this.AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }
#endregion

    /// <summary>
    /// Contacts are ignored once dead. A stone-mode unit is also ignored while checkSpeed() holds.
    /// Any other contact, including one where no UnitControl was found, goes to UnitHitedBy.
    /// </summary>
    void OnTriggerEnter2D (Collider2D coll) {
		if (Health <= 0) {
			return;
		}
        UnitControl Unit = coll.gameObject.GetComponent<UnitControl>();
        if (Unit == null)
        {
          Unit = coll.GetComponentInParent<UnitControl>();
        }
        if (Unit && Unit.StoneModeActive && checkSpeed())
        {
            return;
        }
		UnitHitedBy(Unit);
	}
    
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) {
			return;
		}
        UnitControl Unit = coll.gameObject.GetComponent<UnitControl>();
        if (Unit == null)
        {
            Unit = coll.GetComponentInParent<UnitControl>();
        }
        if (Unit != null && Unit.StoneModeActive && checkSpeed())
        {
            return;
        }
        UnitHitedBy(Unit);
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    #region MovmentWaypoints
    /// <summary>
    /// Chooses one of eight airborne paths from the spawn side, FirstWaypoint (inverted) and
    /// SpawnUper; the three helpers below use the same side/height selection.
    /// </summary>
    List<Vector3> ReturnAirBornPathByWaypoints()
    {
        if (SpawnFromLeft)
        {
            if (!FirstWaypoint)
            {
                if (SpawnUper)
                {
                    return waypoint.GetLeftFirstAirborneUp();
                }
                else
                {
                    return waypoint.GetLeftFirstAirborneMiddle();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    return waypoint.GetLeftSecondAirborneUp();
                }
                else
                {
                    return waypoint.GetLeftSecondAirborneMiddle();
                }
            }
        }
        else
        {
            if (!FirstWaypoint)
            {
                if (SpawnUper)
                {
                    return waypoint.GetRightFirstAirborneUp();
                }
                else
                {
                    return waypoint.GetRightFirstAirborneMiddle();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    return waypoint.GetRightSecondAirborneUp();
                }
                else
                {
                    return waypoint.GetRightSecondAirborneMiddle();
                }
            }
        }
    }

    List<Vector3> ReturnPathToFirstShotPosition()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
            {
                return waypoint.GetLeftUpGroundLineRespToLeftFirst();
            }
            else
            {
                return waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
            }
        }
        else
        {
            if (SpawnUper)
            {
                return waypoint.GetRightUpGroundLineRespToRightFirst();

            }
            else
            {
                return waypoint.GetRightMiddleGroundLineRespToRightFirst();
            }
        }
    }

    List<Vector3> ReturnPathFromFirstShotPositionToSecond()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
            {
                return waypoint.GetLeftUpGroundLeftFirstToLeftSecond();
            }
            else
            {
                return waypoint.GetLeftMiddleGroundLeftFirstToLeftSecond();
            }
        }
        else
        {
            if (SpawnUper)
            {
                return waypoint.GetRightUpGroundRightFirstToRightSecond();
            }
            else
            {
                return waypoint.GetRightMiddleGroundRightFirstToRightSecond();
            }
        }
    }

    List<Vector3> ReturnPathHomeFromSecondShotPosition()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
            {
                return waypoint.GetLeftUpGroundLeftSecondToEnd();
            }
            else
            {
                return waypoint.GetLeftMiddleGroundLeftSecondToEnd();
            }
        }
        else
        {
            if (SpawnUper)
            {
                return waypoint.GetRightUpGroundRightSecondToEnd();
            }
            else
            {
                return waypoint.GetRightMiddleGroundRightSecondToEnd();
            }
        }
    }
    #endregion

    /// <summary>
    /// Linear scan by 2D distance, ignoring z. The strict comparison keeps the earliest index on
    /// ties, and an empty list gives 0.
    /// </summary>
    int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int RetIndx = 0;
        float minDist = Mathf.Infinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            float dist = Vector2.Distance(position, waypoints[i]);
            if (minDist > dist)
            {
                minDist = dist;
                RetIndx = i;
            }
        }
        return RetIndx; 
    }
    /// <summary>
    /// Replaces _waypoints with the drop path. Speed is double the ground speed, and the
    /// per-waypoint callback drives the parachute and the mid-air shooting.
    /// </summary>
    void StartAirBornMove(List<Vector3> Path, Vector3 StartPosition, System.Action OnComplete = null)
    {
        _waypoints = Path;

        // Paths starting at positive local x come from the right side, so the parent is mirrored
        // to face inward.
        if (_waypoints[0].x > 0)
        {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }
        AliveTk2DAnimator.Play("Idle");
        UnitParent.transform.localPosition = StartPosition;
        tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 2, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().OnWaypointChange(WaypointPassed).OnComplete(() => {
            if (OnComplete != null)
            {
                OnComplete();
            }
        });
        
    }

    /// <summary>
    /// Used by every ground state. The caller has already placed the unit at Path[0], so the noisy
    /// copy drops its first point to avoid moving back to the start.
    /// </summary>
    void StartMove(List<Vector3> Path, System.Action OnComplete)
    {
        List<Vector3> pathes = CustomWaypoints.AddPathNoise(Path);
        pathes.Remove(pathes[0]);
        tween = UnitParent.transform.DOLocalPath(pathes.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() => {
            OnComplete();
        });
    }

    /// <summary>
    /// Picks a random side and walks the middle ground route from the waypoint nearest startPoint
    /// to its end. The parent is moved under ToShake.
    /// </summary>
    void StartMoveOnGround(Vector3 startPoint, System.Action OnComplete = null)
    {
        SpawnFromLeft = PlayerData.ReturnRandomByWeight(new bool[] { true, false }, new float[] { 50f, 50f });
        Debug.Log(startPoint);
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);
        UnitParent.transform.parent = this.GameController.ToShake.transform;

        AliveTk2DAnimator.Play("Idle");
        int nearestPointIndx = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        int count = _waypoints.Count - nearestPointIndx;
        // GetRange includes the nearest point: with 8 waypoints and nearest index 3, points 3..7
        // (five points) are walked.
        List<Vector3> RespondPoints = _waypoints.GetRange(nearestPointIndx, count);
        UnitParent.transform.localPosition = startPoint;
        tween = UnitParent.transform.DOLocalPath(RespondPoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased()
            .SetLookAt(0.1f).OnComplete(() =>
        {
            if (OnComplete != null)
            {
                OnComplete();
            }
        });
    }

    /// <summary>
    /// Each passed waypoint cuts the tween speed by 10%, so three waypoints leave 0.9^3 ≈ 0.73 of
    /// the original speed until index 6 restores it.
    /// </summary>
    void WaypointPassed(int waypointIndex)
    {
        tween.timeScale -= tween.timeScale * 0.1f;
        switch (waypointIndex)
        {
            // Mid-air shooting starts only once the first waypoint is reached, because it polls
            // this tween's progress.
            case 0:
                StartCoroutine(AirBornShoting());

                break;
            case 2:
                parachute.SetActive(true);
                break;
            // Plays the parachute closing clip and hides the parachute when that clip finishes.
            case 5:

                parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) =>
                {
                    parachute.SetActive(false);
                };
                break;
            case 6:
                tween.timeScale = 1;
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Runs one burst: it waits (random delay unless withOutDelay), then waits while frozen, turns
    /// toward the target and fires between shootsInBurst.x and shootsInBurst.y - 1 shots. Each shot
    /// waits for its own animation to finish.
    /// </summary>
    IEnumerator AttackWithDelay(bool withOutDelay = false, bool isSwaped = false, System.Action OnComplete = null)
    {
        AliveTk2DAnimator.Play("Idle");
        bool wasRotated = false;
        float attackDelay;

        if(withOutDelay)
        {
            attackDelay = 0f;
        }
        else
        {
            attackDelay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
        }
        yield return new WaitForSeconds(attackDelay);
        if (isFreez)
        {
            yield return new WaitUntil(() => !isFreez);
        }

        // Flips temporarily when the target lies behind the unit's spawn-side facing; the flip is
        // undone after the burst so later path moves keep their orientation.
        if (SpawnFromLeft ? _goopaloBody.position.x < transform.position.x : _goopaloBody.position.x > transform.position.x)
        {
            RotateUnit();
            wasRotated = true;
        }

        // The int Random.Range excludes the upper bound: with x = 2 and y = 5 a burst has 2 to 4
        // shots, and with x == y it has exactly x.
        int shootsInBurst = Random.Range((int)_SpaceRiflemanStats.shootsInBurst.x, (int)_SpaceRiflemanStats.shootsInBurst.y);
        for (int i = shootsInBurst; i > 0; i--)
        {
            bool animIsEnd = false;
            AnimateShoot(() => { animIsEnd = true; });
            // AnimateShoot does not call back when Health is zero or below, so a burst running at
            // death stops here.
            yield return new WaitUntil(() => animIsEnd);
        }

        if (wasRotated)
        {
            RotateUnit();
        }

        // For the landed airborne attack, each burst decrements needHitsPos1 and a new burst is
        // started until it reaches 0. The OnComplete handler is passed on and runs once after the
        // final burst. A starting value of 0 or less still gives one burst.
        if(isSwaped)
        {
            needHitsPos1--;
            if(needHitsPos1 > 0)
            {
                StartCoroutine(AttackWithDelay(isSwaped: true, OnComplete: OnComplete));
                yield break;
            }
        }
        if(OnComplete != null)
        {
            OnComplete();
        }
    }
    /// <summary>
    /// Polls the tween every frame and starts an undelayed burst each time progress crosses the
    /// next multiple of _shootStep. It stops after _shotInAir bursts or on death.
    /// </summary>
    IEnumerator AirBornShoting()
    {
        bool AirShoting = true;
        int shootsMaked = 0;
        while (AirShoting)
        {
            if (this.Health <= 0)
            {
                yield break;
            }

            if (tween.ElapsedPercentage()>=_shootStep*(shootsMaked+1))
            {
                shootsMaked++;
                StartCoroutine(AttackWithDelay(true));
                if(shootsMaked>=_shotInAir)
                {
                    AirShoting = false;
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// Plays Fire only when isNeedToAtackGoopalo is set; otherwise it reports completion at once
    /// without firing.
    /// </summary>
    protected void AnimateShoot(System.Action OnComplite)
    {
        if(this.Health <= 0)
        {
            return;
        }

        if (isNeedToAtackGoopalo)
        {
            AliveTk2DAnimator.Play("Fire");
            // Both handlers clear themselves, so a shot fires only on the first animation event
            // and the callback runs once per shot.
            AliveTk2DAnimator.AnimationEventTriggered = (a, clip, frame) => 
            {
                AliveTk2DAnimator.AnimationEventTriggered = null;
                LanchLazer();
            };
            AliveTk2DAnimator.AnimationCompleted = (a, clip) => 
            {
                AliveTk2DAnimator.AnimationCompleted = null;
                OnComplite();
            };
        }
        else
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            OnComplite();
        }
    }
    /// <summary>
    /// Aims a pooled shot from _shootPoint at a point 3 units above the target body, with speed 20
    /// and the unit's damage.
    /// </summary>
    void LanchLazer()
    {
        AudioClip lazerDestroyClip = SoundManager.LoadFromGroup("LazerShot");
        SoundManager.PlaySFX(lazerDestroyClip);

        Vector2 startRotaition = new Vector2(-1, 0);
        Vector2 offSet = Vector2.up * 3f;
        Vector2 finishvector = (Vector2)this._goopaloBody.position+ offSet;
        Vector2 resultVector = (finishvector - (Vector2)_shootPoint.position).normalized;
        // Vector2.Angle is unsigned (0..180) from the left-pointing axis, so the sign is set by
        // height. For example, a target up and to the left at 45° gives direction (-0.71, 0.71),
        // angle 45, and a rotation of -45 because the target is higher.
        float Angle = Vector2.Angle(startRotaition, resultVector);
        if (finishvector.y > _shootPoint.position.y)
        {
            Angle = -Angle;
        }
        // Dequeue then re-enqueue cycles through the shots in order. A shot taken again while
        // still flying is re-initialised by InitMove.
        LazerShot Lazer = _shootsPool.Dequeue();
        _shootsPool.Enqueue(Lazer);
        Lazer.InitMove(this.GameController, this._shootPoint.position, new Vector3(0, 0, Angle), resultVector, 20, _SpaceRiflemanStats.damage);
    }

    #region StateMachineMetods

    /// <summary>
    /// Acts on _nextState. Move states set _lastState and chain back here with Attack on arrival.
    /// Attack uses _lastState to decide which counter to spend, then fires one burst and returns
    /// here. Leaving states end in DestroyUnitNow.
    /// </summary>
    void ChangeState()
    {
        List<Vector3> path = new List<Vector3>();
        switch (_nextState)
        {
            // The unit is placed at the path start, and units from the right are mirrored to face
            // left before walking.
            case ShootingUnitState.MoveToFirstPosition:
                _lastState = ShootingUnitState.MoveToFirstPosition;
                path = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);

                UnitParent.transform.localPosition = path[0];
                if(!SpawnFromLeft)
                {
                    RotateUnit();
                }

                StartMove(path, () => {
                    _nextState = ShootingUnitState.Attack;
                    ChangeState();
                });
                break;
            case ShootingUnitState.MoveToSecondPosition:
                _lastState = ShootingUnitState.MoveToSecondPosition;
                path = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);
                path.AddRange(waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper));

                UnitParent.transform.localPosition = path[0];
                if (!SpawnFromLeft)
                {
                    RotateUnit();
                }

                StartMove(path, () => {
                    _nextState = ShootingUnitState.Attack;
                    ChangeState();
                });
                break;
            // Every Attack entry fires one burst after this switch, including the entry that picks
            // a leaving state; the pending _nextState is applied when that burst completes.
            case ShootingUnitState.Attack:
                switch (_lastState)
                {
                    case ShootingUnitState.MoveToFirstPosition:
                        // Trace with needHitsPos1 = 2: the first entry decrements to 1 and stays
                        // in Attack; the second reaches 0 and queues the move to the second
                        // position. That makes two bursts.
                        if(needHitsPos1>0)
                        {
                            _nextState = ShootingUnitState.Attack;
                            needHitsPos1--;
                        }

                        // When nothing is owed at the second position, the unit leaves from here
                        // instead, going home or onward with equal weight.
                        if (needHitsPos1 == 0)
                        {
                            _lastState = _nextState = ShootingUnitState.MoveFromFirstToSecondPosition;
                            if(needHitsPos2<1)
                            {
                                _nextState = PlayerData.ReturnRandomByWeight(new ShootingUnitState[] { 
                                    ShootingUnitState.MoveHomeFromFirstPosition, ShootingUnitState.MoveToEndFromFirstPosition
                                }, new float[] { 5, 5 });
                            }
                        }
                        break;
                    case ShootingUnitState.MoveToSecondPosition:
                    case ShootingUnitState.MoveFromFirstToSecondPosition:
                        // Trace with needHitsPos2 = 3: entries decrement to 2 and then 1, and the
                        // third entry picks a leaving state. That gives three bursts, and a value
                        // of 0 still gives one.
                        if (needHitsPos2 > 1)
                        {
                            _nextState = ShootingUnitState.Attack;
                            needHitsPos2--;
                        }
                        else
                        {
                            _nextState = PlayerData.ReturnRandomByWeight(new ShootingUnitState[] { ShootingUnitState.MoveHomeFromSecondPosition,
                                ShootingUnitState.MoveToEndFromSecondPosition }, new float[] { 5, 5 });
                        }
                        break;
                    // Any other previous state logs and makes the unit retreat along its entry
                    // path.
                    default:
                        Debug.LogError(_lastState + "is unexpacted in this swith");
                        _nextState = ShootingUnitState.MoveHomeFromFirstPosition;
                        break;
                }
                

                // ChangeState is the continuation, so the state machine advances only after the
                // burst's last shot animation.
                StartCoroutine(AttackWithDelay(OnComplete: ChangeState));
                break;

            // Walks the entry path backwards. The side flag flips so later side-based checks and
            // the health bar match the new direction, and the unit is mirrored to face that way.
            case ShootingUnitState.MoveHomeFromFirstPosition:
                path = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);
                path.Reverse();
                SpawnFromLeft = !SpawnFromLeft;
                ChangeUnitRotation();

                AliveTk2DAnimator.Play("Idle");
                RotateUnit();

                StartMove(path, () => {
                    DestroyUnitNow();
                });
                break;

            // Sets _lastState so the following Attack counts needHitsPos2.
            case ShootingUnitState.MoveFromFirstToSecondPosition:
                _lastState = ShootingUnitState.MoveFromFirstToSecondPosition;
                path = waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper);

                AliveTk2DAnimator.Play("Idle");
                StartMove(path, () => {
                    _nextState = ShootingUnitState.Attack;
                    ChangeState();
                });
                break;

            case ShootingUnitState.MoveHomeFromSecondPosition:
                path = waypoint.GetSpacePathToFirstShootPoint(SpawnFromLeft, SpawnUper);
                path.AddRange(waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper));
                path.Reverse();
                SpawnFromLeft = !SpawnFromLeft;
                ChangeUnitRotation();

                AliveTk2DAnimator.Play("Idle");
                RotateUnit();

                StartMove(path, () => {
                    DestroyUnitNow();
                });
                break;

            case ShootingUnitState.MoveToEndFromFirstPosition:
                path = waypoint.GetSpacePathFromFirstToSecondShotPosition(SpawnFromLeft, SpawnUper);
                path.AddRange(waypoint.GetSpacePathFromSecondShotPositionToEnd(SpawnFromLeft, SpawnUper));

                AliveTk2DAnimator.Play("Idle");
                StartMove(path, () => {
                    DestroyUnitNow();
                });

                break;

            case ShootingUnitState.MoveToEndFromSecondPosition:
                path = waypoint.GetSpacePathFromSecondShotPositionToEnd(SpawnFromLeft, SpawnUper);

                AliveTk2DAnimator.Play("Idle");
                StartMove(path, () => {
                    DestroyUnitNow();
                });
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Both branches mirror the bar's x scale; only the position differs, inverted for right-side
    /// units and regular otherwise.
    /// </summary>
    void ChangeUnitRotation()
    {
        if(!SpawnFromLeft)
        {
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localScale = new Vector3(HealsBar.transform.localScale.x * -1, HealsBar.transform.localScale.y, HealsBar.transform.localScale.z);
        }
        else
        {
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localScale = new Vector3(HealsBar.transform.localScale.x * -1, HealsBar.transform.localScale.y, HealsBar.transform.localScale.z);
        }
    }
    /// <summary>
    /// Mirrors the whole unit; two calls restore the original facing.
    /// </summary>
    void RotateUnit()
    {
        UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
    }
    /// <summary>
    /// Unregisters the unit, then destroys the detached shot container and the parent hierarchy.
    /// </summary>
    void DestroyUnitNow()
    {
        this.GameController.RemoveFromCreatedUnitsCollection(this.UnitName, this.UnitId);
        Destroy(_shootsCountainer.gameObject);
        Destroy(this.UnitParent);
    }
    #endregion

    private void OnDestroy()
    {
        if (this.GameController != null)
        {
            this.GameController.OnNuclearUse -= UnitClicked;
        }
    }

    /// <summary>
    /// Stops reacting to OnNuclearUse, clears the y rotation, shows the parachute ragdoll when
    /// airborne and swaps the alive and dead objects. The shots are destroyed with their container.
    /// </summary>
    public override void start_death_sequence() {
		this.GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
        UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
		if (inAir) {
			parachute_ragdoll.SetActive (true);
		}
        EnemyStateDead.SetActive(true);
        EnemyStateLife.SetActive(false);
        Destroy(this._shootsCountainer.gameObject);
    }
    
    /// <summary>
    /// Applies damage, and the helmet drops off once health is at or below 1. Only a lethal hit
    /// goes on to the base click handling, the push-down force and hiding the parachute.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0) { return; }

        GetDamage(damage, HealsBar);
        
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), oneCopyPerFrame: false);

        RemoveHelmet();

        if (Health > 0) { return; }
        base.UnitClicked();
        PushDown(ClickForceMultiplier);
        if (inAir)
        {
            parachute.SetActive(false);
        }
    }

    /// <summary>
    /// Swipes deal 1 damage, or the fury amount while that booster is active. On a kill the
    /// counters are updated, counting a combo when isSecondary is set, before the death sequence
    /// runs.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0) { return; }

        int damage = this.GameController.BoosterFuryActivated ? EnemyStats.Instance.SubmarineBossFuryDamage : 1;
        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), oneCopyPerFrame: false);
        RemoveHelmet();

        if (Health > 0) { return; }
        this.GameController.Killed++;
        if (UnitIsMagic) { this.GameController.MagicUnitSpawned = false; }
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
    
    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    public void Shake()
    {
        if(Health > 0)
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f);
    }

    #region Helmet
    /// <summary>
    /// A helmet adds HelmetHealth and sizes the bar to the new total. It also records the bar's
    /// regular position and mirrors the bar for right-side units.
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
                HealsBar.transform.localScale = new Vector3(HealsBar.transform.localScale.x * -1, HealsBar.transform.localScale.y, HealsBar.transform.localScale.z);
            }
        }
    }

    public void RemoveHelmet()
    {
        // Runs after every damaging hit. Once health is 1 or less the helmet becomes a loose
        // physics object that removes itself over time, and clearing hasHelmet makes this happen
        // only once.
        if (hasHelmet && Health <= 1)
        {
            Helmet.transform.parent = this.GameController.NotAUnits;
            Helmet.layer = LayerMask.NameToLayer("enemy");
            Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            Helmet.AddComponent<DestroyByTime>();

            HealsBar.HideHeals();
            hasHelmet = false;
        }
    }
    #endregion
}
