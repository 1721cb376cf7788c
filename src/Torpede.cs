/*
 * A torpedo enemy steers its parent object toward an object tagged TorpedeHitZone, speeding up
 * every frame, and explodes either when it arrives or when it is clicked or struck.
 * InitializeTorpede sets its stats, subscribes UnitClicked to the nuclear-use event and starts the
 * MoveToTarget coroutine. That coroutine ends the run once the parent comes within
 * explosionThreshhold of the target. UnitClicked zeroes health, runs the death sequence and calls
 * MissileExplodes, which detaches two death animations that destroy the parent when they finish.
 * The shared hurt_enemies flag decides whether the blast damages the goop side nearest the impact
 * or pushes and detonates nearby units.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Torpede : WaterUnitControl
{

    public tk2dSpriteAnimator
        add_dead_anim;


    public tk2dSpriteAnimator add_dead_anim2;
    private Vector3 local_scale;

    private Tweener tween;


    /// <summary>
    /// When set, MissileExplodes skips both the area push on nearby units and the goop damage.
    /// </summary>
    public bool isNuclear;
    /// <summary>
    /// World-unit radius used both for the overlap search and for each unit's try_explosion call.
    /// </summary>
    public float explodeRadius = 3f;

    private bool alreadydead;
    private Transform target;
    /// <summary>
    /// World-unit distance between the parent's XY and the target's XY below which the torpedo
    /// detonates at the target.
    /// </summary>
    private float explosionThreshhold = .2f;
    /// <summary>
    /// Only MoveToTarget clears this, on arrival, which makes MissileExplodes damage the goop
    /// instead of nearby units.
    /// </summary>
    private bool hurt_enemies = true;
    /// <summary>
    /// Fraction of the current speed added each frame, so growth compounds: with a speed of 1 and
    /// an acceleration of 0.1 the frames run 1, 1.1, 1.21.
    /// </summary>
    private float acceleration = 1f;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // The collider may sit on a child object, so the parents are searched when the collider
        // itself has no UnitControl.
        var unit = coll.GetComponent<UnitControl>();
        if (!unit)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        if (Health > 0f)
        {
            UnitHitedBy(unit);
        }
        else
        {
            if (coll.gameObject.CompareTag("Ground") && !isGrounded)
            {
                UnitClicked();
            }
            else if (coll.gameObject.CompareTag("explosive"))
            {
                unit.UnitClicked();
            }
        }
    }


    /// <summary>
    /// Reacts only to units that are already dead, still hold stone-mode charge, move at least
    /// SwipeVelocity and have CanDamageOther set; such a hit detonates this torpedo.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (!unit || unit.Health > 0f)
        {
            return;
        }

        if (unit.StoneModeCharge > 0 &&
            unit.GetComponent<Rigidbody2D>().velocity.magnitude >= SwipeVelocity &&
            unit.CanDamageOther)
        {
            // Units with EnemyType None never set the torpedo off.
            if (unit.EnemyType.Equals(EnemyType.None))
            {
                return;
            }

            //if hit by missle 
            if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
            {
                // An exploding unit that strikes the torpedo detonates as well.
                unit.BoomExplosiveUnit();
            }

            UnitClicked();
            // Each such strike costs the striking unit two stone-mode charges.
            unit.StoneModeCharge -= 2;
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0f)
        {
            return;
        }

        var unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        // Units in active stone mode are skipped while checkSpeed() returns true; every other
        // contact goes to UnitHitedBy, which applies its own filters.
        if (unit != null && unit.StoneModeActive && checkSpeed())
        {
            return;
        }

        UnitHitedBy(unit);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }


    /// <summary>
    /// Must run right after spawning. It needs a parent object and an object tagged TorpedeHitZone,
    /// or the lookups below fail.
    /// </summary>
    public void InitializeTorpede(float speed, float _acceleration, int damage)
    {
        // Adds a random depth offset between 0.03 and 0.05.
        transform.Translate(Vector3.forward * Random.Range(0.03f, 0.05f));


        UnitName = "Torpede";
        ThisUnitType = UnitType.Missle;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("Water"));


        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Torpede);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Torpede);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.Torpede);
        UnitParent = gameObject.transform.parent.gameObject;


        UnitDamage = damage;
        moveSpeed = speed;
        // This subscription is removed again in start_death_sequence and in OnDestroy.
        GameController.OnNuclearUse += UnitClicked;
        acceleration = _acceleration;
        target = GameObject.FindGameObjectWithTag("TorpedeHitZone").transform;
        EnemyType = EnemyType.ExplodingUnits;
        // The integer Random.Range(0, 2) returns 0 or 1, so the current has a magnitude from 2.5
        // to 3.6 and a random sign.
        waterCurrent = Random.Range(2.5f, 3.6f) * (Random.Range(0, 2) == 1 ? 1 : -1);
        StartCoroutine(MoveToTarget());
    }

    IEnumerator MoveToTarget()
    {
        while (IsAlive)
        {
            if (!isFreez)
            {
                if (Vector2.Distance(new Vector2(UnitParent.transform.position.x, UnitParent.transform.position.y),
                        new Vector2(target.position.x, target.position.y)) < explosionThreshhold)
                {
                    hurt_enemies = false;
                    // Records the side of approach for the goop damage: a parent x left of the
                    // target x counts as coming from the left.
                    SpawnFromLeft = UnitParent.transform.position.x < target.position.x;

                    BoomExplosiveUnit();
                    yield break;
                }

                // Vector2.Angle returns an unsigned 0 to 180 degrees from +x, so the angle is
                // negated when the target is lower. For a target straight below, the direction is
                // (0,-1), giving 90 and then -90.
                Vector2 a = new Vector2(1, 0);
                Vector2 b = ((Vector2)target.position - (Vector2)transform.position).normalized;
                float angle = Vector2.Angle(a, b);
                if (target.position.y < transform.position.y)
                {
                    angle = -angle;
                }

                UnitParent.transform.eulerAngles = new Vector3(0, 0, angle);
                // After the rotation, the parent's right axis points at the target, so this moves
                // it straight toward the target.
                UnitParent.transform.Translate(UnitParent.transform.right * moveSpeed * Time.deltaTime, Space.World);
                // Growth is per frame rather than per second, so the speed-up depends on the frame
                // rate.
                moveSpeed += moveSpeed * acceleration;
            }

            yield return null;
        }
    }


    void OnDestroy()
    {
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    public override void start_death_sequence()
    {
        StopCoroutine(MoveToTarget());
        EnemyStateDead.SetActive(true);
        EnemyStateLife.SetActive(false);
        GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
    }

    public override void BoomExplosiveUnit()
    {
        MissileExplodes();
    }

    private void MissileExplodes()
    {
        SoundManager.PlaySFX("Bomb");
        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(false);
        StoneModeCharge = 0;
        add_dead_anim
            .gameObject.SetActive(true); //need to replace object/create animator by code, because it is hidden on start
        // The effect is detached so that it survives destroying UnitParent and keeps playing after
        // the parent is gone.
        add_dead_anim.gameObject.transform.parent = null;
        // Resets the rotation so the blast plays upright whatever the torpedo's heading was.
        add_dead_anim.gameObject.transform.eulerAngles = Vector3.zero;
        // Both animations destroy themselves and UnitParent, so whichever finishes first removes
        // the parent.
        add_dead_anim.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            add_dead_anim.gameObject.SetActive(false);
            Destroy(add_dead_anim.gameObject);
            Destroy(UnitParent);
        };
        add_dead_anim2
            .gameObject.SetActive(true); //need to replace object/create animator by code, because it is hidden on start
        add_dead_anim2.gameObject.transform.parent = null;
        add_dead_anim2.gameObject.transform.eulerAngles = Vector3.zero;
        add_dead_anim2.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            add_dead_anim2.gameObject.SetActive(false);
            Destroy(add_dead_anim2.gameObject);
            Destroy(UnitParent);
        };
        // The body is frozen and its collider disabled so that the wreck stays put and raises no
        // further triggers during the blast.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX |
                                                             RigidbodyConstraints2D.FreezePositionY |
                                                             RigidbodyConstraints2D.FreezeRotation;
        GetComponent<CircleCollider2D>().enabled = false;

        if (isNuclear)
        {
        }
        else
        {
            if (hurt_enemies)
            {
                Vector2 missilePoint = new Vector2(transform.position.x, transform.position.y);
                Collider2D[] units = Physics2D.OverlapCircleAll(missilePoint, explodeRadius);

                foreach (Collider2D coll in units)
                {
                    var unit = coll.GetComponent<UnitControl>();
                    if (!unit)
                    {
                        continue;
                    }

                    // Submarines are immune to torpedo blasts.
                    if (unit.ThisUnitType.Equals(UnitType.Submarine) ||
                        unit.ThisUnitType.Equals(UnitType.SubmarineBoss))
                    {
                        continue;
                    }

                    var stun = unit.GetComponent<phy2d>();
                    if (stun)
                    {
                        stun.try_explosion(missilePoint, explodeRadius);
                    }

                    // Exploding units caught in the radius are set off as well, which can chain
                    // explosions.
                    if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
                    {
                        unit.UnitClicked();
                    }
                }
            }
            else
            {
                if (SpawnFromLeft)
                {
                    // The nearer corner picks the reaction. For example, a top-left distance of 1
                    // against a bottom-left distance of 2 gives HitLeft.
                    float Leftbot = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
                    float Leftup = Vector2.Distance(transform.position, GameController.goopController.TopLeftPoint.position);

                    GameController.GoopGetDamage(UnitDamage, Leftup < Leftbot ? HitReactionType.HitLeft: HitReactionType.HitLeftBottom);

                }
                else
                {
                    float Rightbot = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
                    float Rightup = Vector2.Distance(transform.position, GameController.goopController.TopRightPoint.position);

                    GameController.GoopGetDamage(UnitDamage, Rightup < Rightbot ? HitReactionType.HitRight: HitReactionType.HitRightBottom);

                }

                GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
            }
        }
    }

    /// <summary>
    /// The damage argument is ignored.
    /// </summary>
    public void UnitClicked(int damage)
    {
        UnitClicked();
    }

    public override void UnitClicked()
    {
        // The health guard makes repeat calls no-ops, so clicks, hits and nuclear events explode
        // the torpedo only once.
        if (Health <= 0f)
        {
            return;
        }

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        TouchAnim();
        PushDown(ClickForceMultiplier);
        // Health is zeroed before start_death_sequence so the guard above and the trigger handlers
        // treat the torpedo as dead from here on.
        Health = 0f;
        CanDamageOther = true;
        IsAlive = false;
        StopAllDoTweens();
        start_death_sequence();
        UnitDies();
        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(false);
        MissileExplodes();
    }


    /// <summary>
    /// Clearing IsAlive also ends the MoveToTarget loop on its next check.
    /// </summary>
    protected override void UnitDies()
    {
        IsAlive = false;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

    /// <summary>
    /// Unlike UnitClicked, this has no health guard and does not call MissileExplodes itself.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        Health = 0f;
        start_death_sequence();
        UnitDies();
    }
}
