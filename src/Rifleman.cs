/*
 * The Rifleman enemy walks or parachutes along DOTween paths, stops at ground firing positions to
 * shoot bursts through GameController.GoopGetDamage, and dies from taps, swipes or the nuclear
 * event. Control runs in a loop: GenerateNextAction reads the flags phase0, phase1, FirstWaypoint
 * and phase3 and the hit counters, then starts a move. When the move's tween completes it calls
 * PhaseFinished, which starts AttackWithDelay, whose callback calls GenerateNextAction again. This
 * repeats until the last path ends and DestroyUnitNow removes the unit. BaseInitialize must run
 * first in every entry point, since it casts Stats, subscribes to OnNuclearUse and splits the
 * bursts between the two positions.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Rifleman : UnitControl, IHealsDamage, IHelmet
{
    public tk2dSpriteAnimator add_dead_anim;

    public GameObject parachute;
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;

    /// <summary>
    /// True while the unit is descending by parachute. PhaseFinished clears it when the first
    /// ground attack starts, and the death and hit code read it to pick the parachute ragdoll or
    /// hide the parachute.
    /// </summary>
    public bool inAir = false;

    Vector3 local_scale;


    List<Vector3> _waypoints = new List<Vector3>();
    /// <summary>
    /// A false phase0 means the airborne descent stage is still pending. A true phase1 means the
    /// first firing position is done, and a true phase3 means the walk home has started.
    /// </summary>
    bool phase0 = true;
    bool phase1 = false;
    /// <summary>
    /// A false value routes GenerateNextAction to the second firing position. The airborne
    /// initializers set it to the negation of their argument, so passing false skips the second
    /// position.
    /// </summary>
    bool FirstWaypoint = false;
    bool phase3 = false;
    /// <summary>
    /// These counts are the number of attack stops planned at each firing position, set in
    /// BaseInitialize. hitCountPos1 and hitCountPos2 count the stops already made.
    /// </summary>
    int needHitsPos1 = 0;
    int needHitsPos2 = 0;
    int hitCountPos1 = 0;
    int hitCountPos2 = 0;
    /// <summary>
    /// The number of shots fired during the descent, 1 or 2, because the integer Random.Range
    /// excludes its upper bound.
    /// </summary>
    private int _shotInAir = 0;
    /// <summary>
    /// Marks a unit that started airborne, so it can be reparented under GameController.ToShake
    /// when it starts walking.
    /// </summary>
    private bool wasInAir = false;
    bool ReturnFromFirstPosition = false;
    bool _unitSwiped = false;
    bool _alreadyAttacked;

    #region Tweens
    Tween tween;
    #endregion

    #region AirBorn
    /// <summary>
    /// The share of path progress between airborne shots. With _shotInAir = 2 it is 1/3, so shots
    /// fall at about 33% and 67% of the descent.
    /// </summary>
    float _shootStep;
    #endregion

    #region anim
    /// <summary>
    /// A random horizontal offset in [-1.2, 1.2] that SetNoise applies, mirrored for units that
    /// spawn on the right.
    /// </summary>
    float _xNoise;
    #endregion


    /// <summary>
    /// The minimum (x) and maximum (y) seconds waited before each burst.
    /// </summary>
    Vector2 _attackDelayRange;


    RiflemanStats _riflemanStats;
    /// <summary>
    /// The health bar's local position when the unit faces the other way. healsBarRegularPosition
    /// is captured from the prefab in InitHelmet.
    /// </summary>
    Vector3 healsBarInvertedPosition = new Vector3(0.404f, 1.397f, 0f);
    Vector3 healsBarRegularPosition;

    [SerializeField] HealsBar _healsBar;
    [SerializeField] GameObject _helmet;


    public HealsBar HealsBar { get { return _healsBar; } }
    public GameObject Helmet { get { return _helmet; } }


    /// <summary>
    /// Replaces local x with the noise offset rather than adding to it, and negates it for
    /// right-side spawns so the offset follows the mirrored facing.
    /// </summary>
    void SetNoise()
    {
        if (SpawnFromLeft)
            transform.localPosition = new Vector3(_xNoise, transform.localPosition.y, transform.localPosition.z);
        else
            transform.localPosition = new Vector3(-_xNoise, transform.localPosition.y, transform.localPosition.z);
    }
    /// <summary>
    /// Shared setup called once by each entry point. moveSpeed is multiplied here, so a second call
    /// would scale it again. Stats must really be a RiflemanStats, or the cast throws.
    /// </summary>
    void BaseInitialize()
    {
        UnitName = "Rifleman";
        ThisUnitType = UnitType.Rifleman;
        _riflemanStats = (RiflemanStats)(Stats);
        moveSpeedModifier = _riflemanStats.speed;
        moveSpeed *= moveSpeedModifier;
        UnitDamage = _riflemanStats.damage;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Rifleman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Rifleman);
        _attackDelayRange = _riflemanStats.AttackDelayRange;
        InitHelmet();
        GameController.OnNuclearUse += UnitClicked;
        // Splits the total bursts between the two positions. For example, with Bursts = 3,
        // needHitsPos1 is 1 to 3 and needHitsPos2 gets the remainder, such as 2 and 1, or 3 and 0.
        needHitsPos1 = UnityEngine.Random.Range(1, _riflemanStats.Bursts + 1);
        needHitsPos2 = _riflemanStats.Bursts - needHitsPos1;
        // Moves tween the parent object, so the unit must be spawned under a parent.
        UnitParent = gameObject.transform.parent.gameObject;
        // Gives each unit a slightly different depth along z, up to ±0.01.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));

        _xNoise = UnityEngine.Random.Range(-1.2f, 1.2f);
        SetNoise();
        EnemyType = EnemyType.Infantry;

    }

    /// <summary>
    /// Entry point for a ground spawn. phase0 stays true, so GenerateNextAction begins with the
    /// walk to the first firing position.
    /// </summary>
    protected override void InitializeControl()
    {
        BaseInitialize();



        AliveTk2DAnimator.Play("Run");

        GenerateNextAction();


        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // The tutorial command runs only the first time a rifleman appears, because the stored key
        // then stops it from running again.
        if (!ObscuredPrefs.HasKey("RiflemanTutorial"))
        {
            var Invoker = new CommandInvoker();
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
            ICommand command = new RifleManTutorialCmd(receiver);
            Invoker.SetCommand(command);
            Invoker.Run();
            ObscuredPrefs.SetBool("RiflemanTutorial", true);
        }



    }


    /// <summary>
    /// Entry point for an airborne spawn. With phase0 false, GenerateNextAction starts with
    /// StartAirBornMove and then continues through the normal state loop. In TimeMode the unit
    /// never attacks.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false; 
        }
        BaseInitialize();
        // _shootStep spaces the shots evenly inside the descent. For example, 1 shot gives a step
        // of 1/2, so the unit fires at the halfway point.
        _shotInAir = UnityEngine.Random.Range(1, 3);
        _shootStep = 1f / (_shotInAir + 1);
        phase0 = false;
        FirstWaypoint = !isFirstWaypoint;
        SpawnFromLeft = isLeft;
        inAir = true;
        wasInAir = true;
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
        GenerateNextAction();
	}


    /// <summary>
    /// Airborne entry point that bypasses the state loop. The unit descends along the given path,
    /// repeats bursts until needHitsPos1 reaches zero, runs along a ground line from the path's
    /// last point to its end, then is destroyed. The path must not be empty, since its first point
    /// is also the start position.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft,List<Vector3> path)
    {
		
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }
        BaseInitialize();




        _shotInAir = UnityEngine.Random.Range(1, 3);
        _shootStep = 1f / (_shotInAir + 1);
        needHitsPos1 = _riflemanStats.Bursts;
        phase0 = false;
        FirstWaypoint = !isFirstWaypoint;
        SpawnFromLeft = isLeft;
        inAir = true;
        wasInAir = true;

        _waypoints = path;


        StartAirBornMove(_waypoints, _waypoints[0], () => {
            StartCoroutine(AttackWithDelay(false, true, () => {
                StartMoveOnGround(_waypoints[_waypoints.Count - 1], () =>
                {
                    DestroyUnitNow();
                });
            }));
        });


        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// A hit can land on a child collider, so the lookup falls back to the parent's UnitControl. A
    /// stone-mode unit is ignored while checkSpeed() holds.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0) return;

        UnitControl col = coll.gameObject.GetComponent<UnitControl>();
        if (col == null) col = coll.GetComponentInParent<UnitControl>();

        if (col && col.StoneModeActive && (checkSpeed()))
        {
            return;
        }
        UnitHitedBy(col);
    }

    /// <summary>
    /// Runs the same check every physics step while the colliders overlap, so contact that lasts is
    /// handled as well as the first touch.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) return;

        UnitControl col = coll.gameObject.GetComponent<UnitControl>();
        if (col == null) col = coll.GetComponentInParent<UnitControl>();

        if (col != null && col.StoneModeActive && (checkSpeed()))
        {
            return;
        }
        UnitHitedBy(col);

    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    /// <summary>
    /// Chooses one of eight descent paths by spawn side, upper or middle lane, and whether the
    /// first or second landing point is targeted.
    /// </summary>
    List<Vector3> ReturnAirBornPathByWaypoints()
    {
        if (SpawnFromLeft)
        {
            if (!FirstWaypoint)
            {
                if (SpawnUper) return waypoint.GetLeftFirstAirborneUp();
                else return waypoint.GetLeftFirstAirborneMiddle();
            }
            else
            {
                if (SpawnUper) return waypoint.GetLeftSecondAirborneUp();
                else return waypoint.GetLeftSecondAirborneMiddle();
            }
        }
        else
        {
            if (!FirstWaypoint)
            {
                if (SpawnUper) return waypoint.GetRightFirstAirborneUp();
                else return waypoint.GetRightFirstAirborneMiddle();
            }
            else
            {
                if (SpawnUper) return waypoint.GetRightSecondAirborneUp();
                else return waypoint.GetRightSecondAirborneMiddle();
            }
        }
    }
    List<Vector3> ReturnPathToFirstShotPosition()
    {

        if (SpawnFromLeft)
        {
            if (SpawnUper) return waypoint.GetLeftUpGroundLineRespToLeftFirst();
            else return waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
        }
        else
        {
            if (SpawnUper) return waypoint.GetRightUpGroundLineRespToRightFirst();
            else return waypoint.GetRightMiddleGroundLineRespToRightFirst();
        }
    }

    List<Vector3> ReturnPathFromFirstShotPositionToSecond()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper) return waypoint.GetLeftUpGroundLeftFirstToLeftSecond();
            else return waypoint.GetLeftMiddleGroundLeftFirstToLeftSecond();
        }
        else
        {
            if (SpawnUper) return waypoint.GetRightUpGroundRightFirstToRightSecond();
            else return waypoint.GetRightMiddleGroundRightFirstToRightSecond();

        }

    }

    List<Vector3> ReturnPathHomeFromSecondShotPosition()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper) return waypoint.GetLeftUpGroundLeftSecondToEnd();
            else return waypoint.GetLeftMiddleGroundLeftSecondToEnd();
        }
        else
        {
            if (SpawnUper) return waypoint.GetRightUpGroundRightSecondToEnd();
            else return waypoint.GetRightMiddleGroundRightSecondToEnd();
        }

    }
    /// <summary>
    /// Compares positions in 2D, ignoring z. The strict comparison keeps the earlier index on a
    /// tie, and an empty list returns 0.
    /// </summary>
    int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int result = 0;
        float lastDistance = float.PositiveInfinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            float curDistance = Vector2.Distance(position, waypoints[i]);
            if (lastDistance > curDistance)
            {
                lastDistance = curDistance;
                result = i;
            }
        }
        return result;
    }

    /// <summary>
    /// If the first waypoint lies at positive x, the parent is turned 180° on Y to face the other
    /// way. The descent moves at double walking speed, and each waypoint reached calls
    /// WaypointPassed.
    /// </summary>
    void StartAirBornMove(List<Vector3> Path, Vector3 StartPosition, Action OnComplete = null)
    {
        _waypoints = Path;
        if (_waypoints[0].x > 0)
        {
            UnitParent.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        }
        AliveTk2DAnimator.Play("Idle");
        UnitParent.transform.localPosition = StartPosition;
        tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 2f, PathType.Linear, PathMode.Sideways2D, 10, Color.green)
        .SetSpeedBased().SetEase(Ease.Linear).OnWaypointChange(new TweenCallback<int>(WaypointPassed)).OnComplete(() =>
        {
            if (OnComplete != null)
                OnComplete();
        });
    }
    void StartAirBornMove()
    {
        _waypoints = ReturnAirBornPathByWaypoints();
        StartAirBornMove(_waypoints, _waypoints[0], PhaseFinished);
    }
    /// <summary>
    /// Snaps the unit to the first point, then follows a CatmullRom curve at constant speed while
    /// facing along the path. Its completion always goes to PhaseFinished.
    /// </summary>
    void StartMove(Vector3[] Path)
    {
        UnitParent.transform.localPosition = Path[0];
        tween = UnitParent.transform.DOLocalPath(Path, moveSpeed, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green)
               .SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f).OnComplete(PhaseFinished);
    }

    void StartMoveOnGround(Vector3 startPoint, Action OnComplete = null)
    {
        // The side is chosen 50/50 on each call, independent of the side the unit spawned from.
        SpawnFromLeft = PlayerData.ReturnRandomByWeight<bool>( new bool[] { true, false }, new float[] { 50, 50 });
        Debug.Log(startPoint);
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);
        UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("Run");

        // Walking starts from the ground waypoint nearest the landing point. For example, with 10
        // waypoints and index 3 the nearest, GetRange(3, 7) keeps indices 3 through 9.
        var nearestWaypointIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        var last = _waypoints.Count - nearestWaypointIndex;

        var daWayPoints = _waypoints.GetRange(nearestWaypointIndex, last);

        UnitParent.transform.localPosition = startPoint;
        tween = UnitParent.transform.DOLocalPath(daWayPoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green)
               .SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f).OnComplete(() => 
               {
               if(OnComplete != null) OnComplete.Invoke();
               });
    }
    /// <summary>
    /// Each waypoint change cuts the tween's speed by 10%, and the cuts compound: after three
    /// changes timeScale is 0.729. Waypoint 0 starts the air shots, 2 opens the parachute, 5 plays
    /// the closing animation and hides the parachute when it ends, and 6 restores full speed.
    /// </summary>
    void WaypointPassed(int waypointIndex)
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
                parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) =>
                {
                    parachute.SetActive(false);
                };
                break;
            case 6:
                tween.timeScale = 1f;
                break;
            default:
                break;
        }


    }




    /// <summary>
    /// Plays Idle, waits a random delay unless withOutDelay is set, holds while the unit is frozen,
    /// then fires a random number of shots. Each shot waits for its animation to finish before the
    /// next begins.
    /// </summary>
    IEnumerator AttackWithDelay(bool withOutDelay = false, bool ShotAll = false, Action OnComplete = null)
    {

        AliveTk2DAnimator.Play("Idle");

        yield return new WaitForSeconds(withOutDelay ? 0 : UnityEngine.Random.Range(_attackDelayRange.x, _attackDelayRange.y));

        if (isFreez) yield return new WaitUntil(() => !isFreez);

        if (isNeedToAtackGoopalo)
        {

            // The integer Random.Range excludes the maximum. For example, x = 2 and y = 4 gives 2
            // or 3 shots.
            var shootsInBurst = UnityEngine.Random.Range((int)_riflemanStats.shootsInBurst.x, (int)_riflemanStats.shootsInBurst.y);
            Debug.Log("need Make shots in burst = " + shootsInBurst);
            for (int i = shootsInBurst; i > 0; i--)
            {
                var animIsEnd = false;
                AnimateShoot(() =>
                {
                    animIsEnd = true;
                    Debug.Log("shot");
                });
                yield return new WaitUntil(() => animIsEnd);
            }

            // In ShotAll mode each burst uses up one of needHitsPos1 and restarts this coroutine,
            // passing the callback along, until the count reaches zero. Only the last run calls
            // OnComplete.
            if (ShotAll)
            {
                needHitsPos1--;
                if (needHitsPos1 > 0)
                {
                    StartCoroutine(AttackWithDelay(false, true, OnComplete));
                    yield break;
                }
            }
            if (OnComplete != null)
                OnComplete();


        }
        else
        {
            OnComplete();
        }
    }


    /// <summary>
    /// Each frame, compares the descent tween's progress with the next threshold and fires a burst
    /// without delay when it is crossed. It stops after _shotInAir shots or when the unit dies.
    /// </summary>
    IEnumerator AirBornShoting()
    {
        if (isNeedToAtackGoopalo)
        {
            var AirShoting = true;
            var shootsMaked = 0;
            while (AirShoting)
            {
                if (Health <= 0) yield break;

                if ((tween.ElapsedPercentage(true) >= _shootStep * (shootsMaked + 1)))
                {
                    shootsMaked++;
                    StartCoroutine(AttackWithDelay(true));

                    if (shootsMaked >= _shotInAir)
                    {
                        AirShoting = false;
                    }
                }

                yield return null;
            }
        }
    }


    /// <summary>
    /// Damage is dealt at the shot animation's event frame, not when the animation starts. Both
    /// handlers clear themselves on first use, so a later animation cannot trigger them again. A
    /// dead unit returns without calling OnComplite, so the caller's WaitUntil never finishes and
    /// the attack chain stops.
    /// </summary>
    protected void AnimateShoot(Action OnComplite)
    {
        // The hit reaction is Direct when SpawnFromLeft (read now) agrees with ShootRangeIn (read
        // at the event frame), and Indirect otherwise. For example, a left spawn that is out of
        // range gets Indirect.
        var inverse = SpawnFromLeft;
        if (Health <= 0) return;
        if (isNeedToAtackGoopalo)
        {
            AliveTk2DAnimator.Play("Shot");
            AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
            {
                AliveTk2DAnimator.AnimationEventTriggered = null;
                if (GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x) == false)
                {
                    inverse = !inverse;
                }
                SoundManager.PlaySFX("TankShot");
                GameController.GoopGetDamage(UnitDamage, inverse ? HitReactionType.Direct : HitReactionType.Indirect);
            };



            AliveTk2DAnimator.AnimationCompleted = (a, b) =>
            {

                AliveTk2DAnimator.AnimationCompleted = null;
                OnComplite();
            };
        }
        else
        {
            OnComplite();
        }


    }

    /// <summary>
    /// Advances the state loop. Example for a ground spawn with needHitsPos1 = 2 and needHitsPos2 =
    /// 1: the unit walks to position 1, attacks twice, walks to position 2, attacks once, walks
    /// home, and then PhaseFinished destroys it. Each repeat stop at the same position goes through
    /// PhaseFinished without moving.
    /// </summary>
    void GenerateNextAction()
    {
        if (Health <= 0) return;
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
                // Airborne units set both flags here, so after landing they skip the walk to the
                // first position and continue with the second-position branch.
                phase0 = true;
                phase1 = true;
                GenerateNextAction();
            }
        }
        else if (!phase1)
        {
            if (hitCountPos1 == 0)
            {
                hitCountPos1++;
                List<Vector3> path = ReturnPathToFirstShotPosition();
                if (wasInAir)
                {
                    UnitParent.transform.parent = GameController.ToShake.transform;
                }
                AliveTk2DAnimator.Play("Run");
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
                List<Vector3> path = ReturnPathFromFirstShotPositionToSecond();
                // This holds only when needHitsPos2 is 0. The unit then walks its first-position
                // path in reverse, turns to the other side, and marks every stage done, so
                // arriving ends in DestroyUnitNow.
                if (hitCountPos2 > needHitsPos2)
                {
                    path = ReturnPathToFirstShotPosition();
                    path.Reverse();
                    FirstWaypoint = true;
                    phase3 = true;
                    SpawnFromLeft = !SpawnFromLeft;
                    StartCoroutine(ChangeUnitRotation());
                }
                AliveTk2DAnimator.Play("Run");
                StartMove(path.ToArray());
            }
            else if (hitCountPos2 < needHitsPos2)
            {
                hitCountPos2++;
                PhaseFinished();
            }
            else
            {
                FirstWaypoint = true;
                GenerateNextAction();
            }
        }
        else if (!phase3)
        {
            phase3 = true;
            List<Vector3> path = ReturnPathHomeFromSecondShotPosition();
            AliveTk2DAnimator.Play("Run");
            StartMove(path.ToArray());
        }
    }

    /// <summary>
    /// Waits one frame, then reapplies the noise and moves the helmet in front of or behind the
    /// body along z. It also moves and mirrors the health bar to match the new facing.
    /// </summary>
    IEnumerator ChangeUnitRotation()
    {
        yield return null;
        SetNoise();
        if (!SpawnFromLeft)
        {
            Helmet.transform.localPosition = new Vector3(Helmet.transform.localPosition.x, Helmet.transform.localPosition.y, 0.01f);
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            Helmet.transform.localPosition = new Vector3(Helmet.transform.localPosition.x, Helmet.transform.localPosition.y, -0.01f);
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localEulerAngles = Vector3.zero;
        }

    }

    /// <summary>
    /// Called when a move completes and for each repeat stop. It attacks while the stop count is
    /// still within the planned number, then hands back to GenerateNextAction. Once phase3 is set,
    /// reaching the end of the path destroys the unit.
    /// </summary>
    void PhaseFinished()
    {

        if (Health <= 0) return;
        if (!phase1)
        {
            if (hitCountPos1 <= needHitsPos1)
            {

                // Landing is marked here, so the death code stops treating the unit as airborne.
                inAir = false;
                StartCoroutine(AttackWithDelay(false, false, GenerateNextAction));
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
                StartCoroutine(AttackWithDelay(false, false, GenerateNextAction));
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
                StartCoroutine(AttackWithDelay(false, false, GenerateNextAction));
            }
            else
            {
                GenerateNextAction();
            }
        }
        else
        {
            DestroyUnitNow();
        }

    }

    /// <summary>
    /// The controller's record is removed before the parent is destroyed, and destroying the parent
    /// removes the whole unit hierarchy.
    /// </summary>
    void DestroyUnitNow()
    {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, this.UnitId);
        Destroy(UnitParent);
    }

    void OnDestroy()
    {
        if (GameController != null) GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Shows the normal or the flipped dead state by spawn side, adding a parachute ragdoll if the
    /// unit dies in the air. Removing the nuclear handler again has no effect if it is already
    /// gone.
    /// </summary>
    public override void start_death_sequence()
    {
        base.start_death_sequence();


        if (!SpawnFromLeft)
        {
            if (inAir)
            {
                parachute_ragdoll2.SetActive(true);
            }

            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180, transform.localEulerAngles.z);
            EnemyStateDeadFlipped.SetActive(true);
        }
        else
        {
            if (inAir)
            {
                parachute_ragdoll.SetActive(true);
            }

            EnemyStateDead.SetActive(true);
        }

        this.GameController.OnNuclearUse -= UnitClicked;

        EnemyStateLife.SetActive(false);

    }

    /// <summary>
    /// Also serves as the OnNuclearUse handler, with the event's damage value. The push-down and
    /// base click logic run only on the hit that kills.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0) return;
        this.GetDamage(damage, this.HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();

        if (Health > 0) return;

        base.UnitClicked();
        this.PushDown(this.ClickForceMultiplier);

        if (inAir)
        {
            parachute.SetActive(false);
        }

    }

    /// <summary>
    /// The swipe deals 1 damage whether or not the fury booster is active. Kill counters, the combo
    /// counter and the magic-unit flag change only on the killing swipe.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0) return;
        int resultDamage = GameController.BoosterFuryActivated ? 1 : 1;
        this.GetDamage(resultDamage, this.HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();    
        if (Health > 0) return;

        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }
        if (isSecondary)
        {
            GameController.KilledWithCombo++;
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

    /// <summary>
    /// Punches only the alive sprite upward, and only while the unit has health left.
    /// </summary>
    public void Shake()
    {
        if (Health > 0)
        {
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f), 0.3f, 10, 1f);
        }
    }

    /// <summary>
    /// A helmet adds EnemyStats.Instance.HelmetHealth to Health, and the bar is initialized with
    /// the total. The regular bar position is recorded before any flip so ChangeUnitRotation can
    /// restore it.
    /// </summary>
    public void InitHelmet()
    {
        if (hasHelmet)
        {
            Helmet.SetActive(true);
            Health += EnemyStats.Instance.HelmetHealth;
            HealsBar.Initialization((int)Health);
            healsBarRegularPosition = HealsBar.transform.localPosition;
            if(!SpawnFromLeft)
            {
                Helmet.transform.localPosition += Vector3.forward * 0.02f;
                HealsBar.transform.localPosition = healsBarInvertedPosition;
                HealsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
    }

    /// <summary>
    /// Drops the helmet once Health falls to 1 or less. For example, with base 1 plus helmet 1, the
    /// first hit leaves 1 and drops it. The helmet becomes a free physics object that DestroyByTime
    /// removes later. Clearing hasHelmet keeps this from running twice.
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
}
