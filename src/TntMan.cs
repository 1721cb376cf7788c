using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


public class TntMan : UnitControl, IHealsDamage, IHelmet
{
    /// <summary>
    /// Set only by UnitClickedNuclear; when true, TntManExplodes stops after its visual death steps
    /// and applies neither the area blast nor the goop damage.
    /// </summary>
    public bool isNuclear;

    /// <summary>
    /// Explosion animator shown by TntManExplodes; its completion callback hides it and calls
    /// OnDestraction.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim;
    /// <summary>
    /// Activated at airborne waypoint 1, folded and hidden from waypoint 5 on, and switched off
    /// directly when the unit is killed while inAir.
    /// </summary>
    public GameObject parachute;
    /// <summary>
    /// start_death_sequence activates this ragdoll for a unit that dies in the air and did not
    /// spawn from the left; parachute_ragdoll2 covers the left-spawned case.
    /// </summary>
    public GameObject parachute_ragdoll;
    public GameObject parachute_ragdoll2;

    /// <summary>
    /// Guard that makes TntManExplodes run its body once, since clicks, nuclear use, chain blasts
    /// and goop contact can all reach it.
    /// </summary>
    private bool alreadydead;
    /// <summary>
    /// Used both as the OverlapCircleAll radius and as the radius passed to each hit unit's
    /// try_explosion.
    /// </summary>
    public float explodeRadius = 2500;
    /// <summary>
    /// True from airborne initialization until the airborne tween completes; while true the
    /// goop-contact explosion is blocked and death picks a parachute ragdoll.
    /// </summary>
    public bool inAir;

    private Vector3 local_scale;

    private bool phase0 = true;
    private bool phase1 = true;
    /// <summary>
    /// Set by TntManExplodeOnGoop; makes the explosion damage the goop instead of blasting nearby
    /// units, and makes UnitDies skip base.UnitDies.
    /// </summary>
    private bool _damageGoopalo;

    /// <summary>
    /// Chooses between the first and second set of airborne and post-landing paths in
    /// GetAirBornPath and GetPathAfterCopter.
    /// </summary>
    private bool isFirst = true;


    private bool wasInAir;
    /// <summary>
    /// Holds the airborne tween so WaypointPassed can change its timeScale while it runs.
    /// </summary>
    private Tween tween;
    private TntManStats _tntManStats;
    /// <summary>
    /// Current movement path; each phase (ground, airborne, landing) replaces it before building
    /// its tween.
    /// </summary>
    private List<Vector3> _waypoints = new List<Vector3>();

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    private void BaseInitialize()
    {
        // Adds a random shift of up to 0.01 either way along z, giving stacked units slightly
        // different depths.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "tntMan";
        ThisUnitType = UnitType.TNTMan;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.TNTMan);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.TNTMan);
        // Direct cast, so Stats must actually be a TntManStats or this throws
        // InvalidCastException.
        _tntManStats = (TntManStats) Stats;
        moveSpeedModifier = _tntManStats.speed;
        // Subscription is removed again in start_death_sequence and OnDestroy, so a dead or
        // destroyed unit no longer receives nuclear damage.
        GameController.OnNuclearUse += UnitClickedNuclear;
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _tntManStats.damage;
        InitHelmet();
        EnemyType = EnemyType.ExplodingUnits;
        // Base speed is scaled by the stats multiplier, e.g. moveSpeed 100 with speed 1.5 becomes
        // 150; all later path tweens use this value.
        moveSpeed *= moveSpeedModifier;
    }

    /// <summary>
    /// Ground spawn entry point: sets up stats, starts walking along the ground path and, the first
    /// time only, runs the TNT tutorial command.
    /// </summary>
    protected override void InitializeControl()
    {
        BaseInitialize();
        StartMove();
        // The prefs key is written after the tutorial runs, so later spawns skip this block.
        if (!ObscuredPrefs.HasKey("TntManTutorial"))
        {
            CommandInvoker invoker = new CommandInvoker();
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
            ICommand cmd = new TntManTutorialCmd(receiver);
            invoker.SetCommand(cmd);
            invoker.Run();
            ObscuredPrefs.SetBool("TntManTutorial", true);
        }
    }

    /// <summary>
    /// Airborne entry point that takes its path from the waypoint data chosen by side, first/second
    /// drop and height, then switches to the matching ground path on landing.
    /// </summary>
    public void initializeAirborneControl(bool _isFirstWaypoint, bool _isLeft)
    {
        // In TimeMode the goop-attack flag is cleared, so the trigger handlers never take the
        // explode-on-goop branch.
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }
        BaseInitialize();
        SpawnFromLeft = _isLeft;
        isFirst = _isFirstWaypoint;
        inAir = true;
        _waypoints = GetAirBornPath();

        // Runs when the parachute tween completes: the unit counts as grounded and walks the
        // post-drop path from its first point.
        StartAirBornMove(() =>
        {
            inAir = false;
            _waypoints = GetPathAfterCopter();
            StartMoveOnGround();
        });
        // Magic units also play the legacy Animation component found on the alive animator's
        // object.
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Airborne entry point with a caller-supplied path; on landing the ground route is chosen from
    /// the path's last point instead of from the spawn flags.
    /// </summary>
    public void initializeAirborneControl(bool _isFirstWaypoint, bool _isLeft, List<Vector3> path)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            isNeedToAtackGoopalo = false;
        }
        BaseInitialize();
        SpawnFromLeft = _isLeft;
        isFirst = _isFirstWaypoint;
        inAir = true;
        _waypoints = path;

        StartAirBornMove(() =>
        {
            inAir = false;
            // The last path point is the landing spot; StartMoveOnGround derives the side and the
            // starting ground waypoint from it.
            StartMoveOnGround(path[path.Count - 1]);
        });
		if(UnitIsMagic)
		{
			AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
		}
    }

    private void StartAirBornMove(Action OnComplite)
    {
        AliveTk2DAnimator.Play("tntman_parachute");
        // The unit is snapped to the first waypoint because DOLocalPath starts from the
        // transform's current position.
        UnitParent.transform.localPosition = _waypoints[0];
        // A start with positive local x is treated as the right side, and the parent is turned 180
        // degrees about Y to mirror the sprite.
        if (_waypoints[0].x > 0)
        {
            UnitParent.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        // Speed-based linear tween at twice walking speed, so the descent runs at a constant rate
        // that WaypointPassed then scales down per waypoint.
        tween = UnitParent.transform
            .DOLocalPath(_waypoints.ToArray(), moveSpeed * 2, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                OnComplite();
            })
            .OnWaypointChange(WaypointPassed);
    }

    private void StartMoveOnGround()
    {
        // Reparenting under ToShake makes the walking unit move with that object; the local path
        // coordinates are then relative to it.
        UnitParent.transform.SetParent(GameController.ToShake.transform);
        Debug.Log("TNT ON LAND");
        AliveTk2DAnimator.Play("tntman_walk");

        UnitParent.transform.localPosition = _waypoints[0];
        UnitParent.transform
            .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(() =>
            {
                // Reaching the end of the ground path ends the unit without a kill: it is marked
                // not alive and handed to OnDestraction.
                IsAlive = false;
                OnDestraction();
            });
    }

    private void StartMoveOnGround(Vector3 startPoint)
    {
        // Side comes from the landing x, e.g. x = -3 gives SpawnFromLeft true and the left middle
        // ground line.
        SpawnFromLeft = startPoint.x < 0;
        _waypoints = waypoint.GetGroundWaypointsBy(SpawnFromLeft, WayHight.Midle);

        UnitParent.transform.SetParent(GameController.ToShake.transform);
        AliveTk2DAnimator.Play("tntman_walk");
        // Walking resumes from the ground waypoint closest to where the unit touched down rather
        // than from the start of the line.
        var startWayPointIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
        var rangeLength = _waypoints.Count - startWayPointIndex;
        // Example: 8 waypoints with nearest index 3 gives rangeLength 5, so waypoints 3 through 7
        // are followed.
        var downingWaypoints = _waypoints.GetRange(startWayPointIndex, rangeLength);

        // Starting at the landing spot, the first segment runs from there to the nearest waypoint
        // with no jump.
        UnitParent.transform.localPosition = startPoint;
        UnitParent.transform
            .DOLocalPath(downingWaypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(() =>
            {
                IsAlive = false;
                OnDestraction();
            });
    }

    /// <summary>
    /// Linear scan that compares only x and y, because the Vector2 conversion drops z; the strict
    /// comparison keeps the earliest index on ties, and an empty list returns 0.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        var nearestId = 0;
        var nearestDistance = float.PositiveInfinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            var distance = Vector2.Distance(position, waypoints[i]);
            if (nearestDistance > distance)
            {
                nearestDistance = distance;
                nearestId = i;
            }
        }

        return nearestId;
    }

    /// <summary>
    /// Picks one of four ground lines by spawn side and by whether the unit spawns on the upper
    /// line.
    /// </summary>
    private List<Vector3> GetGroundPath()
    {
        var wayPath = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (SpawnUper)
            {
                wayPath = waypoint.GetLeftUpGroundLineRespToEnd();
            }
            else
            {
                wayPath = waypoint.GetLeftMiddleGroundLineRespToEnd();
            }
        }
        else
        {
            if (SpawnUper)
            {
                wayPath = waypoint.GetRightUpGroundLineRespToEnd();
            }
            else
            {
                wayPath = waypoint.GetRightMiddleGroundLineRespToEnd();
            }
        }

        return wayPath;
    }

    /// <summary>
    /// Picks one of eight airborne paths from three flags: spawn side, first or second drop, and
    /// upper or middle height.
    /// </summary>
    private List<Vector3> GetAirBornPath()
    {
        var wayPath = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetLeftFirstAirborneUp();
                }
                else
                {
                    wayPath = waypoint.GetLeftFirstAirborneMiddle();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetLeftSecondAirborneUp();
                }
                else
                {
                    wayPath = waypoint.GetLeftSecondAirborneMiddle();
                }
            }
        }
        else
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetRightFirstAirborneUp();
                }
                else
                {
                    wayPath = waypoint.GetRightFirstAirborneMiddle();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetRightSecondAirborneUp();
                }
                else
                {
                    wayPath = waypoint.GetRightSecondAirborneMiddle();
                }
            }
        }

        return wayPath;
    }

    /// <summary>
    /// Ground continuation after the airborne drop, chosen by the same side, drop and height flags
    /// as the airborne path.
    /// </summary>
    private List<Vector3> GetPathAfterCopter()
    {
        var wayPath = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetLeftUpGroundLeftFirstToEnd();
                }
                else
                {
                    wayPath = waypoint.GetLeftMiddleGroundLeftFirstToEnd();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetLeftUpGroundLeftSecondToEnd();
                }
                else
                {
                    wayPath = waypoint.GetLeftMiddleGroundLeftSecondToEnd();
                }
            }
        }
        else
        {
            if (isFirst)
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetRightUpGroundRightFirstToEnd();
                }
                else
                {
                    wayPath = waypoint.GetRightMiddleGroundRightSecondToEnd();
                }
            }
            else
            {
                if (SpawnUper)
                {
                    wayPath = waypoint.GetRightUpGroundRightSecondToEnd();
                }
                else
                {
                    wayPath = waypoint.GetRightMiddleGroundRightSecondToEnd();
                }
            }
        }

        return wayPath;
    }

    private void StartMove()
    {
        // A unit already at zero health never starts walking.
        if (Health <= 0)
        {
            return;
        }
        _waypoints = GetGroundPath();
        AliveTk2DAnimator.Play("tntman_walk");

        UnitParent.transform.localPosition = _waypoints[0];
        UnitParent.transform
            .DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(() =>
            {
                IsAlive = false;
                OnDestraction();
            });
    }

    /// <summary>
    /// Every waypoint cuts the airborne tween's speed by 10 percent before the index checks, e.g. 1
    /// becomes 0.9 and then 0.81, until index 6 restores full speed.
    /// </summary>
    private void WaypointPassed(int waypointIndex)
    {
        tween.timeScale -= tween.timeScale * .1f;
        if (waypointIndex == 1)
        {
            parachute.SetActive(true);
            return;
        }

        if (waypointIndex == 5)
        {
            parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
            // Plain assignment replaces any earlier completion handler, so the parachute is hidden
            // once its reverse animation finishes.
            parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
            {
                parachute.SetActive(false);
            };

            return;
        }

        if (waypointIndex == 6)
        {
            tween.timeScale = 1f;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        //If TNTman is attacking goopalo
        if (isNeedToAtackGoopalo == true && coll.gameObject.CompareTag("GoopaloBody") && !inAir)
        {
            // Pauses tweens whose target is this transform before the explosion starts.
            transform.DOPause();
            TntManExplodeOnGoop();
            return;
        }
        if (Health <= 0)
        {
            return;
        }
        // The collider may sit on a child object, so the UnitControl is looked up on the parents
        // as well.
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }
        // A stone-mode unit for which checkSpeed returns true is ignored here and never reaches
        // UnitHitedBy.
        if (unit && unit.StoneModeActive && checkSpeed())
        {
            return;
        }
        UnitHitedBy(unit);
    }

    protected override void UnitHitedBy(UnitControl unit)
    {
        // A hit counts only when the other unit has no health left, still holds stone-mode charge,
        // moves at least 20 percent of SwipeVelocity, may damage others and has an enemy type.
        if (unit == null || unit.Health > 0) return;
        if (unit.StoneModeCharge <= 0 || unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocity*0.2f || !unit.CanDamageOther ) return;
        if (unit.EnemyType.Equals(EnemyType.None)) return;

        // An exploding unit that strikes this one is detonated as well, before this unit takes its
        // click.
        if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            unit.BoomExplosiveUnit();
        }
        UnitClicked();
        // Each counted hit costs the striking unit 2 stone-mode charge.
        unit.StoneModeCharge -= 2;
    }

    /// <summary>
    /// Same checks as OnTriggerEnter2D, repeated every physics step while the colliders overlap, so
    /// contact is handled even if the conditions become true after entry.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        //If TNTman is attacking goopalo
        if (isNeedToAtackGoopalo == true && coll.gameObject.CompareTag("GoopaloBody") && !inAir)
        {
            transform.DOPause();
            TntManExplodeOnGoop();
            return;
        }
        if (Health <= 0)
        {
            return;
        }
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }
        if (unit != null && unit.StoneModeActive && checkSpeed())
        {
            return;
        }
        UnitHitedBy(unit);
    }

    private void TntManExplodeOnGoop()
    {
        // The flag must be set before UnitClicked so that TntManExplodes and UnitDies take the
        // goop branch.
        _damageGoopalo = true;
        UnitClicked();
    }

    private void OnDestroy()
    {
        // Checked because GameController may already be gone when this unit is destroyed.
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClickedNuclear;
        }
    }

    public override void start_death_sequence()
    {
        // Unsubscribed first so a later nuclear event cannot re-enter the damage path of a dying
        // unit.
        GameController.OnNuclearUse -= UnitClickedNuclear;
        base.start_death_sequence();
        // Right-spawned units reset Y rotation to undo the mirror and use the normal dead state;
        // left-spawned units use the flipped dead state.
        if (!SpawnFromLeft)
        {
            if (inAir)
            {
                parachute_ragdoll.SetActive(true);
            }
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0,
                UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDead.SetActive(true);
        }
        else
        {
            if (inAir)
            {
                parachute_ragdoll2.SetActive(true);
            }

            EnemyStateDeadFlipped.SetActive(true);
        }
        
        EnemyStateLife.SetActive(false);
    }

    private void TntManExplodes()
    {
        if (alreadydead) return;
        alreadydead = true;
        IsAlive = false;
        RemoveHelmet();
        // Runs the death sequence first, then hides the alive and dead sprites so that only the
        // explosion animation is visible.
        start_death_sequence();

        SoundManager.PlaySFX("Bomb");
        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateDead.SetActive(false);
        EnemyStateDeadFlipped.SetActive(false);

        if (transform.localScale.x < 0) 
            add_dead_anim.transform.Rotate(0, 0, transform.parent.eulerAngles.z);
        else
            add_dead_anim.transform.Rotate(0, 0, -transform.parent.eulerAngles.z);

        add_dead_anim.gameObject.SetActive(true);

        StoneModeCharge = 0;
        // The explosion sprite is drawn upright in world space whatever the unit's tilt.
        add_dead_anim.transform.eulerAngles = Vector3.zero;
        add_dead_anim.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
            add_dead_anim.gameObject.SetActive(false);
            OnDestraction();
        };
        // Freezing the body and disabling the collider keep the exploding unit still and stop
        // further trigger callbacks.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

        GetComponent<CircleCollider2D>().enabled = false;


        if (isNuclear)
            return;
        if (!_damageGoopalo)
        {
            Vector2 explosionPosition = new Vector2(transform.position.x, transform.position.y);
            Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPosition, explodeRadius);

            foreach (Collider2D hit in colliders)
            {
                UnitControl unit = hit.GetComponent<UnitControl>();
                // Only colliders with a UnitControl on the same object count, and civilians are
                // never pushed or detonated.
                if (unit == null || unit.EnemyType.Equals(EnemyType.Civilian)) continue;
                phy2d phy = unit.GetComponent<phy2d>();
                if (phy != null)
                {
                    //Bomb explosion.
                    phy.try_explosion(explosionPosition, explodeRadius);
                }
                // Chain reaction: nearby exploding units get a one-damage click, and their own
                // health checks and alreadydead guards stop repeats.
                if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
                {
                    unit.UnitClicked();
                }
            }
        }
        else
        {
            // The hit reaction side follows the spawn side: Left for left-spawned units, Right
            // otherwise.
            GameController.GoopGetDamage(this.UnitDamage, SpawnFromLeft ? HitReactionType.Left : HitReactionType.Right, false);
        }
    }

    public override void BoomExplosiveUnit()
    {
        TntManExplodes();
    }

    private void UnitClickedNuclear(int damage)
    {
        isNuclear = true;
        UnitClicked(damage);
    }

    /// <summary>
    /// Shared damage path for clicks and nuclear use: damage is applied and the helmet may drop,
    /// and only when health reaches zero does the unit get knocked down and explode.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0) return;
        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        RemoveHelmet();
        if (Health > 0) return;
        // Base click handling runs first, then the knock-down push scaled by the click force from
        // EnemyStats.
        base.UnitClicked();
        PushDown(ClickForceMultiplier);
        if (inAir)
        {
            parachute.SetActive(false);
        }

        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateDead.SetActive(false);
        EnemyStateDeadFlipped.SetActive(false);

        TntManExplodes();
    }

    /// <summary>
    /// Swipe kills deal one damage per swipe and count toward the kill and combo totals, but end in
    /// UnitDies rather than an explosion.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0) return;
        int _damage = GameController.BoosterFuryActivated ? 1 : 1;
        GetDamage(_damage, HealsBar);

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

    /// <summary>
    /// A plain click deals one damage through the shared path.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    protected override void UnitDies()
    {
        // When the unit exploded on the goop, base.UnitDies is skipped, but the unit is still
        // marked dead and removed from the created units collection.
        if (!_damageGoopalo)
        {
            base.UnitDies();
        }
        IsAlive = false;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, this.UnitId);
    }

    public void Shake()
    {
        if (Health > 0)
        {
            // Only living units shake: a 0.3-unit upward punch over 0.3 seconds with vibrato 10
            // and elasticity 1.
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f,10, 1,false);
        }
    }

    [SerializeField] 
    private HealsBar _healsBar;
    public HealsBar HealsBar => _healsBar;

    [SerializeField]
    private GameObject _helmet;
    public GameObject Helmet => _helmet;

    /// <summary>
    /// Health bar position used for right-spawned units with a helmet, paired with a 180-degree Y
    /// turn so the bar is not mirrored.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(0.404f,1.397f,0);
    private Vector3 healsBarRegularPosition;

    /// <summary>
    /// A helmet adds EnemyStats.HelmetHealth to Health before the bar is initialized, e.g. 2 health
    /// plus 2 gives a bar of 4.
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
                // Right-spawned units also shift the helmet 0.02 forward along z.
                Helmet.transform.position += Vector3.forward * 0.02f;
                HealsBar.transform.localPosition = healsBarInvertedPosition;
                HealsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
    }


    public void RemoveHelmet()
    {
        // The helmet drops once health is 1 or less; clearing hasHelmet makes this run once, and
        // the loose helmet moves to NotAUnits with physics enabled and a timed destroy.
        if (hasHelmet &&  Health <= 1)
        {
            Helmet.transform.parent = GameController.NotAUnits;
            Helmet.layer = LayerMask.NameToLayer("enemy");
            Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            Helmet.AddComponent<DestroyByTime>();
            HealsBar.HideHeals(0f);
            hasHelmet = false;
        }
    }
}
