/*
 * Drives one water rifleman enemy through scripted DOTween moves and shooting bursts that hit
 * through GameController.GoopGetDamage; the unit starts either on the ground or coming down by
 * parachute. GenerateNextAction and PhaseFinished form a loop: each path tween ends in
 * PhaseFinished, which either starts a delayed burst through AttackWithDelay that calls back into
 * GenerateNextAction, or calls it directly, while the phase flags and hit counters pick the next
 * leg. One of the initializers must run first so that stats, burst quotas and UnitParent are set
 * before any move. The path-based airborne initializer skips that loop and chains its landing,
 * repeated bursts and a ground run through callbacks. Click, swipe and nuclear-use damage share
 * the helmet and health bar handling, and GenerateNextAction and PhaseFinished return early once
 * Health is zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Юнит - водяной воин, приземляется на парашюте и бежит, стреляет, бежит и стреляет.
/// </summary>
public class WaterRifleman : WaterUnitControl, IHealsDamage, IHelmet
{
    public tk2dSpriteAnimator add_dead_anim;
    public GameObject parachute;
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;
    /// <summary>
    /// Set by the airborne initializers and cleared when PhaseFinished starts a burst before
    /// phase1; while it is set, a killing click or swipe also hides the parachute.
    /// </summary>
    public bool         inAir = false;

    private float _shootStep;                               // шаг изменения точек стрельбы в аирбоне.
    private Vector2 _attackDelayRange;
    private WaterRiflemanStats _waterRiflemanStats;
    [SerializeField] private HealsBar _healsBar;
    [SerializeField] private GameObject _helmet;
    private Vector3 local_scale;
    private bool _unitSwiped;
    private bool _alreadyAttacked;
    /// <summary>
    /// False selects the airborne branch of GenerateNextAction; ground units keep it true.
    /// </summary>
    private bool phase0 = true;
    private bool phase1 = false; // юнит не начинал второе передвижение
    /// <summary>
    /// Once true, the second shooting position is done or skipped and only the final leg remains;
    /// the airborne initializers set it to the inverse of their argument.
    /// </summary>
    private bool FirstWaypoint = false;
    /// <summary>
    /// Set when the final leg starts, so the next PhaseFinished destroys the unit instead of
    /// attacking.
    /// </summary>
    private bool phase3 = false;
    /// <summary>
    /// Burst quotas for the first and second shooting positions.
    /// </summary>
    private int needHitsPos1;
    private int needHitsPos2;
    /// <summary>
    /// Each counter counts the move into its position plus each repeated stop, so a quota of N
    /// yields N bursts.
    /// </summary>
    private int hitCountPos1;
    private int hitCountPos2;
    private int _shotInAir;
    /// <summary>
    /// Unlike inAir this stays set after landing, so the ground leg knows to move the unit under
    /// the shake root.
    /// </summary>
    private bool wasInAir;
    private bool ReturnFromFirstPosition = false;
    private List<Vector3> _waypoints = new List<Vector3>();
    private Tween tween;
    private bool isFirstPosition;
    /// <summary>
    /// Fixed health bar offset used for right-side spawns when a helmet is present.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(0.5f, 1.4f, 0);
    private Vector3 healsBarRegularPosition;

    public HealsBar HealsBar
    {
        get { return _healsBar; }
    }

    public GameObject Helmet
    {
        get { return _helmet; }
    }

    /// <summary>
    /// Общий инициализатор для обычного и десантного типов этого юнита.
    /// </summary>
    private void BaseInitialize()
    {
        UnitName = "WaterRifleman";
        ThisUnitType = UnitType.WaterRifleman;
        // Stats must hold a WaterRiflemanStats, or this cast throws.
        _waterRiflemanStats = (WaterRiflemanStats) Stats;
        moveSpeedModifier = _waterRiflemanStats.speed;
        moveSpeed *= moveSpeedModifier;
        UnitDamage = _waterRiflemanStats.damage;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.WaterRifleman);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.WaterRifleman);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.WaterRifleman);
        // The drift has a magnitude of 1.8 to 3.6 and a random sign; the int Range(0, 2) returns 0
        // or 1.
        waterCurrent = UnityEngine.Random.Range(1.8f, 3.6f) * (UnityEngine.Random.Range(0, 2) == 1 ? 1f : -1f);
        _attackDelayRange = _waterRiflemanStats.AttackDelayRange;
        // InitHelmet reads SpawnFromLeft at this point to place the health bar.
        InitHelmet();
        GameController.OnNuclearUse += UnitClicked;

        // Ground units spend every burst at the first position and pick one of two bottom routes;
        // upper spawns split Bursts randomly, e.g. Bursts 3 can give 1 at the first position and 2
        // at the second.
        if (!SpawnUper)
        {
            needHitsPos1 = _waterRiflemanStats.Bursts;
            isFirstPosition = UnityEngine.Random.Range(0, 2) == 1;
        }
        else
        {
            needHitsPos1 = Random.Range(0, _waterRiflemanStats.Bursts+1);
            needHitsPos2 = _waterRiflemanStats.Bursts - needHitsPos1;
        }

        UnitParent = gameObject.transform.parent.gameObject;
        // A tiny random depth offset and up to one unit of horizontal jitter spread apart units
        // spawned at the same point.
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * Random.Range(-1f, 1f));
        EnemyType = EnemyType.Infantry;
    }

    /// <summary>
    /// Инициализация.
    /// </summary>
    protected override void InitializeControl()
    {
        BaseInitialize();
        AliveTk2DAnimator.Play("Run");

        // The parent is mirrored for right-side spawns so the sprite faces the other way.
        if (!SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1,
                UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }

        // phase0 is still true here, so this starts the walk to the first shooting position.
        GenerateNextAction();

        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Инициализация для юнита-десанта.
    /// </summary>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft)
    {
        // In time mode the unit never fires, and AttackWithDelay just runs its callback.
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }
        BaseInitialize();
        // One or two air shots; _shootStep spaces them evenly along the descent, e.g. 2 shots
        // gives 1/3, firing at 33% and 67% of the tween.
        _shotInAir = Random.Range(1,3);
        _shootStep = 1f / (_shotInAir + 1);
        phase0 = false;
        // Inverted: passing true leaves FirstWaypoint false, which picks the "First" descent paths
        // and keeps the second shooting position in play.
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
    /// Инициализация для юнита-десанта.
    /// </summary>
    /// <param name="isFirstWaypoint"> первая точка высадки юнита? </param>
    /// <param name="isLeft"> зашел с левой стороны экрана? </param>
    /// <param name="path"> точки высадки с паперутом </param>
    public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> path)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }
        BaseInitialize();
        _shotInAir = Random.Range(1, 3);
        _shootStep = 1f / (_shotInAir + 1);
        // Overrides the upper-spawn split, so all bursts happen after landing.
        needHitsPos1 = _waterRiflemanStats.Bursts;
        phase0 = false;
        FirstWaypoint = !isFirstWaypoint;
        SpawnFromLeft = isLeft;
        inAir = true;
        wasInAir = true;
        _waypoints = path;
         
        // Arrival runs AttackWithDelay with ShotAll, which repeats bursts until needHitsPos1 runs
        // out, then runs from the last path point along a ground lane and removes the unit at the
        // end of that lane.
        StartAirBornMove(_waypoints, _waypoints[0],
            () => { StartCoroutine(AttackWithDelay(false, true, () => { StartMoveOnGround(_waypoints[_waypoints.Count - 1], DestroyUnitNow); })); });

        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Contact with another unit goes to UnitHitedBy, unless that unit is in stone mode and
    /// checkSpeed passes.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0)
            return;

        UnitControl UnitHited = coll.gameObject.GetComponent<UnitControl>();
        if (UnitHited == null)
        {
            // The collider may belong to a child object, so the lookup falls back to the parents.
            UnitHited = coll.GetComponentInParent<UnitControl>();
        }

        if (UnitHited != null && UnitHited.StoneModeActive && checkSpeed())
            return;
        UnitHitedBy(UnitHited);
    }

    /// <summary>
    /// Same handling on every physics step while the overlap lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
            return;

        UnitControl UnitHited = coll.gameObject.GetComponent<UnitControl>();
        if (UnitHited == null)
        {
            UnitHited = coll.GetComponentInParent<UnitControl>();
        }

        if (UnitHited != null && UnitHited.StoneModeActive && checkSpeed())
            return;

        UnitHitedBy(UnitHited);
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    #region Airborne

    /// <summary>
    /// Вернуть точки для аирбоМ пути.
    /// </summary>
    private List<Vector3> ReturnAirBornPathByWaypoints()
    {
        // Picks one of eight descent paths by spawn side, by FirstWaypoint (false picks the
        // "First" set) and by SpawnUper.
        if (SpawnFromLeft)
        {
            if (FirstWaypoint == false)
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
            if (FirstWaypoint == false)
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
    /// Вернуть точки передвижения до первой точки стрельбы.
    /// </summary>
    private List<Vector3> ReturnPathToFirstShotPosition()
    {
        // Upper spawns have one route per side; bottom spawns choose between two by
        // isFirstPosition.
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                return waypoint.GetWaterPistolerLeftUpSpawnToFirstShot();
            else
                if (isFirstPosition)
                    return waypoint.GetWaterPistolerLeftBottomFirstSpawnToShot();
                else
                    return waypoint.GetWaterPistolerLeftBottomSecondSpawnToShot();

        }
        else
        {
            if (SpawnUper)
                return waypoint.GetWaterPistolerRightUpSpawnToFirstShot();

            else
            if (isFirstPosition)
                return waypoint.GetWaterPistolerRightBottomFirstSpawnToShot();
            else
                return waypoint.GetWaterPistolerRightBottomSecondSpawnToShot();
        }
    }

    /// <summary>
    /// Вернуть точки передвижения от первой точки стрельбы до второй.
    /// </summary>
    private List<Vector3> ReturnPathFromFirstShotPositionToSecond()
    {
        // Bottom spawns use the ShotToEnd routes here; their needHitsPos2 stays 0, so
        // GenerateNextAction marks this leg as the last.
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                return waypoint.GetWaterPistolerLeftUpFirstShotToSecondShot();
            else
                if (isFirstPosition)
                return waypoint.GetWaterPistolerLeftBottomFirstShotToEnd();
            else
                    return waypoint.GetWaterPistolerLeftBottomSecondShotToEnd();
        }
        else
        {
            if (SpawnUper)
                return waypoint.GetWaterPistolerRightUpFirstShotToSecondShot();
            else
                if (isFirstPosition)
                return waypoint.GetWaterPistolerRightBottomFirstShotToEnd();
            else
                return waypoint.GetWaterPistolerRightBottomSecondShotToEnd();
        }
    }

    /// <summary>
    /// Вернуть точки передвижения домой после второй точки сторойки.
    /// </summary>
    private List<Vector3> ReturnPathHomeFromSecondShotPosition()
    {
        // Only upper spawns have their own route here; bottom spawns get an empty path.
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                return waypoint.GetWaterPistolerLeftUpSecondShotToEnd();
            else
                return waypoint.GetEmptyPath();
        }

        else
        {
            if (SpawnUper)
                return waypoint.GetWaterPistolerRightUpSecondShotToEnd();
            else
                return waypoint.GetEmptyPath();
        }
    }

    /// <summary>
    /// Finds the closest waypoint that is not behind position in the direction of travel: left
    /// spawns skip points with a smaller x, right spawns skip points with a larger x. E.g. a left
    /// spawn at x 2 with waypoint x values 0, 3 and 5 returns index 1. If every point is behind, it
    /// returns 0.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int resultIndex = 0;
        var minDistance = Mathf.Infinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            if ((SpawnFromLeft && waypoints[i].x < position.x) || (!SpawnFromLeft && waypoints[i].x > position.x))
                continue;

            var distance = Vector2.Distance(position, waypoints[i]);
            if (minDistance > distance)
            {
                minDistance = distance;
                resultIndex = i;
            }
        }

        return resultIndex;
    }
    private void StartAirBornMove(List<Vector3> Path, Vector3 StartPosition, System.Action OnComplete = null)
    {
        _waypoints = Path;
        // A first point with x above 0 mirrors the parent, so the flip follows the path's side
        // rather than SpawnFromLeft.
        if (_waypoints[0].x > 0)
        {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1,
                    UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }

        AliveTk2DAnimator.Play("Idle");

            UnitParent.transform.localPosition = StartPosition;
            // A linear, speed-based descent at four times the walking speed, begun after snapping
            // the unit to StartPosition.
            tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 4, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
                .OnComplete(() => { if (OnComplete != null) OnComplete(); });
    }

    /// <summary>
    /// Phase-loop variant: arrival hands control to PhaseFinished.
    /// </summary>
    private void StartAirBornMove()
    {
        _waypoints = ReturnAirBornPathByWaypoints();
        StartAirBornMove(_waypoints, _waypoints[0], PhaseFinished);
    }

    /// <summary>
    /// Snaps to the first point and follows a CatmullRom curve at walking speed; every leg of the
    /// phase loop ends in PhaseFinished.
    /// </summary>
    private void StartMove(Vector3[] Path)
    {
        UnitParent.transform.localPosition = Path[0];
        tween = UnitParent.transform.DOLocalPath(Path, moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased()
          .SetEase(Ease.Linear).OnComplete(PhaseFinished);
    }

    private void StartMoveOnGround(Vector3 startPoint, System.Action OnComplete = null)
    {
        // The side is chosen 50/50 and does not depend on the descent side; the unit then joins
        // that lane at the nearest forward waypoint.
        SpawnFromLeft = PlayerData.ReturnRandomByWeight(new[] {true, false}, new[] {50f, 50f});
        Debug.Log(startPoint);
        transform.rotation = Quaternion.identity;
        if (SpawnFromLeft)
        {
            _waypoints = waypoint.GetWaterSwordsmanLeftUpLine();
        }
        else
        {
            // -Abs makes the parent face left even if the descent already mirrored it.
            UnitParent.transform.localScale = new Vector3(-Mathf.Abs(UnitParent.transform.localScale.x),
                UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
            _waypoints = waypoint.GetWaterSwordsmanRightUpLine();
        }

        UnitParent.transform.parent = GameController.ToShake.transform;
        AliveTk2DAnimator.Play("Run");
        var nearestWaypointIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        // This is the number of points kept from the nearest one to the end: with 6 waypoints and
        // nearest index 2, GetRange(2, 4) keeps points 2 to 5, and prepending startPoint makes 5
        // points. GetRange copies, so _waypoints is left unchanged.
        var toDeleteCount = _waypoints.Count - nearestWaypointIndex;
        var trimmedWaypoints = _waypoints.GetRange(nearestWaypointIndex, toDeleteCount);
        trimmedWaypoints.Insert(0, startPoint);
        UnitParent.transform.localPosition = startPoint;
        tween = UnitParent.transform.DOLocalPath(trimmedWaypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased()
            .SetEase(Ease.Linear).OnComplete(() => { if (OnComplete != null) OnComplete(); });
    }

    /// <summary>
    /// Each call cuts the tween rate by 10% of its current value, e.g. 1, then 0.9, then 0.81,
    /// until index 6 restores 1. Indices 0, 2 and 5 start air fire, open the parachute and play its
    /// closing clip, which hides the parachute when it ends.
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
                    parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = ((a, b) => { parachute.SetActive(false); } );
                    break;
                case 6:
                    tween.timeScale = 1;
                    break;
        }
    }
    #endregion

    /// <summary>
    /// Очередное действие.
    /// </summary>
    private IEnumerator AttackWithDelay(bool withOutDelay = false, bool ShotAll=false, System.Action OnComplete = null)
    {
        // When attacks are off, the callback still runs at once, so the caller's sequence goes on
        // without firing.
        if (isNeedToAtackGoopalo)
        {
            AliveTk2DAnimator.Play("Idle");

            // Air shots pass withOutDelay and fire as soon as they reach their progress mark.
            var delay = withOutDelay ? 0f : Random.Range(_attackDelayRange.x, _attackDelayRange.y);
            yield return new WaitForSeconds(delay);
            // A frozen unit holds the burst until it is unfrozen.
            if (isFreez)
            {
                yield return new WaitUntil(() => !isFreez);
            }
            // The int Random.Range on bounds cast to int excludes the upper bound, so the upper
            // bound of shootsInBurst is never reached; e.g. 2..4 gives 2 or 3 shots.
            var shootsInBurst = Random.Range((int)_waterRiflemanStats.shootsInBurst.x, (int)_waterRiflemanStats.shootsInBurst.y);
            Debug.Log("need Make shots in burst = " + shootsInBurst);
            // Shots run one after another, each waiting for its Attack animation to finish.
            for (var i = shootsInBurst; i > 0; i--)
            {
                var animIsEnd = false;
                AnimateShoot(() => 
                {
                    animIsEnd = true;
                    Debug.Log("shot");
                });
                yield return new WaitUntil(() => animIsEnd);
            }
            // ShotAll chains whole bursts through new coroutines, counting needHitsPos1 down and
            // passing OnComplete along so it runs once, after the last burst. E.g. needHitsPos1 3
            // gives three bursts; 0 gives one, since it drops to -1.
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
        else if (OnComplete != null)
            OnComplete();
    }

    private IEnumerator AirBornShoting()
    {
        // Polls the descent tween every frame and starts a burst each time its progress passes the
        // next multiple of _shootStep. It stops after _shotInAir bursts or on death, and these
        // bursts leave needHitsPos1 unchanged.
        if (isNeedToAtackGoopalo)
        {
            bool AirShoting = true;
            int shootsMaked = 0;
            while (AirShoting)
            {
                if (Health <= 0)
                {
                    yield break;
                }
                if (tween.ElapsedPercentage() >= (_shootStep*(shootsMaked+1)))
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
    protected void AnimateShoot(System.Action OnComplite)
    {
        if (isNeedToAtackGoopalo)
        {
            // inverse starts as the spawn side and flips when ShootRangeIn fails for the current
            // x, choosing which hit reaction GoopGetDamage receives.
            bool inverse = SpawnFromLeft;
            // A dead unit returns here without invoking the callback.
            if (Health <= 0)
            {
                return;
            }
            AliveTk2DAnimator.Play("Attack");
            // The handler clears itself on the first event, so one Attack playback deals damage
            // once even if the clip has several events.
            AliveTk2DAnimator.AnimationEventTriggered =
                delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
                {
                    AliveTk2DAnimator.AnimationEventTriggered = null;
                    if (!GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x))
                    {
                        inverse = !inverse;
                    }
                    SoundManager.PlaySFX("TankShot");
                    GameController.GoopGetDamage(UnitDamage,
                        inverse ? HitReactionType.Left : HitReactionType.Right);
                };

            // The handler is cleared before the callback runs, which leaves the animator free for
            // the next shot's handlers.
            AliveTk2DAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
            {
                AliveTk2DAnimator.AnimationCompleted = null;
                OnComplite();
            };
        }
        else if (OnComplite != null)
            OnComplite();
    }

    /// <summary>
    /// A state machine over the phase flags and hit counters. Each position is entered with a move
    /// that counts as the first hit, and while the count is below the quota each later call repeats
    /// a stop through PhaseFinished. E.g. needHitsPos1 2: move (count 1), arrive and burst, count 2
    /// and burst again, then the count equals the quota and phase1 is set. With a quota of 0 the
    /// unit arrives and moves on without firing.
    /// </summary>
    private void GenerateNextAction()
    {
        if (Health <= 0)
            return;

        // Airborne branch: the descent stands in for the first leg, and once its quota is met both
        // phase0 and phase1 are set, which skips the ground walk to the first position.
        if (phase0 == false)
        {
            if (hitCountPos1 == 0)
            {
                hitCountPos1++;
                StartAirBornMove();
            }
            else
            {
                if (hitCountPos1 < needHitsPos1)
                {
                    hitCountPos1++;
                    PhaseFinished();
                }
                else
                {
                    phase0 = true;
                    phase1 = true;
                    GenerateNextAction();
                }
            }
        }
        else
        {
            List<Vector3> Path;
            if (phase1 == false)
            {
                if (hitCountPos1 == 0)
                {
                    hitCountPos1++;
                    Path = ReturnPathToFirstShotPosition();
                    // Landed airborne units are moved under the shake root before walking.
                    if (wasInAir)
                    {
                        UnitParent.transform.parent = GameController.ToShake.transform;
                    }
                    AliveTk2DAnimator.Play("Run");
                    StartMove(Path.ToArray());
                }
                else
                {
                    if (hitCountPos1 < needHitsPos1)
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
            }
            else
            {
                if (FirstWaypoint == false)
                {
                    if (hitCountPos2 == 0)
                    {
                        hitCountPos2++;
                        Path = ReturnPathFromFirstShotPositionToSecond();
                        // True only when needHitsPos2 is 0, and this leg then becomes the last;
                        // upper spawns instead walk back along their entry route with side and
                        // facing flipped.
                        if (hitCountPos2 > needHitsPos2)
                        {
                            if (SpawnUper)
                            {
                                Path = ReturnPathToFirstShotPosition();
                                Path.Reverse();
                                SpawnFromLeft = !SpawnFromLeft;
                                UnitParent.transform.localScale = new Vector3(
                                    UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y,
                                    UnitParent.transform.localScale.z);
                            }
                            // Setting both flags makes the next PhaseFinished destroy the unit on
                            // arrival.
                            FirstWaypoint = true;
                            phase3 = true;
                        }
                        AliveTk2DAnimator.Play("Run");
                        StartMove(Path.ToArray());
                    }
                    else
                    {
                        if (hitCountPos2 < needHitsPos2)
                        {
                            hitCountPos2++;
                            PhaseFinished();
                        }
                        else
                        {
                            // The second quota is met, so the recursion takes the final-leg
                            // branch.
                            FirstWaypoint = true;
                            GenerateNextAction();
                        }
                    }
                }
                else
                {
                    // phase3 keeps the final leg from starting twice.
                    if (phase3 == false)
                    {
                        phase3 = true;
                        Path = ReturnPathHomeFromSecondShotPosition();
                        AliveTk2DAnimator.Play("Run");
                        StartMove(Path.ToArray());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs at the end of each move and each repeated stop. While the current position's count is
    /// within its quota it attacks, with GenerateNextAction as the callback; otherwise it advances
    /// directly, and after the final leg it removes the unit.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0)
        {
            return;
        }
        if (phase1 == false)
        {
            if (hitCountPos1 <= needHitsPos1)
            {
                inAir = false;
                StartCoroutine(AttackWithDelay(false, false, GenerateNextAction));
            }
            else
            {
                GenerateNextAction();
            }
         }
        else
        {
            if (FirstWaypoint == false)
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
                if (phase3 == false)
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
            
        }
    }

    /// <summary>
    /// Removes the unit from the controller's registry and destroys the parent, which takes this
    /// child object with it.
    /// </summary>
    private void DestroyUnitNow()
    {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    private void OnDestroy()
    {
        if (GameController != null)
        {
            // start_death_sequence also unsubscribes; removing a handler that is no longer
            // subscribed does nothing for a C# event.
            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    #region HealtControl

    /// <summary>
    /// Resets the tilt of both parent and unit, then swaps the alive visuals for the dead variant
    /// that matches the spawn side.
    /// </summary>
    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;

        base.start_death_sequence();
        UnitParent.transform.rotation = Quaternion.identity;
        transform.rotation = Quaternion.identity;
        if (!SpawnFromLeft)
        {
            // Both branches zero only the y rotation; the flipped dead object covers right-side
            // facing.
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDeadFlipped.SetActive(true);
        }
        else
        {
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDead.SetActive(true);
        }

        EnemyStateLife.SetActive(false);
    }

    /// <summary>
    /// A parameterless click deals 1 damage.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
        
    }

    /// <summary>
    /// Every hit plays a sound and may drop the helmet; only a killing hit runs the base click
    /// handling, pushes the body with ClickForceMultiplier and hides an open parachute.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0)
        {
            return;
        }
        
            GetDamage(damage, HealsBar);
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
            RemoveHelmet();

            if (Health > 0)
            {
                return;
            }

            base.UnitClicked();
            PushDown(ClickForceMultiplier);
            if (inAir)
            {
                parachute.SetActive(false);
            }
    }

    /// <summary>
    /// A swipe deals 1 damage; a killing swipe updates the kill, magic and combo counters and
    /// starts the death sequence itself.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
        {
            return;
        }

        var swipeDamage = GameController.BoosterFuryActivated ? 1 : 1;
        GetDamage(swipeDamage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();

        if (Health > 0)
        {
            return;
        }

        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }

        if (isSecondary)
            GameController.KilledWithCombo++;

        if (inAir)
        {
            parachute.SetActive(false);
        }

        start_death_sequence();
        UnitDies();
    }

    #endregion

    #region Animations

    /// <summary>
    /// Punches the sprite 0.3 up over 0.3 seconds; a dead unit does not shake.
    /// </summary>
    public void Shake()
    {
        if (Health > 0)
        {
            AliveTk2DAnimator.transform
            .DOPunchPosition(new Vector3(0,.3f,0),.3f);
        }
    }

    #endregion

    #region Helmet

    /// <summary>
    /// A helmet adds HelmetHealth to Health before the bar is sized, so the bar's range includes
    /// it. For right-side spawns the bar moves to a fixed offset and its x scale is mirrored.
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

    /// <summary>
    /// Fires once, when health is 1 or less after damage, e.g. from 2 to 1: the helmet leaves the
    /// unit, becomes a physics body on the enemy layer, drifts with FloatingPart, is removed by
    /// DestroyByTime, and the bar is hidden. Clearing hasHelmet stops repeats.
    /// </summary>
    public void RemoveHelmet()
    {
        if (hasHelmet && Health <= 1)
        {
            Helmet.transform.parent = GameController.NotAUnits;
            Helmet.layer = LayerMask.NameToLayer("enemy");
            Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            HealsBar.HideHeals(0);

            var floatingPart = Helmet.AddComponent<FloatingPart>();
            floatingPart.SetParameters(GameController, FlowForceMultiplier);
            Helmet.AddComponent<DestroyByTime>();

            HealsBar.HideHeals(0);

            hasHelmet = false;
        }
    }

    #endregion
}
