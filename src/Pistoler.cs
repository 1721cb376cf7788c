/*
 * Drives a pistol enemy that either walks in or drops by parachute, stops at up to two firing
 * spots to shoot the player's base, then walks off and is destroyed. Phase flags and shot counters
 * move it along. GenerateNextAction starts the next walk or an extra shot. Each tween or shot ends
 * in PhaseFinished, which runs AttackWithDelay and then calls GenerateNextAction again, until the
 * last leg destroys the unit. The path overload of InitializeAirborneControl skips this loop: it
 * chains its own fall, a shooting burst and a ground walk. Clicks, swipes and the nuclear event
 * all lower Health, which knocks off the helmet and starts the death sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Pistoler : UnitControl, IHealsDamage, IHelmet {
     public tk2dSpriteAnimator add_dead_anim;
    public GameObject parachute;
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;
    /// <summary>
    /// True while the unit hangs from its parachute. Death handling reads it to show the parachute
    /// ragdoll and hide the live parachute.
    /// </summary>
    public bool inAir = false;
    private Vector3 local_scale;
    
    /// <summary>
    /// False only for airborne units, which take the airborne branch of GenerateNextAction until
    /// they have landed and finished shooting at the first spot.
    /// </summary>
    private bool      phase0                = true;
    private bool      phase1                = false;
    /// <summary>
    /// Despite its name, true means the second firing spot is done or skipped. Airborne init sets
    /// it to the inverse of its argument, so such a unit goes straight home after landing.
    /// </summary>
    private bool      FirstWaypoint         = false;
    private bool      phase3                = false;
    /// <summary>
    /// Shots to fire at the first and second spot. They are drawn so that together they equal the
    /// stats' hitCount.
    /// </summary>
    private int       needHitsPos1;
    private int       needHitsPos2;
    /// <summary>
    /// Counts legs and shots already started at each spot. The 0 value means "not yet walked
    /// there".
    /// </summary>
    private int       hitCountPos1          = 0;
    private int       hitCountPos2          = 0;
    /// <summary>
    /// Number of shots fired during the parachute fall, 1 or 2.
    /// </summary>
    private int       _shotInAir            = 0;
    /// <summary>
    /// Set for airborne units so that a later walk to the first spot moves the unit under the
    /// shaking root.
    /// </summary>
    private bool      wasInAir              = false;
    private bool      ReturnFromFirstPosition;


    private Tween                 tween;
    private bool                 _unitSwiped;
    private List<Vector3>        _waypoints = new List<Vector3>();

    private Vector2 _attackDelayRange;
    private PistolerStats _pistolerStats;

    /// <summary>
    /// Local health bar position used when the unit faces right-to-left. The regular position is
    /// captured in InitHelmet.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(0.404f, 1.397f, 0f);
    private Vector3 healsBarRegularPosition;
    /// <summary>
    /// Fraction of the airborne path between air shots. With 2 shots it is 1/3, so they fire at
    /// about 33% and 67% of the fall.
    /// </summary>
    private float _shootStep;
    /// <summary>
    /// Random sideways offset kept for the whole life, mirrored by SetNoise for units spawned on
    /// the right.
    /// </summary>
    private float _xNoise;


    #region Init

    /// <summary>
    /// Shared setup for both ground and airborne units. It must run before any movement, because it
    /// caches stats, picks random offsets and shot split, and sets UnitParent, which all tweens
    /// move.
    /// </summary>
    private void BaseInitialize() {
        UnitName                 = "pistoler";
        ThisUnitType = UnitType.Pistoler;
        _pistolerStats = (PistolerStats)Stats;
        moveSpeedModifier        = _pistolerStats.speed;
        UnitDamage               = _pistolerStats.damage;
        _attackDelayRange = _pistolerStats.AttackDelayRange;
        // The tiny random z shift below gives units different depths, so overlapping sprites sort
        // more steadily.
        _xNoise = Random.Range(-1.2f, 1.2f);
        transform.Translate(Vector3.forward * Random.Range(-0.01f,0.01f));
        SetNoise();

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Pistoler);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Pistoler);

        // Random.Range with ints excludes the upper bound, so the first spot gets 1..hitCount
        // shots and the second gets the rest. With hitCount 3, a draw of 2 leaves 1 shot for the
        // second spot, and a draw of 3 leaves 0.
        needHitsPos1     = Random.Range(1, _pistolerStats.hitCount + 1);
        needHitsPos2     = _pistolerStats.hitCount - needHitsPos1;
        UnitParent       = gameObject.transform.parent.gameObject;

        InitHelmet();
        // Nuclear use reaches the damage overload of UnitClicked. OnDestroy and
        // start_death_sequence unsubscribe it again.
        GameController.OnNuclearUse += UnitClicked;

        // Orientation is applied one frame later (see ChangeUnitRotation), after the airborne
        // initializers have set SpawnFromLeft.
        StartCoroutine(ChangeUnitRotation());
        
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;
    }

    /// <summary>
    /// Puts the stored x offset onto the local position, negated for units spawned on the right, so
    /// the noise mirrors around the centre.
    /// </summary>
    private void SetNoise() {
        if (SpawnFromLeft) {
            transform.localPosition = new Vector3(_xNoise, transform.localPosition.y, transform.localPosition.z);
        } else {
            transform.localPosition = new Vector3(-_xNoise, transform.localPosition.y, transform.localPosition.z);
        }
    }

    protected override void InitializeControl() {
        BaseInitialize();

        AliveTk2DAnimator.Play("pistoler_walk");
        GenerateNextAction();

        if (UnitIsMagic) {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // The pistol tutorial command runs only the first time a pistoler appears. The flag is
        // stored in ObscuredPrefs so later spawns skip it.
        if (!ObscuredPrefs.HasKey("PistolerTutorial")) {
            var invoker = new CommandInvoker();
            var receiver = FindObjectOfType<TutorialReceiver>();
            ICommand spawnCommand = new PistolerTutorialCmd(receiver);
            invoker.SetCommand(spawnCommand);
            invoker.Run();
            ObscuredPrefs.SetBool("PistolerTutorial", true);
        }
    }
    
    /// <summary>
    /// Sets up an airborne unit that then follows the regular phase machine. GenerateNextAction
    /// sees phase0 false and starts the parachute path chosen by ReturnAirBornPathByWaypoints.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft) {
	    if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode) {
		    isNeedToAtackGoopalo = false;
	    }
	    BaseInitialize();
	    // Int Random.Range excludes 3, so there are 1 or 2 air shots. Two shots give a step of
	    // 1/(2+1).
	    _shotInAir = Random.Range(1, 3);
	    _shootStep = 1f / (_shotInAir + 1);
	    phase0 = false;
	    // Passing false marks the second spot as done, so after landing the unit fires at the
	    // first spot and then walks home.
	    FirstWaypoint = !isFirstWaypoint;
	    SpawnFromLeft = isLeft;
	    inAir = true;
	    wasInAir = true;
	    if (UnitIsMagic) {
		    AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
	    }
	    GenerateNextAction();
    }
    
    /// <summary>
    /// Sets up an airborne unit on a path given by the caller. It falls, keeps shooting until
    /// hitCount shots are spent, walks off from the last path point, and is destroyed. The phase
    /// machine is never entered.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> path) {
	    if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode) {
		    isNeedToAtackGoopalo = false;
	    }
	    BaseInitialize();
	    _shotInAir = Random.Range(1, 3);
	    _shootStep = 1f / (_shotInAir + 1);
	    // AttackWithDelay with ShootAll counts this down by one per shot, so all hitCount shots
	    // are fired after landing.
	    needHitsPos1 = _pistolerStats.hitCount;
        phase0 = false;
	    FirstWaypoint = !isFirstWaypoint;
	    SpawnFromLeft = isLeft;
	    inAir = true;
	    wasInAir = true;
	    _waypoints = path;
	    
	    // The path's first point is also the start position. The ground walk starts from the
	    // path's last point, where the fall ended.
	    StartAirBornMove(_waypoints, _waypoints[0], () => {
		    StartCoroutine(AttackWithDelay(true, () => {
			    StartMoveOnGround(_waypoints[_waypoints.Count - 1], DestroyUnitNow);
		    }));
	    });

	    if (UnitIsMagic) {
		    AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
	    }
    }

    private List<Vector3> ReturnAirBornPathByWaypoints() {
        if (SpawnFromLeft) {
            if (!FirstWaypoint) {
                return  SpawnUper ? waypoint.GetLeftFirstAirborneUp() : waypoint.GetLeftFirstAirborneMiddle();
            }

            return SpawnUper ? waypoint.GetLeftSecondAirborneUp() : waypoint.GetLeftSecondAirborneMiddle();
        }

        if (!FirstWaypoint) {
            return SpawnUper ? waypoint.GetRightFirstAirborneUp() : waypoint.GetRightFirstAirborneMiddle();
        }

        return SpawnUper ? waypoint.GetRightSecondAirborneUp() : waypoint.GetRightSecondAirborneMiddle();
    }

    private List<Vector3> ReturnPathToFirstShotPosition() {
        if (SpawnFromLeft) {
            return  SpawnUper ? waypoint.GetLeftUpGroundLineRespToLeftFirst() : waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
        }
        return SpawnUper ? waypoint.GetRightUpGroundLineRespToRightFirst() : waypoint.GetRightMiddleGroundLineRespToRightFirst();
    }
    /// <summary>
    /// Both SpawnUper branches return the same list, so only SpawnFromLeft affects the result.
    /// </summary>
    private List<Vector3> ReturAllPath() {

	    if (SpawnFromLeft) {
		    if (SpawnUper) {
			    return waypoint.GetLeftMiddleGroundLineRespToEnd();
		    }

		    return waypoint.GetRightMiddleGroundLineRespToEnd();
	    }

	    if (SpawnUper) {
		    return waypoint.GetLeftMiddleGroundLineRespToEnd();
	    }

	    return waypoint.GetRightMiddleGroundLineRespToEnd();
    }

    private List<Vector3> ReturnPathFromFirstShotPositionToSecond() {
        if (SpawnFromLeft) {
            return SpawnUper ? waypoint.GetLeftUpGroundLeftFirstToLeftSecond() : waypoint.GetLeftMiddleGroundLeftFirstToLeftSecond();
        }

        return  SpawnUper ? waypoint.GetRightUpGroundRightFirstToRightSecond() : waypoint.GetRightMiddleGroundRightFirstToRightSecond();
    }

    private List<Vector3> ReturnPathHomeFromSecondShotPosition() {
        if (SpawnFromLeft) {
            return  SpawnUper ? waypoint.GetLeftUpGroundLeftSecondToEnd() : waypoint.GetLeftMiddleGroundLeftSecondToEnd();
        }

         return  SpawnUper ? waypoint.GetRightUpGroundRightSecondToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
    }

    /// <summary>
    /// Linear scan that keeps the first index on ties, because the comparison is strict. An empty
    /// list returns 0.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position) {
        var minDistanceWaypointIndex = 0;
        var minDistance              = float.PositiveInfinity;

        for (var i = 0; i < waypoints.Count; i++) {
            // Converting to Vector2 drops z, so only the x and y distance counts.
            var distance = Vector2.Distance(position, waypoints[i]);

            if (minDistance > distance) {
                minDistance              = distance;
                minDistanceWaypointIndex = i;
            }
        }

        return minDistanceWaypointIndex;
    }

    #endregion

    #region Moving



    /// <summary>
    /// Parachute descent at twice the walking speed. WaypointPassed slows the tween at each
    /// waypoint and controls the parachute. OnComplete fires when the last point is reached.
    /// </summary>
    private void StartAirBornMove(List<Vector3> Path, Vector3 StartPosition, Action OnComplete = null) {
        _waypoints = Path;

        // A path starting on the positive x side rotates the parent 180 degrees about y, so the
        // sprite faces the other way.
        if (_waypoints[0].x > 0) {
            UnitParent.transform.eulerAngles = new Vector3(0, 180, 0);
        }

        AliveTk2DAnimator.Play("pistoler_parachute");
        UnitParent.transform.localPosition = StartPosition;

        // Linear ease with speed-based timing gives a constant base speed. The waypoint callback
        // then scales it through timeScale.
        tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 2f, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
                          .OnWaypointChange(WaypointPassed).OnComplete(() => { OnComplete?.Invoke(); });
    }
    
    private void StartAirBornMove() {

	    _waypoints = ReturnAirBornPathByWaypoints();
	    StartAirBornMove(_waypoints, _waypoints[0], PhaseFinished );
    }

    /// <summary>
    /// Walking leg between fixed points. The unit jumps to Path[0], follows a CatmullRom curve
    /// facing along the path, and calls PhaseFinished at the end.
    /// </summary>
    private void StartMove(Vector3[] Path) {

        UnitParent.transform.localPosition = Path[0];

        tween = UnitParent.transform.DOLocalPath(Path, moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
                          .SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f, null, null)
                          .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// Walks off the field after the path airborne landing. It picks a random side, takes the
    /// ground route from the waypoint nearest startPoint to its end, and moves the unit under the
    /// shaking root.
    /// </summary>
    private void StartMoveOnGround(Vector3 startPoint, Action OnComplete = null) {
        SpawnFromLeft = PlayerData.ReturnRandomByWeight(new[] { true, false }, new float[] { 50, 50});
        Debug.Log(startPoint);
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);
        UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("pistoler_walk");

        // GetRange keeps the nearest waypoint and every later one. With 8 waypoints and the
        // nearest at index 3, indices 3..7 (5 points) are walked.
        var waypointId = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        var waypointsCount = _waypoints.Count - waypointId;
        var waypointList = _waypoints.GetRange(waypointId, waypointsCount);
        UnitParent.transform.localPosition = startPoint;

        tween = UnitParent.transform.DOLocalPath(waypointList.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f, null, null)
            .OnComplete(() => { OnComplete?.Invoke(); });
    }

    #endregion

    /// <summary>
    /// Chooses the next step from the phase flags and counters. The first visit to a spot starts a
    /// walk there. Later visits below the needed count add a shot through PhaseFinished. Once the
    /// count is reached, the next flag is raised and the method calls itself again to move on.
    /// </summary>
    private void GenerateNextAction() {
        if(Health <= 0)
            return;

        // Airborne branch. The first call starts the fall. After landing, extra shots repeat until
        // needHitsPos1, then phase0 and phase1 are both set, so the unit continues with the
        // second-spot logic.
        if (!phase0){
            if (hitCountPos1 == 0) {
                hitCountPos1++;
                StartAirBornMove();
            }
            else if (hitCountPos1 < needHitsPos1) {
                hitCountPos1++;
                PhaseFinished();
            }
            else {
                phase0 = true;
                phase1 = true;
                GenerateNextAction();
            }
        }
        else {
            List<Vector3> path;
            if (!phase1) {
                if (hitCountPos1 == 0) {
                    hitCountPos1++;
                    path = ReturnPathToFirstShotPosition();
                    if (wasInAir) {
                        UnitParent.transform.parent = GameController.ToShake.transform;
                    }

                    AliveTk2DAnimator.Play("pistoler_walk");

                    StartMove(path.ToArray());
                }
                else if (hitCountPos1 < needHitsPos1) {
                    hitCountPos1++;
                    PhaseFinished();
                }
                else {
                    phase1 = true;
                    GenerateNextAction();
                }
            }
            else if (!FirstWaypoint) {
                if (hitCountPos2 == 0) {
                    hitCountPos2++;
                    path = ReturnPathFromFirstShotPositionToSecond();

                    // This only holds when needHitsPos2 is 0. The unit then walks the first-spot
                    // path backwards, flips side, and marks both remaining phases done, so
                    // PhaseFinished destroys it on arrival.
                    if (hitCountPos2 > needHitsPos2) {
                        path = ReturnPathToFirstShotPosition();
                        path.Reverse();
                        FirstWaypoint = true;
                        phase3 = true;
                        SpawnFromLeft = !SpawnFromLeft;
                        StartCoroutine(ChangeUnitRotation());
                    }

                    AliveTk2DAnimator.Play("pistoler_walk");

                    StartMove(path.ToArray());
                }
                else if (hitCountPos2 < needHitsPos2) {
                    hitCountPos2++;
                    PhaseFinished();
                }
                else {
                    FirstWaypoint = true;
                    GenerateNextAction();
                }
            }
            else if (!phase3) {
                phase3 = true;

                path = ReturnPathHomeFromSecondShotPosition();

                AliveTk2DAnimator.Play("pistoler_walk");
                StartMove(path.ToArray());
            }
        }
    }

    /// <summary>
    /// Waits one frame so that SpawnFromLeft has its final value. It then reapplies the x noise and
    /// puts the helmet depth and health bar side to match the facing.
    /// </summary>
    private IEnumerator ChangeUnitRotation() {
        yield return null;
        SetNoise();

        if (!SpawnFromLeft) {
            Helmet.transform.localPosition = new Vector3(Helmet.transform.localPosition.x, Helmet.transform.localPosition.y,  0.01f);
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localEulerAngles               = new Vector3(0f, 180f, 0);
        }
        else {
            Helmet.transform.localPosition = new Vector3(Helmet.transform.localPosition.x, Helmet.transform.localPosition.y, -0.01f);
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Called by the parachute tween at each waypoint index. Index 0 starts the air shots, index 2
    /// opens the parachute, index 5 folds and hides it, and index 6 restores full speed.
    /// </summary>
    private void WaypointPassed(int waypointIndex) {
        // Each call cuts the speed by a tenth. Starting from 1, six calls leave about 0.53, until
        // index 6 resets it to 1.
        tween.timeScale -= (tween.timeScale * 0.1f);

        if (waypointIndex == 0) {
            StartCoroutine(AirBornShoting());
        }
        else if (waypointIndex == 2) {
            parachute.SetActive(true);
        }
        else if (waypointIndex == 5) {
            parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
            parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) => { parachute.SetActive(false); };
        }
        else if (waypointIndex == 6) {
            tween.timeScale = 1;
        }
    }

    /// <summary>
    /// Enter and stay share the same logic, so any overlap keeps reporting a hit while the unit is
    /// alive. A missing UnitControl on the collider is looked up on its parents.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll) {
	    if (Health <= 0)
		    return;
	    
	    var enemyControl = coll.gameObject.GetComponent<UnitControl>();

	    if (!enemyControl) {
		    enemyControl = coll.GetComponentInParent<UnitControl>();
	    }

	    // A stone-mode unit is ignored when checkSpeed() returns true.
	    if (enemyControl && enemyControl.StoneModeActive && checkSpeed())
		    return;

	    UnitHitedBy(enemyControl);
    }

    private void OnTriggerStay2D(Collider2D coll) {
	    if (Health <= 0)
		    return;
	    
	    var enemyControl = coll.gameObject.GetComponent<UnitControl>();

	    if (!enemyControl) {
		    enemyControl = coll.GetComponentInParent<UnitControl>();
	    }

	    if (enemyControl && enemyControl.StoneModeActive && checkSpeed())
		    return;

	    UnitHitedBy(enemyControl);
    }

    private void DestroyUnitNow() {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    /// <summary>
    /// Idle pause of a random length within the stats range, held longer while frozen, then one
    /// shot. In ShootAll mode it restarts itself until needHitsPos1 reaches 0, and only then runs
    /// OnComplete. If the unit is dead when shooting starts, AnimateShoot never calls back, so the
    /// wait does not end and OnComplete is not run.
    /// </summary>
    private IEnumerator AttackWithDelay(bool ShootAll = false, Action OnComplete = null) {
        if (isNeedToAtackGoopalo)
        {
	        AliveTk2DAnimator.Play("pistoler_idle");
            var delay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
            yield return new WaitForSeconds(delay);

            if (isFreez) {
                yield return new WaitUntil(() => !isFreez);
            }

            var isShooting = true;
            // The callback fires when the shot animation completes, so the next pause starts only
            // after the animation is over.
            if (ShootAll) {
                AnimateShoot(() => {
                    isShooting = false;
                    needHitsPos1--;
                });
                yield return new WaitUntil(() => !isShooting);
                if (needHitsPos1 > 0) {
                    StartCoroutine(AttackWithDelay(true, OnComplete));
                    yield break;
                }
            }
            else {
                AnimateShoot(() => {
                    isShooting = false;
                });
                yield return new WaitUntil(() => !isShooting);
            }

            OnComplete?.Invoke();
        } else {
            OnComplete();
        }
    }

    /// <summary>
    /// Checks every fixed update whether the fall tween has passed the next shot threshold, and
    /// fires one shot for each. It stops after _shotInAir shots or on death.
    /// </summary>
    private IEnumerator AirBornShoting() {
        var AirShoting = true;
        var shootsMaked = 0;
        // This side flag is shared by all air shots, so a shot fired out of range flips it for the
        // later shots as well.
        var inverse = SpawnFromLeft;
        while (AirShoting) {
            if (Health <= 0) {
                break;
            }
            if (isNeedToAtackGoopalo) {
                // With 2 shots and a step of 1/3, the first fires at 33% elapsed and the second at
                // 67%.
                if (tween.ElapsedPercentage() >= _shootStep * (shootsMaked + 1)) {
                    shootsMaked++;
                    
                    AliveTk2DAnimator.Play("pistoler_shot");
                    // Damage is dealt on the animation's event frame. The handler clears itself
                    // first, so each animation deals damage once.
                    AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) => {
                        AliveTk2DAnimator.AnimationEventTriggered = null;
                        if (!GameController.ShootRangeIn(SpawnFromLeft, this.gameObject.transform.position.x)) {
                            inverse = !inverse;
                        }

                        GameController.GoopGetDamage(UnitDamage, inverse ? (HitReactionType) 1 : (HitReactionType) 3);
                    };

                    AliveTk2DAnimator.AnimationCompleted = (a, b) => {
                        AliveTk2DAnimator.Play("pistoler_parachute");
                        transform.DOPlay();
                        AliveTk2DAnimator.AnimationCompleted = null;
                    };
                }
            }

            if (shootsMaked >= _shotInAir) {
                AirShoting = false;
            }

            yield return new WaitForFixedUpdate();
        } 
        
    }

    /// <summary>
    /// Plays one shot and applies damage on the animation event. The hit reaction is 1 or 3
    /// depending on side, and flips when ShootRangeIn reports the unit out of range. Both handlers
    /// remove themselves, so a later shot does not stack callbacks.
    /// </summary>
    protected void AnimateShoot(Action OnComplete = null) {
        var inverse = SpawnFromLeft;
        if (Health <= 0) {
            return;
        }
        AliveTk2DAnimator.Play("pistoler_shot");
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) => {
            AliveTk2DAnimator.AnimationEventTriggered = null;
            if (!GameController.ShootRangeIn(SpawnFromLeft, this.gameObject.transform.position.x)) {
                inverse = !inverse;
            }

            SoundManager.PlaySFX("TankShot");
	        GameController.GoopGetDamage(UnitDamage, inverse ? (HitReactionType) 1 : (HitReactionType) 3);
        };

        AliveTk2DAnimator.AnimationCompleted = (a, b) => {
            OnComplete?.Invoke();
            AliveTk2DAnimator.AnimationCompleted = null;
        };
    }

    /// <summary>
    /// Runs at the end of every walk and between shots. While a spot's count is not exceeded, it
    /// shoots and then calls GenerateNextAction. It destroys the unit once phase1, FirstWaypoint
    /// and phase3 are all set.
    /// </summary>
    private void PhaseFinished() {
        if (Health <= 0) {
            return;
        }
        if (!phase1) {
            if (hitCountPos1 <= needHitsPos1) {
                inAir = false;
                StartCoroutine(AttackWithDelay(false,GenerateNextAction));
            }
            else {
                GenerateNextAction();
            }
        }
        else if (!FirstWaypoint) {
            if (hitCountPos2 <= needHitsPos2) 
                StartCoroutine(AttackWithDelay(false, GenerateNextAction));
            else {
                GenerateNextAction();
            }
        }
        else if (!phase3) {
            if (hitCountPos2 <= needHitsPos2)
                StartCoroutine(AttackWithDelay(false, GenerateNextAction));
            else {
                GenerateNextAction();
            }
        }
        else {
            // All phases are done, so the unit leaves the game's list of created units and its
            // parent object is destroyed.
            DestroyUnitNow();
        }
    }

    private void OnDestroy() {
	    if(GameController != null)
		    GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Switches to the dead visuals that match the facing. Units spawned on the right are turned
    /// 180 degrees about y and use the flipped dead state. A parachute ragdoll is added when the
    /// unit dies in the air.
    /// </summary>
    public override void start_death_sequence() {
        base.start_death_sequence();
        GameController.OnNuclearUse -= UnitClicked;
        if (!SpawnFromLeft) {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180, transform.localEulerAngles.z);
            if (inAir)
                parachute_ragdoll2.SetActive(true);
            EnemyStateDeadFlipped.SetActive(true);
        }
        else {
	        if(inAir)
                parachute_ragdoll.SetActive(true);
            EnemyStateDead.SetActive(true);
        }

        EnemyStateLife.SetActive(false);
    }

    /// <summary>
    /// Handler for clicks and the nuclear event. It applies the damage, drops the helmet once
    /// Health is 1 or less, and on death runs the base click logic and pushes the body down with
    /// the click force.
    /// </summary>
    public void UnitClicked(int damage) {

	    if (Health <= 0)
		    return;
	    
	    GetDamage(damage, HealsBar);

	    SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

	    RemoveHelmet();

	    if (Health > 0)
		    return;

	    base.UnitClicked();
	    PushDown(ClickForceMultiplier);
	    if (inAir) {
		    parachute.SetActive(false);
	    }
    }

    /// <summary>
    /// Applies one point of damage, since both branches of the fury check give 1. On a kill it
    /// updates the kill and combo counters, clears the magic-unit flag if needed, and starts the
    /// death sequence.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false) {

	    if (Health <= 0)
		    return;

	    var dmg = GameController.BoosterFuryActivated ? 1 : 1;

	    GetDamage(dmg, HealsBar);

	    SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

	    RemoveHelmet();

	    if (Health > 0) {
		    return;
	    }

	    GameController.Killed++;
	    if (UnitIsMagic) {
		    GameController.MagicUnitSpawned = false;
	    }

	    if (isSecondary) {
		    GameController.KilledWithCombo++;
	    }

	    if (inAir) {
		    parachute.SetActive(false);
	    }
        start_death_sequence();

	    UnitDies();
    }

    public override void UnitClicked() {
        UnitClicked(1);
    }

    public void Shake()
    {
	    if (Health > 0) {
		    AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0,0.3f,0), 0.3f);
	    }
    }


    public HealsBar HealsBar => _healsBar;

    [SerializeField]
    private HealsBar _healsBar;

    public GameObject Helmet => _helmet;

    [SerializeField]
    private GameObject _helmet;

    /// <summary>
    /// With a helmet, Health is raised by the helmet bonus before the bar is initialised, so the
    /// bar shows the combined total. The regular bar position is stored here for
    /// ChangeUnitRotation.
    /// </summary>
    public void InitHelmet() {
		if (hasHelmet) {
			Helmet.SetActive(true);
			Health += EnemyStats.Instance.HelmetHealth;
			HealsBar.Initialization((int)Health);
			healsBarRegularPosition = HealsBar.transform.localPosition;
			if (!SpawnFromLeft) {
				Helmet.transform.localPosition += Vector3.forward * 0.02f;
				HealsBar.transform.localPosition = healsBarInvertedPosition;
				HealsBar.transform.localEulerAngles = new Vector3(0f, 180f, 0);
			}
		}
    }

    /// <summary>
    /// Called after each hit. Once Health is 1 or less, the helmet is detached to NotAUnits, given
    /// physics so it falls, and set to destroy itself on a timer. Clearing hasHelmet makes this
    /// happen only once.
    /// </summary>
    public void RemoveHelmet() {
        if (hasHelmet) {
            if (Health <= 1) {
                Helmet.transform.parent = GameController.NotAUnits;
                Helmet.layer            = LayerMask.NameToLayer("enemy");
                Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
                Helmet.AddComponent<DestroyByTime>();
                HealsBar.HideHeals(0f);
                hasHelmet = false;
            }
        }
    }

    public override void PlayHitSound() {
	    base.PlayHitSound();
    }

    public Unit.FlightState FlightState;

    public Unit.FlightAttackState FlightAttackState;
}
