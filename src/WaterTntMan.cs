/*
 * Drives an exploding enemy that follows DOTween waypoint paths. It either runs a ground path
 * straight away, or floats down a parachute path and then runs a ground path from where it landed.
 * Clicks, swipes, nuclear events and collisions with thrown dead units damage it, and a click kill
 * makes it explode. The explosion either pushes and detonates nearby units or, after touching the
 * Goopalo body on the ground, damages the Goopalo instead. BaseInitialize must run before any
 * movement starts. The OnNuclearUse subscription it adds is removed in start_death_sequence or
 * OnDestroy, and the fields inAir, _waypoints, SpawnFromLeft, alreadydead and _damageGoopalo carry
 * state between these phases.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Meets IHealsDamage and IHelmet through the HealsBar and Helmet properties, which expose the
/// serialized health bar and helmet object.
/// </summary>
public class WaterTntMan : WaterUnitControl, IHealsDamage, IHelmet
{
    [SerializeField] private HealsBar _healsBar;
    [SerializeField] private GameObject _helmet;
    
    /// <summary>
    /// Set by UnitClickedNuclear before the damage is applied, so TntManExplodes skips its radius
    /// explosion for nuclear kills.
    /// </summary>
    public bool isNuclear = false;
    /// <summary>
    /// Used both as the OverlapCircleAll radius and as the radius passed to each
    /// phy2d.try_explosion call.
    /// </summary>
    public float explodeRadius = 2500f;
    /// <summary>
    /// Explosion animation shown by TntManExplodes; when it completes, its callback hides it and
    /// calls OnDestraction.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim;

    /// <summary>
    /// parachute is shown during descent; at death in the air, start_death_sequence shows
    /// parachute_ragdoll for right-side units and parachute_ragdoll2 for left-side units.
    /// </summary>
    public GameObject parachute, parachute_ragdoll, parachute_ragdoll2;

    /// <summary>
    /// Guard that lets TntManExplodes run its effects only once, even when UnitClicked,
    /// BoomExplosiveUnit and chain reactions all reach it.
    /// </summary>
    private bool alreadydead;

    /// <summary>
    /// True from airborne initialization until the parachute tween completes; while set, touching
    /// the Goopalo does not trigger an explosion.
    /// </summary>
    public bool inAir;

    private bool phase0 = true;
    private bool phase1 = true;

    private Vector3 local_scale;

    private bool isFirst = true;

    /// <summary>
    /// Set just before a Goopalo-triggered kill, so the explosion calls GoopGetDamage instead of
    /// the radius blast and UnitDies skips base.UnitDies.
    /// </summary>
    private bool _damageGoopalo = false;

    /// <summary>
    /// Holds the path of the current phase; it is replaced on entry to each phase, and callers
    /// index its first element, so it must not be empty.
    /// </summary>
    private List<Vector3> _waypoints = new List<Vector3>();
    /// <summary>
    /// Local position for the health bar when the unit is mirrored for a right-side spawn.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(1.5f, 2.5f, 0);
    private bool wasInAir = false;
    private Tween tween = null;
    private WaterTntManStats _waterTntManStats;
    private Vector3 healsBarRegularPosition;

    public HealsBar HealsBar
    {
        get { return _healsBar; }
    }
    
    public GameObject Helmet
    {
        get { return _helmet; }
    }
    
    public override void PlayHitSound() {
        base.PlayHitSound();
    }

    private void BaseInitialize()
    {
        // Moves the unit by a random amount in [-0.01, 0.01] along the forward axis, so each unit
        // sits at a slightly different depth.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));

        UnitName = "WaterTntMan";
        ThisUnitType = UnitType.WaterTntMan;

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.WaterTntMan);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.WaterTntMan);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.WaterTntMan);

        // Random.Range(0, 2) with ints returns 0 or 1, so the current has a magnitude of 1.2 to
        // 3.6 with an even chance of either sign.
        waterCurrent = UnityEngine.Random.Range(1.2f, 3.6f) * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);

        // Expects Stats to be a WaterTntManStats; any other type makes this cast throw
        // InvalidCastException.
        _waterTntManStats = (WaterTntManStats)Stats;
        moveSpeedModifier = _waterTntManStats.speed;

        // Every tween, mirror and reparent below acts on this parent, so the unit must be spawned
        // under one.
        UnitParent = gameObject.transform.parent.gameObject;

        UnitDamage = _waterTntManStats.damage;

        EnemyType = EnemyType.ExplodingUnits;

        // Multiplies rather than assigns, so each call of BaseInitialize scales moveSpeed again.
        moveSpeed *= moveSpeedModifier;

        // Adds a handler to a controller event; start_death_sequence and OnDestroy remove it so a
        // dead or destroyed unit stops receiving nuclear damage.
        GameController.OnNuclearUse += UnitClickedNuclear;

        InitHelmet();
    }

    protected override void InitializeControl()
    {
        BaseInitialize();

        // Units entering from the right are mirrored on x, e.g. a scale of (1, 1, 1) becomes (-1,
        // 1, 1).
        if (!SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }

        StartMove();
    }

    /// <summary>
    /// Airborne start that picks a parachute path from side, isFirst and SpawnUper. When the
    /// descent completes, the unit switches to the matching post-landing ground path; in TimeMode
    /// it never attacks the Goopalo.
    /// </summary>
    public void initializeAirborneControl(bool _isFirstWaypoint, bool _isLeft)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }

        BaseInitialize();

        SpawnFromLeft = _isLeft;
        if (!SpawnFromLeft) {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }

        isFirst = _isFirstWaypoint;

        inAir = true;

        _waypoints = GetAirBornPath();

        // Runs when the parachute tween finishes: the unit counts as grounded from here, so
        // Goopalo contact can trigger an explosion.
        StartAirBornMove(() => {
            inAir = false;
            _waypoints = GetPathAfterCopter();
            StartMoveOnGround();
        });

        if (UnitIsMagic) {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Same as the airborne start above, but the caller supplies the parachute path. Its last point
    /// becomes the landing point from which a ground route is rebuilt, so the path must not be
    /// empty.
    /// </summary>
    public void initializeAirborneControl(bool _isFirstWaypoint, bool _isLeft, List<Vector3> path)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }

        BaseInitialize();

        SpawnFromLeft = _isLeft;
        if (!SpawnFromLeft) {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }

        isFirst = _isFirstWaypoint;

        inAir = true;

        _waypoints = path;

        StartAirBornMove(() => {
            inAir = false;
            StartMoveOnGround(path[path.Count-1]);
        });

        if (UnitIsMagic) {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    private void StartAirBornMove(Action OnComplite)
    {
        AliveTk2DAnimator.Play("tntman_parachute");
        UnitParent.transform.localPosition = _waypoints[0];
        // A start point with positive x lies on the right, so the parent's x scale is flipped once
        // more here.
        if (_waypoints[0].x > 0) {
            UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1f, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }
        // SetSpeedBased makes the second argument a speed rather than a duration, so the descent
        // moves at four times the ground speed. The tween is kept in the tween field.
        tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 4, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() => {
            OnComplite();
        });
    }

    private void StartMoveOnGround()
    {
        // Reparents under ToShake so the running unit moves with that object.
        UnitParent.transform.parent = this.GameController.ToShake.transform;
        Debug.Log("TNT ON LAND");

        AliveTk2DAnimator.Play("Run");
        UnitParent.transform.localPosition = _waypoints[0];
        // SetLookAt(0.1f) turns the unit toward a point 10% further along the path; reaching the
        // end marks the unit dead and calls OnDestraction without exploding.
        UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().SetLookAt(0.1f).OnComplete(() =>
        {
            IsAlive = false;
            OnDestraction();
        });
    }

    private void StartMoveOnGround(Vector3 startPoint)
    {
        // The side is worked out again from the landing point: negative x counts as the left.
        SpawnFromLeft = startPoint.x < 0;

        // Rotation is reset first, so the 180-degree turn for right-side units is applied exactly
        // once.
        transform.rotation = Quaternion.identity;
        if (SpawnFromLeft)
        {
            _waypoints = waypoint.GetWaterSwordsmanLeftUpLine();
        }
        else
        {
            transform.Rotate(Vector3.up * 180);
            _waypoints = waypoint.GetWaterSwordsmanRightUpLine();
        }
        UnitParent.transform.parent = this.GameController.ToShake.transform;

        AliveTk2DAnimator.Play("Run");
        // The route starts at the landing point and joins the line at the nearest waypoint ahead.
        // For example, with 10 waypoints and a nearest index of 4, the path is the landing point
        // followed by waypoints 4 to 9.
        int firstPointIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        int countOfPathPoints = _waypoints.Count - firstPointIndex;
        List<Vector3> path = _waypoints.GetRange(firstPointIndex, countOfPathPoints);
        path.Insert(0, startPoint);

        UnitParent.transform.localPosition = startPoint;
        UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() =>
        {
            IsAlive = false;
            OnDestraction();
        });
    }

    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int resultIndex = 0;
        float resultDistance = Mathf.Infinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            // Skips waypoints behind the unit in its direction of travel. For a left-side unit at
            // x = -3, points at x = -5 are ignored while -2 and 1 are candidates. If every point
            // is skipped, index 0 is returned and the full line is used.
            if (SpawnFromLeft && waypoints[i].x < position.x || !SpawnFromLeft && waypoints[i].x > position.x)
            {
                continue;
            }
            // The Vector3 arguments convert to Vector2, so depth is ignored in the distance.
            float distance = Vector2.Distance(position, waypoints[i]);
            if (resultDistance > distance)
            {
                resultDistance = distance;
                resultIndex = i;
            }
        }
        return resultIndex;
    }

    private List<Vector3> GetGroundPath()
    {
        return waypoint.GetWaterTntManPath(SpawnFromLeft, SpawnUper);
    }
    /// <summary>
    /// Chooses one of eight parachute paths, by side, then by first or second drop (isFirst), then
    /// by upper or middle lane (SpawnUper).
    /// </summary>
    private List<Vector3> GetAirBornPath()
    {
        List<Vector3> path = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    path = waypoint.GetLeftFirstAirborneUp();
                }
                else
                {
                    path = waypoint.GetLeftFirstAirborneMiddle();
                }
            } else
            {
                if (SpawnUper)
                {
                    path = waypoint.GetLeftSecondAirborneUp();
                }
                else
                {
                    path = waypoint.GetLeftSecondAirborneMiddle();
                }
            }
        }
        else
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    path = waypoint.GetRightFirstAirborneUp();
                }
                else
                {
                    path = waypoint.GetRightFirstAirborneMiddle();
                }
            } else
            {
                if (SpawnUper)
                {
                    path = waypoint.GetRightSecondAirborneUp();
                }
                else
                {
                    path = waypoint.GetRightSecondAirborneMiddle();
                }
            }
        }
        return path;
    }
    /// <summary>
    /// Chooses the ground path that follows the parachute descent, branching on the same three
    /// flags as GetAirBornPath.
    /// </summary>
    private List<Vector3> GetPathAfterCopter()
    {
        List<Vector3> path = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    path = waypoint.GetLeftUpGroundLeftFirstToEnd();
                }
                else
                {
                    path = waypoint.GetLeftMiddleGroundLeftFirstToEnd();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    path = waypoint.GetLeftUpGroundLeftSecondToEnd();
                }
                else
                {
                    path = waypoint.GetLeftMiddleGroundLeftSecondToEnd();
                }
            }
        }
        else
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    path = waypoint.GetRightUpGroundRightFirstToEnd();
                }
                else
                {
                    path = waypoint.GetRightMiddleGroundRightSecondToEnd();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    path = waypoint.GetRightUpGroundRightSecondToEnd();
                }
                else
                {
                    path = waypoint.GetRightMiddleGroundRightSecondToEnd();
                }
            }
        }
        return path;
    }

    private void StartMove()
    {
        // A unit that is already dead does not start running.
        if (Health <= 0) return;

        _waypoints = GetGroundPath();

        AliveTk2DAnimator.Play("Run");
        UnitParent.transform.localPosition = _waypoints[0];
        UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() =>
        {
            IsAlive = false;
            OnDestraction();
        });
    }

    private void WaypointPassed(int waypointIndex)
    {
        tween.timeScale -= tween.timeScale * 0.1f;

        switch (waypointIndex)
        {
            case 1: parachute.SetActive(true); break;
            case 5: parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) =>
                {
                    parachute.SetActive(false);
                }; break;
            case 6: tween.timeScale = 1; break;
            default: break;
        }
    }

    /// <summary>
    /// Handles contact with other units: exploding units it touches are detonated, a grounded unit
    /// touching the Goopalo body explodes on it, and otherwise the other unit is checked as a
    /// thrown hitter.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0) return;

        UnitControl block = coll.GetComponent<UnitControl>();

        if (block == null)
            block = coll.GetComponentInParent<UnitControl>();

        // Only dead units continue, so living units that brush past have no effect here.
        if (block == null || block.IsAlive)
            return;

        if (block.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            block.UnitClicked();
        }

        // This Goopalo branch returns before UnitHitedBy, so a Goopalo contact never counts as a
        // thrown-unit hit in the same call.
        if (isNeedToAtackGoopalo)
            if (coll.gameObject.tag.Equals("GoopaloBody") && !inAir)
            {
                transform.DOPause();
                TntManExplodeOnGoop();
                return;
            }

        UnitHitedBy(block);
    }

    /// <summary>
    /// A hit counts only when the other unit is dead, has StoneModeCharge above 0, moves at least
    /// at SwipeVelocity, may damage others and has a type other than None. Each counted hit costs
    /// it 2 charge: a charge of 3 allows a hit and drops to 1, a second hit drops it to -1, and
    /// later hits are refused.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (unit == null) return;

        if (unit.Health > 0)
            return;

        // Expects the other unit to have a Rigidbody2D; GetComponent returns null otherwise, and
        // reading its velocity then throws.
        if (unit.StoneModeCharge <= 0 || unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocity || !unit.CanDamageOther)
            return;

        if (unit.EnemyType.Equals(EnemyType.None))
        {
            return;
        }

        if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            unit.UnitClicked();
        }

        UnitClicked();
        unit.StoneModeCharge -= 2;
    }

    /// <summary>
    /// Runs on every physics step while overlapping, so Goopalo contact keeps retrying until the
    /// unit dies. Living units are refused inside UnitHitedBy rather than here.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) return;

        if (isNeedToAtackGoopalo)
            if (coll.gameObject.tag.Equals("GoopaloBody") && !inAir)
            {
                transform.DOPause();
                TntManExplodeOnGoop();
                return;
            }

        UnitControl block = coll.gameObject.GetComponent<UnitControl>();

        if (block == null)
            block = coll.GetComponentInParent<UnitControl>();

        // No hit is counted while the other unit has StoneModeActive and checkSpeed() returns
        // true.
        if (block != null && block.StoneModeActive && checkSpeed())
            return;

        UnitHitedBy(block);
    }

    void TntManExplodeOnGoop()
    {
        // The flag must be set before UnitClicked, because a kill inside it reaches TntManExplodes
        // and UnitDies, which both read the flag.
        _damageGoopalo = true;
        UnitClicked();
    }

    void OnDestroy()
    {
        // Guards the unsubscription against a missing controller at teardown.
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClickedNuclear;
        }
    }

    /// <summary>
    /// Removes the nuclear handler first so a later event cannot damage the corpse. It then shows
    /// the dead visual, and the in-air ragdoll if needed, that matches the spawn side, and hides
    /// the living visual.
    /// </summary>
    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClickedNuclear;
        base.start_death_sequence();
        transform.rotation = Quaternion.identity;
        if (!SpawnFromLeft)
        {
            if (inAir)
                parachute_ragdoll.SetActive(true);
            // Only right-side units have the y Euler angle of the parent set to 0; x and z are
            // kept.
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0f, UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDead.SetActive(true);
        }
        else
        {
            if (inAir)
                parachute_ragdoll2.SetActive(true);
            EnemyStateDeadFlipped.SetActive(true);
        }

        EnemyStateLife.SetActive(false);
    }

    /// <summary>
    /// Explosion sequence: it hides the living and dead visuals and plays add_dead_anim. It freezes
    /// the body and then either blasts nearby units, damages the Goopalo, or, for nuclear kills,
    /// does neither.
    /// </summary>
    private void TntManExplodes()
    {
        if (alreadydead) return;
        alreadydead = true;
        IsAlive = false;

        RemoveHelmet();

        start_death_sequence();

        SoundManager.PlaySFX("Bomb");

        AliveTk2DAnimator.gameObject.SetActive(false);

        EnemyStateDead.SetActive(false);
        EnemyStateDeadFlipped.SetActive(false);

        local_scale = transform.localScale;

        if (local_scale.x < 0)
            add_dead_anim.transform.Rotate(0, 0, transform.parent.eulerAngles.z);
        else
            add_dead_anim.transform.Rotate(0, 0, -transform.parent.eulerAngles.z);
        
        add_dead_anim.gameObject.SetActive(true);
        StoneModeCharge = 0;

        add_dead_anim.transform.eulerAngles = Vector3.zero;

        // OnDestraction is deferred until the explosion animation has finished playing.
        add_dead_anim.AnimationCompleted = (a, b) =>
        {
            add_dead_anim.gameObject.SetActive(false);
            OnDestraction();
        };

        // With its body frozen and its collider disabled, the unit can no longer move or trigger
        // contacts.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponent<CircleCollider2D>().enabled = false;

        if (isNuclear)
            return;

        if (!_damageGoopalo)
        {
            Vector2 explosionPos = new Vector2(transform.position.x, transform.position.y);

            // Every collider in the radius is checked. Civilians are skipped, other exploding
            // units are detonated (their own alreadydead guard stops endless loops), and bodies
            // with phy2d receive an explosion push.
            Collider2D[] objs = Physics2D.OverlapCircleAll(explosionPos, explodeRadius);
            foreach (Collider2D obj in objs)
            {
                UnitControl unit = obj.GetComponent<UnitControl>();

                if (unit == null || unit.EnemyType.Equals(EnemyType.Civilian))
                    continue;

                if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
                {
                    unit.UnitClicked();
                }

                phy2d rb = obj.GetComponent<phy2d>();
                if (rb != null)
                    rb.try_explosion(explosionPos, explodeRadius);
            }
        }
        else
        {
            // The hit reaction side follows the spawn side: left spawns report AtttackLeft.
            GameController.GoopGetDamage(UnitDamage, SpawnFromLeft ? HitReactionType.AtttackLeft : HitReactionType.AtttackRight);
        }
    }

    public override void BoomExplosiveUnit()
    {
        TntManExplodes();
    }

    /// <summary>
    /// A Goopalo explosion skips base.UnitDies, but the unit is always removed from the
    /// controller's created-units collection.
    /// </summary>
    protected override void UnitDies()
    {
        if (!_damageGoopalo)
            base.UnitDies();
        IsAlive = false;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

    public void Shake()
    {
        // Punches only the living sprite, and only while the unit has health.
        if (Health > 0)
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10);
    }

    /// <summary>
    /// A swipe kill counts toward Killed, KilledWithCombo for secondary swipes, and clears the
    /// magic-unit flag. It runs the death sequence and UnitDies, but it adds no score and does not
    /// call TntManExplodes.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0) return;

        int damage = GameController.BoosterFuryActivated ? 1 : 1;
        
        GetDamage(damage, HealsBar);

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
            parachute.SetActive(false);

        start_death_sequence();

        UnitDies();
    }

    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    /// <summary>
    /// The flag is set before damage, so a resulting kill skips the radius explosion.
    /// </summary>
    void UnitClickedNuclear(int damage)
    {
        isNuclear = true;
        UnitClicked(damage);
    }

    /// <summary>
    /// Shared damage path for clicks, nuclear use, thrown hits and Goopalo contact. RemoveHelmet
    /// runs after the damage, so its Health check uses the reduced value. A kill then shows the
    /// death pose, pushes the corpse, adds score, calls UnitDies and finally explodes.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0) return;

        GetDamage(damage, HealsBar);

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

        RemoveHelmet();

        if (Health > 0) return;

        GameController.Killed++;

        TouchAnim();

        // Health is clamped to 0 after damage, and CanDamageOther is set so that, when thrown,
        // this corpse passes other units' UnitHitedBy checks.
        Health = 0;
        CanDamageOther = true;
        IsAlive = false;

        start_death_sequence();

        PushDown(ClickForceMultiplier);

        GameController.AddScore(Stats.Score);

        UnitDies();

        AliveTk2DAnimator.gameObject.SetActive(false);

        EnemyStateDead.SetActive(false);
        EnemyStateDeadFlipped.SetActive(false);
        if (inAir)
            parachute.SetActive(false);

        TntManExplodes();
    }
    
    /// <summary>
    /// A helmeted unit gets HelmetHealth added on top of its own health, and the bar is initialized
    /// with the total. For example, health 1 plus HelmetHealth 2 starts the bar at 3. For
    /// right-side units, whose parent is mirrored, the bar is moved and flipped.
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
    /// Once Health is 1 or less, the helmet is detached to NotAUnits, made a dynamic floating body
    /// that is destroyed after a time, and the bar is hidden. Clearing hasHelmet stops this from
    /// running again.
    /// </summary>
    public void RemoveHelmet()
    {
        if (hasHelmet && Health <= 1)
        {
            Helmet.transform.parent = GameController.NotAUnits;
            
            Helmet.layer = LayerMask.NameToLayer("enemy");
            Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            FloatingPart parameters =  Helmet.AddComponent<FloatingPart>();
            parameters.SetParameters(GameController, FlowForceMultiplier);
            Helmet.AddComponent<DestroyByTime>();
            
            HealsBar.HideHeals(0);
            hasHelmet = false;
        }
    }
}
