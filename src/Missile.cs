/*
 * Runs one missile that flies along a waypoint path and blows up when killed. GenerateNextAction
 * picks one of four waypoint sets from the spawn side and the SpawnUper flag, then tweens the
 * parent object along it. The tween speeds up at each waypoint, and a missile still alive at the
 * end of the path is simply removed. Taps, a nuclear event or contact with a fast stone-mode unit
 * lead to UnitClicked. UnitClicked runs the death sequence and then MissileExplodes, which,
 * guarded by alreadydead, plays two detached explosion animations. Depending on isNuclear and
 * hurt_enemies, it then blasts nearby units, damages the goop, or does neither.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Missile : WaterUnitControl
{
    /// <summary>
    /// Explosion animators. They are unparented when the missile explodes, and each one destroys
    /// UnitParent when its animation completes.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim;
    public tk2dSpriteAnimator add_dead_anim2;
    private Vector3 local_scale;
    private Tweener tween;

    public float explodeRadius = 3f;
    public bool isNuclear;
    /// <summary>
    /// Cleared only when the missile touches the GoopaloBody. It then steers MissileExplodes to
    /// goop damage instead of the area blast, and steers UnitDies away from base handling.
    /// </summary>
    private bool hurt_enemies = true;
    /// <summary>
    /// Makes MissileExplodes run once, even though UnitClicked, BoomExplosiveUnit and chain blasts
    /// from other units can all reach it.
    /// </summary>
    private bool alreadydead = false;

    private MissileStats _missileStats;
    
    void OnTriggerEnter2D(Collider2D coll)
    {
        // The collider may sit on a child object, so the parent chain is searched as a fallback.
        var unit = coll.GetComponent<UnitControl>();

        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        // Only a live missile reacts to hits. After death, only ground contact while not grounded
        // and "explosive"-tagged colliders are handled.
        if (Health > 0)
        {
            if (isNeedToAtackGoopalo)
            {
                if (coll.gameObject.CompareTag("GoopaloBody"))
                {
                    // Must be set before BoomExplosiveUnit so that MissileExplodes takes the
                    // goop-damage branch.
                    hurt_enemies = false;
                    BoomExplosiveUnit();
                    return;
                }
            }

            UnitHitedBy(unit);
        }
        else if (coll.gameObject.CompareTag("Ground") && !isGrounded)
        {
            UnitClicked();
        }
        else if(coll.gameObject.CompareTag("explosive"))
        {
            unit.UnitClicked();
        }
    }

    /// <summary>
    /// Only a dead unit that still has stone-mode charge, moves at speed 2 or more and
    /// CanDamageOther detonates the missile. Each such hit costs that unit 2 charge, so a unit with
    /// charge 3 is left with 1. An ExplodingUnits unit blows up as well.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (unit && unit.Health <= 0 && unit.StoneModeCharge > 0 && !(unit.GetComponent<Rigidbody2D>().velocity.magnitude < 2) && unit.CanDamageOther)
        {
            if (unit.EnemyType.Equals(EnemyType.None))
            {
                return;
            }

            if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
            {
                unit.BoomExplosiveUnit();
            }

            UnitClicked();
            unit.StoneModeCharge -= 2;
        }
    }

    /// <summary>
    /// Repeats the hit check on every physics step while the colliders overlap. It is skipped when
    /// the other unit is in stone mode and checkSpeed() is true.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) return;
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        if (unit != null)
        {
            if (unit.StoneModeActive && checkSpeed()) return; 
        }

        UnitHitedBy(unit);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    protected override void InitializeControl()
    {
        
        // A random depth offset of at most 0.01 either way, so overlapping missiles don't share
        // the exact same z.
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
        
        UnitName = "missile";
        ThisUnitType = UnitType.Missle;
        
        SoundManager.PlaySFX("RocketFly");

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Missle);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Missle);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.Missle);
        
        // The magnitude is between 1.2 and 3.6. The integer Random.Range(0, 2) returns 0 or 1, so
        // each sign comes up half the time.
        waterCurrent = Random.Range(1.2f, 3.6f) * (Random.Range(0, 2) == 1 ? 1 : -1);
        if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
        {
            SpawnUper = true;
        }
        // Stats must be a MissileStats here, or the cast throws.
        _missileStats = (MissileStats) Stats;
        
        moveSpeedModifier = _missileStats.speed;
        // The tween moves this parent, not the missile itself, so the missile must have a parent.
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _missileStats.damage;
        

        // The tween is speed-based, so a base of 4 with a stats speed of 1.5 moves the missile at
        // 6 units per second along the path.
        moveSpeed = moveSpeed * moveSpeedModifier;

        EnemyType = EnemyType.ExplodingUnits;
        // Unsubscribed again in start_death_sequence and OnDestroy.
        GameController.OnNuclearUse += UnitClickedNuclear;
        
        // Needs moveSpeed and UnitParent set above.
        GenerateNextAction();

        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
    }
    
    
    /// <summary>
    /// Teleports the parent to the first waypoint, then follows every waypoint on a Catmull-Rom
    /// curve at constant speed, looking slightly ahead. The chosen list needs at least one point,
    /// since index 0 is read.
    /// </summary>
    private void GenerateNextAction()
    {
        List<Vector3> wayPoints = new List<Vector3>();
        
        if(SpawnFromLeft)
        {
            if (SpawnUper)
            {
                wayPoints = waypoint.GetLeftUpRocketWaypoints();
            }
            else
            {
                wayPoints = waypoint.GetLeftRocketWaypoints();
            }
        }
        else
        {
            if(SpawnUper)
            {
                wayPoints= waypoint.GetRightUpRocketWaypoints();
            }
            else
            {
                wayPoints = waypoint.GetRightRocketWaypoints();
            }
        }
        UnitParent.transform.localPosition = wayPoints[0];

        tween = UnitParent.transform.DOLocalPath(wayPoints.ToArray(), moveSpeed, PathType.CatmullRom).SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f).OnWaypointChange(WaypointPassed).OnComplete(PhaseFinished);
    }
    
    /// <summary>
    /// The boost compounds: a timeScale of 1 becomes 1.05 and then 1.1025. The index argument is
    /// not used.
    /// </summary>
    public void WaypointPassed(int waypoint)
    {
        tween.timeScale += tween.timeScale * 0.05f;
    }
    

    /// <summary>
    /// A missile that died on the way is left for its explosion callbacks to clean up.
    /// </summary>
    void PhaseFinished()
    {
        if (Health <= 0) return;

        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    /// <summary>
    /// Removing a handler that isn't subscribed does nothing, so this is harmless after
    /// start_death_sequence has already unsubscribed.
    /// </summary>
    void OnDestroy()
    {
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClickedNuclear; 
        }
    }

    /// <summary>
    /// Unsubscribes so that a later nuclear event can't trigger this dead missile again.
    /// </summary>
    public override void start_death_sequence()
    {
        EnemyStateDead.SetActive(true);

        EnemyStateLife.SetActive(false);
        GameController.OnNuclearUse -= UnitClickedNuclear;
        base.start_death_sequence();
    }

    /// <summary>
    /// Chain blasts and goop contact go straight to the explosion, skipping the scoring and kill
    /// counting in UnitClicked.
    /// </summary>
    public override void BoomExplosiveUnit()
    {
        MissileExplodes();
    }

    private void MissileExplodes()
    {
        if (alreadydead)
        {
            return;
        }

        alreadydead = true;
        IsAlive = false;
        SoundManager.PlaySFX("Bomb");
        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(false);

        StoneModeCharge = 0;
        add_dead_anim.gameObject.SetActive(true);
        // Unparenting keeps the explosions in place when UnitParent is destroyed, and the zeroed
        // rotation stops them from following the missile's heading.
        add_dead_anim.transform.parent = null;
        add_dead_anim.transform.eulerAngles = Vector3.zero;
        // Both callbacks destroy UnitParent, so whichever animation ends first removes the
        // missile.
        add_dead_anim.AnimationCompleted = (a, b) =>
        {
            add_dead_anim.gameObject.SetActive(false);
            Destroy(add_dead_anim.gameObject);
            Destroy(UnitParent);
        };
        add_dead_anim2.gameObject.SetActive(true);
        add_dead_anim2.transform.parent = null;
        add_dead_anim2.transform.eulerAngles = Vector3.zero;
        add_dead_anim2.AnimationCompleted = (a, b) =>
        {
            add_dead_anim2.gameObject.SetActive(false);
            Destroy(add_dead_anim2.gameObject);
            Destroy(UnitParent);
        };
        // The frozen body and disabled collider keep the wreck from moving or causing further
        // triggers during the explosion.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponent<CircleCollider2D>().enabled = false;

        
        // An explosion started by a nuclear event applies neither the area blast nor goop damage.
        if (isNuclear)
        {
        }
        else if (hurt_enemies)
        {
            Vector3 bubble_position = transform.position;
            Vector2 explosion_center = (new Vector2(bubble_position.x,transform.position.y));
            // Within explodeRadius (3 by default), every unit with a phy2d gets an explosion push,
            // and other ExplodingUnits units are detonated through UnitClicked, which can cascade.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(explosion_center, explodeRadius);
            
            foreach(Collider2D c in colliders){
                
                UnitControl nearest_unit = c.GetComponent<UnitControl>();
      
                if(!nearest_unit)
                    continue;

                phy2d p2d = nearest_unit.GetComponent<phy2d>();
                if (p2d)
                    p2d.try_explosion(explosion_center , explodeRadius);

                if (nearest_unit.EnemyType.Equals(EnemyType.ExplodingUnits))
                {
                    nearest_unit.UnitClicked();
                }
            }
        }
        else
        {
            // Compares the distances to the two corner points on the spawn side, and the closer
            // one picks the hit reaction. On the left, the TopLeftPoint side gives AnimationFive
            // and the bottom gives AnimationOne. On the right, the top gives AnimationSeven and
            // the bottom gives AnimationThree.
            if (SpawnFromLeft)
            {
                var dist_to_bottomLeft =
                    Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
                var dist_to_topRight =
                    Vector2.Distance(transform.position, GameController.goopController.TopLeftPoint.position);
                GameController.GoopGetDamage(UnitDamage,
                    dist_to_topRight < dist_to_bottomLeft ? HitReactionType.AnimationFive : HitReactionType.AnimationOne);
            }
            else
            {
                var dist_to_bottomLeft =
                    Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
                var dist_to_topRight =
                    Vector2.Distance(transform.position, GameController.goopController.TopRightPoint.position);
                GameController.GoopGetDamage(UnitDamage,
                    dist_to_topRight < dist_to_bottomLeft ? HitReactionType.AnimationSeven : HitReactionType.AnimationThree);
            }

            // This path never calls UnitDies, so the missile is untracked here.
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
            
        }
    }

    /// <summary>
    /// The damage argument is not used. Setting isNuclear first makes the explosion skip its area
    /// and goop effects.
    /// </summary>
    public void UnitClickedNuclear(int damage)
    {
        isNuclear = true;
        UnitClicked();
    }
    
    public override void UnitClicked()
    {
        // Setting Health to 0 below turns repeated calls into no-ops, and makes PhaseFinished and
        // the trigger handlers ignore the missile.
        if (Health <=  0) return;
        
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        GameController.Killed++;
        CanDamageOther = true;
        TouchAnim();
        PushDown(ClickForceMultiplier);
        Health = 0;
        IsAlive = false;
        StopAllDoTweens();
        start_death_sequence();
        
        GameController.AddScore(Stats.Score);
        UnitDies();
        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(false);
        MissileExplodes();
    }
    
    
    /// <summary>
    /// A missile that struck the goop only marks itself dead and leaves tracking; base death
    /// handling is skipped.
    /// </summary>
    protected override void UnitDies()
    {
        if (hurt_enemies)
        {
            base.UnitDies();
        }
        else
        {
            
            IsAlive = false;
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        }
    }
    
    /// <summary>
    /// Kills the missile without calling MissileExplodes, so no blast or goop damage follows.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        Health = 0;
        GameController.Killed++;
        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }
        start_death_sequence();
      UnitDies();
        
    }
    
}
