/*
 * Drives a TNT-carrying enemy that either walks one ground path or drops by parachute along an
 * airborne path and then walks a ground path, each leg moved by a DOTween path tween on
 * UnitParent. BaseInitialize runs first on every spawn route: it loads stats, subscribes to the
 * nuclear event and sets up the helmet. Clicks, nuclear hits and contact with the Goopalo go
 * through UnitClicked(int), which calls TntManExplodes once Health reaches zero; swipe kills go
 * through start_death_sequence and UnitDies without exploding. The flags inAir, isNuclear and
 * _damageGoopalo decide whether the explosion blasts nearby units, does nothing extra, or damages
 * the Goopalo.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpaceTntMan : UnitControl, IHealsDamage, IHelmet
{
    /// <summary>
    /// Hides the base member with new, so code that holds a SpaceTntMan reference gets the
    /// serialized _healsBar; code that goes through a UnitControl reference still reaches the base
    /// member.
    /// </summary>
    public new HealsBar HealsBar
    {
        get
        {
            return this._healsBar;
        }
    }

    public new GameObject Helmet
    {
        get
        {
            return this._helmet;
        }
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    /// <summary>
    /// Shared setup for both the ground and the airborne spawn routes; it must run before any path
    /// tween starts, because it sets moveSpeed and UnitParent.
    /// </summary>
    private void BaseInitialize()
    {
        // Translate works in local space here, so each unit is shifted by up to 0.01 along its
        // forward axis, giving overlapping units slightly different depths.
        base.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        this.UnitName = "SpaceTntMan";
        this.ThisUnitType = UnitType.SpaceTntMan;
        this.ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceTntMan);
        this.SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceTntMan);
        // A direct cast, so it throws InvalidCastException if Stats holds another stats type.
        this._SpaceTntManStats = (SpaceTntManStats)base.Stats;
        this.moveSpeedModifier = this._SpaceTntManStats.speed;
        // The tweens move this parent rather than the unit's own transform, so the unit must have
        // a parent when it spawns.
        this.UnitParent = base.gameObject.transform.parent.gameObject;
        this.UnitDamage = this._SpaceTntManStats.damage;
        // Removed again in start_death_sequence and in OnDestroy.
        this.GameController.OnNuclearUse += this.UnitClickedNuclear;
        this.InitHelmet();
        this.EnemyType = EnemyType.ExplodingUnits;
        // Scales the inherited speed, for example 2 × 1.5 = 3; the scaling is applied again each
        // time BaseInitialize runs.
        this.moveSpeed *= this.moveSpeedModifier;
    }

    protected override void InitializeControl()
    {
        this.BaseInitialize();
        this.StartMove();
    }

    /// <summary>
    /// Airborne spawn with a path chosen from the flags. On landing it switches to the ground path
    /// from GetPathAfterCopter, which starts at that path's first point.
    /// </summary>
    public void initializeAirborneControl(bool _isFirstWaypoint, bool _isLeft)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            // In TimeMode, touching the Goopalo body no longer makes the unit explode.
            this.isNeedToAtackGoopalo = false;
        }
        this.BaseInitialize();
        this.SpawnFromLeft = _isLeft;
        this.isFirst = _isFirstWaypoint;
        this.inAir = true;
        // GetAirBornPath reads SpawnFromLeft and isFirst, so they must be assigned before this
        // call.
        this._waypoints = this.GetAirBornPath();
        this.StartAirBornMove(delegate
        {
            this.inAir = false;
            this._waypoints = this.GetPathAfterCopter();
            this.StartMoveOnGround();
        });
        if (base.UnitIsMagic)
        {
            // Magic units also play the legacy Animation component on the sprite's transform.
            base.AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Airborne spawn along a path the caller supplies. The path must not be empty, because both
    /// the first point and the last point are read. On landing, the ground walk continues from that
    /// last point.
    /// </summary>
    public void initializeAirborneControl(bool _isFirstWaypoint, bool _isLeft, List<Vector3> path)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            this.isNeedToAtackGoopalo = false;
        }
        this.BaseInitialize();
        this.SpawnFromLeft = _isLeft;
        this.isFirst = _isFirstWaypoint;
        this.inAir = true;
        this._waypoints = path;
        this.StartAirBornMove(delegate
        {
            this.inAir = false;
            this.StartMoveOnGround(path[path.Count - 1]);
        });
        if (base.UnitIsMagic)
        {
            base.AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// The parent is snapped to the first waypoint and turned 180° on Y when that point has x &gt;
    /// 0. With SetSpeedBased, the value passed as duration is read as a speed, so the descent moves
    /// at twice moveSpeed however long the path is. The tween is stored so that WaypointPassed can
    /// change its timeScale.
    /// </summary>
    private void StartAirBornMove(Action OnComplite)
    {
        base.AliveTk2DAnimator.Play("tntman_parachute");
        this.UnitParent.transform.localPosition = this._waypoints[0];
        if (this._waypoints[0].x > 0f)
        {
            this.UnitParent.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        }
        this.tween = this.UnitParent.transform.DOLocalPath(this._waypoints.ToArray(), this.moveSpeed * 2f, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(delegate
        {
            OnComplite();
        }).OnWaypointChange(new TweenCallback<int>(this.WaypointPassed));
    }

    /// <summary>
    /// Ground leg after a computed airborne path. UnitParent is moved under GameController.ToShake,
    /// so its local coordinates are measured in that object's space from here on. This tween is not
    /// stored in tween. When it reaches the end, the unit is marked dead and OnDestraction runs.
    /// </summary>
    private void StartMoveOnGround()
    {
        this.UnitParent.transform.parent = this.GameController.ToShake.transform;
        Debug.Log("TNT ON LAND");
        base.AliveTk2DAnimator.Play("Idle");
        this.UnitParent.transform.localPosition = this._waypoints[0];
        // SetLookAt(0.1f) keeps the unit facing a point slightly ahead on the path.
        this.UnitParent.transform.DOLocalPath(this._waypoints.ToArray(), this.moveSpeed, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.Linear).SetLookAt(0.1f, default(Vector3?), default(Vector3?)).OnComplete(delegate
        {
            this.IsAlive = false;
            this.OnDestraction();
        });
    }

    /// <summary>
    /// Ground leg after a supplied path. The side comes from the landing x (negative means left),
    /// and the unit joins the middle ground line at the waypoint nearest to where it landed.
    /// </summary>
    private void StartMoveOnGround(Vector3 startPoint)
    {
        this.SpawnFromLeft = (startPoint.x < 0f);
        this._waypoints = this.waypoint.GetGroundWaypointsBy(this.SpawnFromLeft, WayHight.Midle);
        this.UnitParent.transform.parent = this.GameController.ToShake.transform;
        base.AliveTk2DAnimator.Play("Idle");
        // For example, with 8 ground waypoints and the nearest one at index 3, count is 5 and the
        // path runs from index 3 to index 7. The unit itself starts at startPoint, not at that
        // waypoint.
        int startIndex = this.ReturnNearestWaypointIndexInListToPosition(this._waypoints, startPoint);
        int count = this._waypoints.Count - startIndex;
        List<Vector3> path = this._waypoints.GetRange(startIndex, count);
        this.UnitParent.transform.localPosition = startPoint;
        this.UnitParent.transform.DOLocalPath(path.ToArray(), this.moveSpeed, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.Linear).SetLookAt(0.1f, default(Vector3?), default(Vector3?)).OnComplete(delegate
        {
            this.IsAlive = false;
            this.OnDestraction();
        });
    }

    /// <summary>
    /// A linear scan that measures distance in 2D, because the Vector2 conversion drops z. The
    /// strict comparison keeps the first index on ties, and an empty list returns 0.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int result = 0;
        float minDistance = float.PositiveInfinity;
        for (int i = 0; i < waypoints.Count; i++)
        {
            float distance = Vector2.Distance(position, waypoints[i]);
            if (minDistance > distance)
            {
                minDistance = distance;
                result = i;
            }
        }
        return result;
    }

    /// <summary>
    /// Picks one of four ground lines from SpawnFromLeft and SpawnUper; every branch replaces the
    /// empty list it starts with.
    /// </summary>
    private List<Vector3> GetGroundPath()
    {
        List<Vector3> result = new List<Vector3>();
        if (this.SpawnFromLeft)
        {
            if (this.SpawnUper)
            {
                result = this.waypoint.GetLeftUpGroundLineRespToEnd();
            }
            else
            {
                result = this.waypoint.GetLeftMiddleGroundLineRespToEnd();
            }
        }
        else if (this.SpawnUper)
        {
            result = this.waypoint.GetRightUpGroundLineRespToEnd();
        }
        else
        {
            result = this.waypoint.GetRightMiddleGroundLineRespToEnd();
        }
        return result;
    }

    /// <summary>
    /// Picks one of eight airborne paths from three flags: side, first or second drop, and upper or
    /// middle height.
    /// </summary>
    private List<Vector3> GetAirBornPath()
    {
        List<Vector3> result = new List<Vector3>();
        if (this.SpawnFromLeft)
        {
            if (this.isFirst)
            {
                if (this.SpawnUper)
                {
                    result = this.waypoint.GetLeftFirstAirborneUp();
                }
                else
                {
                    result = this.waypoint.GetLeftFirstAirborneMiddle();
                }
            }
            else if (this.SpawnUper)
            {
                result = this.waypoint.GetLeftSecondAirborneUp();
            }
            else
            {
                result = this.waypoint.GetLeftSecondAirborneMiddle();
            }
        }
        else if (this.isFirst)
        {
            if (this.SpawnUper)
            {
                result = this.waypoint.GetRightFirstAirborneUp();
            }
            else
            {
                result = this.waypoint.GetRightFirstAirborneMiddle();
            }
        }
        else if (this.SpawnUper)
        {
            result = this.waypoint.GetRightSecondAirborneUp();
        }
        else
        {
            result = this.waypoint.GetRightSecondAirborneMiddle();
        }
        return result;
    }

    /// <summary>
    /// Picks the ground continuation used after an airborne leg, from the same three flags as
    /// GetAirBornPath.
    /// </summary>
    private List<Vector3> GetPathAfterCopter()
    {
        List<Vector3> result = new List<Vector3>();
        if (this.SpawnFromLeft)
        {
            if (this.isFirst)
            {
                if (this.SpawnUper)
                {
                    result = this.waypoint.GetLeftUpGroundLeftFirstToEnd();
                }
                else
                {
                    result = this.waypoint.GetLeftMiddleGroundLeftFirstToEnd();
                }
            }
            else if (this.SpawnUper)
            {
                result = this.waypoint.GetLeftUpGroundLeftSecondToEnd();
            }
            else
            {
                result = this.waypoint.GetLeftMiddleGroundLeftSecondToEnd();
            }
        }
        else if (this.isFirst)
        {
            if (this.SpawnUper)
            {
                result = this.waypoint.GetRightUpGroundRightFirstToEnd();
            }
            else
            {
                result = this.waypoint.GetRightMiddleGroundRightSecondToEnd();
            }
        }
        else if (this.SpawnUper)
        {
            result = this.waypoint.GetRightUpGroundRightSecondToEnd();
        }
        else
        {
            result = this.waypoint.GetRightMiddleGroundRightSecondToEnd();
        }
        return result;
    }

    /// <summary>
    /// Ground-only spawn. A unit that is already dead gets no tween. The tween is stored, so
    /// WaypointPassed would also act on it if that callback were attached.
    /// </summary>
    private void StartMove()
    {
        if (this.Health <= 0f)
        {
            return;
        }
        this._waypoints = this.waypoint.GetSpaceTntmanPath(this.SpawnFromLeft, this.SpawnUper);
        base.AliveTk2DAnimator.Play("Idle");
        this.UnitParent.transform.localPosition = this._waypoints[0];
        // SetLookAt uses a 0.005 lookahead and Vector3.up as the up axis.
        this.tween = this.UnitParent.transform.DOLocalPath(this._waypoints.ToArray(), this.moveSpeed, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.Linear).SetLookAt(0.005f, default(Vector3?), new Vector3?(Vector3.up)).OnComplete(delegate
        {
            this.IsAlive = false;
            this.OnDestraction();
        });
    }

    private void RotateUnitByindex(int Index)
    {
        Vector2 vector = new Vector2(-1f, 0f);
        Vector2 a = this._waypoints[Index + 1];
        Vector2 normalized = (a - (Vector2)base.transform.position).normalized;
        float num = Vector2.Angle(vector, normalized);
        if (a.y > base.transform.position.y)
        {
            num = -num;
        }
    }

    /// <summary>
    /// Each waypoint the tween passes cuts the stored tween's timeScale by 10%, so after five cuts
    /// it is 0.9^5 ≈ 0.59 of its starting value and the fall slows. Index 1 opens the parachute,
    /// index 5 folds it away, and index 6 restores normal speed.
    /// </summary>
    private void WaypointPassed(int waypointIndex)
    {
        this.tween.timeScale -= this.tween.timeScale * 0.1f;
        switch (waypointIndex)
        {
            case 1:
                this.parachute.SetActive(true);
                break;
            case 5:
                this.parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
                // Assigning with = replaces any handler already set on the parachute's animator.
                this.parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
                {
                    this.parachute.SetActive(false);
                };
                break;
            case 6:
                this.tween.timeScale = 1f;
                break;
        }
    }

    /// <summary>
    /// A dead unit ignores triggers. A living unit on the ground explodes on touching the Goopalo
    /// body. Otherwise it reacts only to other units that are no longer alive, such as thrown
    /// bodies.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (this.Health <= 0f)
        {
            return;
        }
        if (this.isNeedToAtackGoopalo && coll.gameObject.CompareTag("GoopaloBody") && !this.inAir)
        {
            base.transform.DOPause();
            this.TntManExplodeOnGoop();
            return;
        }
        UnitControl unitControl = coll.GetComponent<UnitControl>();
        if (unitControl == null)
        {
            // The collider may sit on a child object, so the search falls back to the parents.
            unitControl = coll.GetComponentInParent<UnitControl>();
        }
        // Unity's bool conversion also treats destroyed objects as false here.
        if (!unitControl || unitControl.IsAlive)
        {
            return;
        }
        if (unitControl.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            // A dead exploding unit that touches this one is set off through its own click path.
            unitControl.UnitClicked();
        }
        else
        {
            this.UnitHitedBy(unitControl);
        }
    }

    /// <summary>
    /// Only a dead unit can hurt this one, and only if it still has StoneModeCharge above zero,
    /// moves at least SwipeVelocity, can damage others and has an EnemyType other than None. The
    /// hitting unit must have a Rigidbody2D.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (!unit || unit.Health > 0f)
        {
            return;
        }
        if (unit.StoneModeCharge <= 0 || unit.GetComponent<Rigidbody2D>().velocity.magnitude < this.SwipeVelocity || !unit.CanDamageOther)
        {
            return;
        }
        if (unit.EnemyType.Equals(EnemyType.None))
        {
            return;
        }
        if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            unit.BoomExplosiveUnit();
        }
        this.UnitClicked();
        // Each hit costs the hitter 2 charge; for example a charge of 3 allows two hits (3 → 1 →
        // -1), and after that the charge check stops it.
        unit.StoneModeCharge -= 2;
    }

    /// <summary>
    /// Runs on every physics step while the colliders overlap. unitControl can still be null here,
    /// and UnitHitedBy returns early on null and on living units.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (this.Health <= 0f)
        {
            return;
        }
        if (this.isNeedToAtackGoopalo && coll.gameObject.CompareTag("GoopaloBody") && !this.inAir)
        {
            base.transform.DOPause();
            this.TntManExplodeOnGoop();
            return;
        }
        UnitControl unitControl = coll.gameObject.GetComponent<UnitControl>();
        if (unitControl == null)
        {
            unitControl = coll.GetComponentInParent<UnitControl>();
        }
        // A unit in stone mode is skipped whenever checkSpeed() returns true.
        if (unitControl != null && unitControl.StoneModeActive && this.checkSpeed())
        {
            return;
        }
        this.UnitHitedBy(unitControl);
    }

    /// <summary>
    /// The flag must be set before the click: TntManExplodes reads it to damage the Goopalo instead
    /// of blasting nearby units, and UnitDies reads it to skip the base death handling.
    /// </summary>
    private void TntManExplodeOnGoop()
    {
        this._damageGoopalo = true;
        this.UnitClicked();
    }

    /// <summary>
    /// isNuclear is set first so that, if this damage kills the unit, TntManExplodes returns before
    /// the area blast.
    /// </summary>
    private void UnitClickedNuclear(int damage)
    {
        this.isNuclear = true;
        this.UnitClicked(damage);
    }

    /// <summary>
    /// Removing a handler that is no longer subscribed does nothing, so the earlier removal in
    /// start_death_sequence does no harm here.
    /// </summary>
    private void OnDestroy()
    {
        if (this.GameController != null)
        {
            this.GameController.OnNuclearUse -= this.UnitClickedNuclear;
        }
    }

    /// <summary>
    /// Unsubscribing first stops later nuclear events from reaching a dead unit. Units spawned on
    /// the right switch to EnemyStateDead and left-side units to the flipped variant, each with its
    /// matching parachute ragdoll if the unit was in the air. Both branches reset the Y rotation to
    /// 0, which undoes the 180° turn from StartAirBornMove.
    /// </summary>
    public override void start_death_sequence()
    {
        this.GameController.OnNuclearUse -= this.UnitClickedNuclear;
        base.start_death_sequence();
        if (!this.SpawnFromLeft)
        {
            if (this.inAir)
            {
                this.parachute_ragdoll.SetActive(true);
            }
            this.UnitParent.transform.eulerAngles = new Vector3(this.UnitParent.transform.rotation.eulerAngles.x, 0f, this.UnitParent.transform.rotation.eulerAngles.z);
            this.EnemyStateDead.SetActive(true);
        }
        else
        {
            if (this.inAir)
            {
                this.parachute_ragdoll2.SetActive(true);
            }
            this.EnemyStateDeadFlipped.SetActive(true);
            this.UnitParent.transform.eulerAngles = new Vector3(this.UnitParent.transform.rotation.eulerAngles.x, 0f, this.UnitParent.transform.rotation.eulerAngles.z);
        }
        this.EnemyStateLife.SetActive(false);
    }

    /// <summary>
    /// The alreadydead guard makes this run only once, even though chain reactions can reach it
    /// again through BoomExplosiveUnit or clicks.
    /// </summary>
    private void TntManExplodes()
    {
        if (this.alreadydead)
        {
            return;
        }
        this.alreadydead = true;
        this.IsAlive = false;
        this.RemoveHelmet();
        this.start_death_sequence();
        SoundManager.PlaySFX("Bomb", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        this.AliveTk2DAnimator.gameObject.SetActive(false);
        this.EnemyStateDead.SetActive(false);
        this.EnemyStateDeadFlipped.SetActive(false);
        Vector3 localScale = base.transform.localScale;
        if (localScale.x < 0f)
        {
            this.add_dead_anim.transform.Rotate(0f, 0f, base.transform.parent.eulerAngles.z);
        }
        else
        {
            this.add_dead_anim.transform.Rotate(0f, 0f, -base.transform.parent.eulerAngles.z);
        }
        this.add_dead_anim.gameObject.SetActive(true);
        this.StoneModeCharge = 0;
        this.add_dead_anim.transform.eulerAngles = Vector3.zero;
        // OnDestraction waits until the explosion animation has finished.
        this.add_dead_anim.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            this.add_dead_anim.gameObject.SetActive(false);
            this.OnDestraction();
        };
        // Freezing the body and disabling the collider stop further triggers. It also keeps this
        // unit's own collider out of the overlap query below, because Physics2D queries skip
        // disabled colliders.
        base.gameObject.GetComponent<Rigidbody2D>().constraints = (RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation);
        base.GetComponent<CircleCollider2D>().enabled = false;
        if (this.isNuclear)
        {
            return;
        }
        if (!this._damageGoopalo)
        {
            Vector2 explosionPosition = new Vector2(base.transform.position.x, base.transform.position.y);
            // explodeRadius defaults to 2500. Only colliders that carry UnitControl themselves are
            // checked, and Trindun units are skipped. Each unit found gets an explosion push
            // through phy2d, and exploding units are clicked, which can set off a chain.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(explosionPosition, this.explodeRadius);
            foreach (Collider2D hit in colliders)
            {
                UnitControl unit = hit.GetComponent<UnitControl>();
                if (!(unit == null) && !(unit is Trindun))
                {
                    phy2d phy = unit.GetComponent<phy2d>();
                    if (phy)
                    {
                        phy.try_explosion(explosionPosition, this.explodeRadius);
                    }
                    if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
                    {
                        unit.UnitClicked();
                    }
                }
            }
            return;
        }
        if (this.isNeedToAtackGoopalo)
        {
            // The hit reaction's direction follows the side the unit spawned from.
            this.GameController.GoopGetDamage(this.UnitDamage, this.SpawnFromLeft ? HitReactionType.SwipeLeft : HitReactionType.SwipeRight, false);
        }
    }

    public override void BoomExplosiveUnit()
    {
        this.TntManExplodes();
    }

    /// <summary>
    /// Applies damage, plays a hit sound and checks the helmet. If the unit survives, it stops
    /// there. A killing hit pushes the body down, hides the parachute and the alive or dead
    /// visuals, and detonates. For example, with Health 3 and a helmet, one click leaves 2 and
    /// keeps the helmet; the next click leaves 1 and drops it.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (this.Health <= 0f)
        {
            return;
        }
        base.GetDamage(damage, this.HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        this.RemoveHelmet();
        if (this.Health > 0f)
        {
            return;
        }
        base.UnitClicked();
        base.PushDown(this.ClickForceMultiplier);
        if (this.inAir)
        {
            this.parachute.SetActive(false);
        }
        this.AliveTk2DAnimator.gameObject.SetActive(false);
        this.EnemyStateDead.SetActive(false);
        this.EnemyStateDeadFlipped.SetActive(false);
        this.TntManExplodes();
    }

    /// <summary>
    /// A killing swipe updates the kill, magic and combo counters and runs the death sequence
    /// without exploding.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (this.Health <= 0f)
        {
            return;
        }
        // Both branches give 1, so every swipe deals 1 damage whether or not fury is active.
        int damage = base.GameController.BoosterFuryActivated ? 1 : 1;
        base.GetDamage(damage, this.HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        this.RemoveHelmet();
        if (this.Health > 0f)
        {
            return;
        }
        base.GameController.Killed++;
        if (base.UnitIsMagic)
        {
            base.GameController.MagicUnitSpawned = false;
        }
        if (isSecondary)
        {
            base.GameController.KilledWithCombo++;
        }
        if (this.inAir)
        {
            this.parachute.SetActive(false);
        }
        this.start_death_sequence();
        this.UnitDies();
    }

    public override void UnitClicked()
    {
        this.UnitClicked(1);
    }

    /// <summary>
    /// After a Goopalo explosion, the base death handling is skipped. The unit is always marked
    /// dead and removed from the created-units collection by name and id.
    /// </summary>
    protected override void UnitDies()
    {
        if (!this._damageGoopalo)
        {
            base.UnitDies();
        }
        this.IsAlive = false;
        base.GameController.RemoveFromCreatedUnitsCollection(this.UnitName, this.UnitId);
    }

    /// <summary>
    /// Only living units react; the sprite alone is punched 0.3 units upward for 0.3 s.
    /// </summary>
    public void Shake()
    {
        if (this.Health > 0f)
        {
            Transform spriteTransform = base.AliveTk2DAnimator.transform;
            Vector3 punch = new Vector3(0f, 0.3f, 0f);
            float duration = 0.3f;
            int vibrato = 10;
            float elasticity = 1f;
            bool snapping = false;
            spriteTransform.DOPunchPosition(punch, duration, vibrato, elasticity, snapping);
        }
    }

    /// <summary>
    /// The helmet adds HelmetHealth to Health, and the bar is sized from the truncated total, for
    /// example 2 + 1 = 3. For units not spawned from the left, the bar moves to the inverted
    /// position and its x scale is mirrored.
    /// </summary>
    public void InitHelmet()
    {
        if (base.hasHelmet)
        {
            this.Helmet.SetActive(true);
            this.Health += EnemyStats.Instance.HelmetHealth;
            this.HealsBar.Initialization((int)this.Health);
            this.healsBarRegularPosition = this.HealsBar.transform.localPosition;
            if (this.SpawnFromLeft)
            {
                return;
            }
            this.HealsBar.transform.localPosition = this.healsBarInvertedPosition;
            this.HealsBar.transform.localScale = new Vector3(this.HealsBar.transform.localScale.x * -1f, this.HealsBar.transform.localScale.y, this.HealsBar.transform.localScale.z);
        }
    }

    /// <summary>
    /// The helmet comes off once Health is 1 or less. It is reparented to NotAUnits, made
    /// non-kinematic so physics takes over, and given DestroyByTime. Clearing hasHelmet means this
    /// runs only once.
    /// </summary>
    public void RemoveHelmet()
    {
        if (base.hasHelmet && this.Health <= 1f)
        {
            this.Helmet.transform.parent = this.GameController.NotAUnits;
            this.Helmet.layer = LayerMask.NameToLayer("enemy");
            this.Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
            this.Helmet.AddComponent<DestroyByTime>();
            this.HealsBar.HideHeals(0f);
            base.hasHelmet = false;
        }
    }

    /// <summary>
    /// Set by the nuclear event; stops TntManExplodes from blasting nearby units.
    /// </summary>
    public bool isNuclear;

    /// <summary>
    /// Used both as the overlap radius and as the radius passed to try_explosion.
    /// </summary>
    public float explodeRadius = 2500f;

    /// <summary>
    /// Explosion animator; when its clip finishes, it triggers OnDestraction.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim;

    /// <summary>
    /// Shown from waypoint 1 and folded away at waypoint 5 of the airborne path.
    /// </summary>
    public GameObject parachute;

    /// <summary>
    /// Death ragdoll for units in the air that did not spawn from the left; parachute_ragdoll2
    /// below is the one for left-side units.
    /// </summary>
    public GameObject parachute_ragdoll;

    public GameObject parachute_ragdoll2;

    private bool phase0 = true;

    private bool phase1 = true;

    /// <summary>
    /// Guard that keeps TntManExplodes to a single run.
    /// </summary>
    private bool alreadydead;

    /// <summary>
    /// Selects the first-drop or second-drop airborne and ground paths.
    /// </summary>
    private bool isFirst = true;

    /// <summary>
    /// True for the whole descent; while it is true, Goopalo contact is ignored, and at death it
    /// picks the parachute ragdoll.
    /// </summary>
    public bool inAir;

    private Vector3 local_scale;

    /// <summary>
    /// The current path; each start method overwrites it.
    /// </summary>
    private List<Vector3> _waypoints = new List<Vector3>();

    private bool _damageGoopalo;

    private Vector3 healsBarInvertedPosition = new Vector3(0.94f, 0.94f, 0f);

    private bool wasInAir;

    /// <summary>
    /// Holds the airborne or StartMove tween; the ground legs after a landing are not stored here.
    /// </summary>
    private Tween tween;

    private SpaceTntManStats _SpaceTntManStats;

    private Vector3 healsBarRegularPosition;

    [SerializeField]
    private HealsBar _healsBar;

    [SerializeField]
    private GameObject _helmet;
}
