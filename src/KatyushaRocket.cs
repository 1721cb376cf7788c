/*
 * Runs a rocket enemy that flies its parent object along a DOTween path, speeds up every frame and
 * explodes when it dies. One of the two init methods must run first: it sets stats, subscribes to
 * GameController.OnNuclearUse and builds the path. A click, a nuclear event, or a hit from a
 * charged thrown unit goes through UnitClicked, which stops the flight, unregisters the rocket and
 * calls MissileExplodes. The explosion either pushes nearby units and sets off other exploding
 * units, or damages the goop when the rocket struck its body. Two detached explosion animators
 * destroy the parent object when they finish.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class KatyushaRocket : UnitControl
{
    public tk2dSpriteAnimator add_dead_anim;
    public tk2dSpriteAnimator add_dead_anim2;

    public float acceleration;

    private Vector3 local_scale;
    /// <summary>
    /// Set by the init methods. Update scales its timeScale, so Update needs an init call to have
    /// run first.
    /// </summary>
    private Tweener tween;
    public bool isNuclear;
    public float explodeRadius = 3f;

    private bool alreadydead;

    /// <summary>
    /// Cleared only on contact with the goop body, which turns the explosion from area damage into
    /// goop damage.
    /// </summary>
    private bool hurt_enemies = true;
    
    private void OnTriggerEnter2D(Collider2D coll)
    {
        
        // The collider may belong to a child object, so the lookup falls back to the parents.
        var unit = coll.GetComponent<UnitControl>();

        
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        if (Health > 0)
        {
            if (coll.gameObject.CompareTag("GoopaloBody"))
            {
                hurt_enemies = false;
                BoomExplosiveUnit();
            }
            else
            {
                UnitHitedBy(unit);
            }
        }
        else if(coll.gameObject.CompareTag("Ground") && !isGrounded)
        {
            UnitClicked();
        }
        else if (coll.gameObject.CompareTag("explosive"))
        {
            unit.UnitClicked();
        }
    }

    /// <summary>
    /// Only a unit that is already dead, still holds stone-mode charge, moves at SwipeVelocity or
    /// faster and may damage others can destroy the rocket.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (unit == null)
        {
            return;
        }

        if (unit.Health > 0 ||unit.StoneModeCharge <= 0 || 
            unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocity || !unit.CanDamageOther)
        {
            return;
        }

        if (unit.EnemyType.Equals(EnemyType.None))
        {
            return;
        }

        // An exploding unit that hits the rocket is set off as well.
        if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            unit.BoomExplosiveUnit();
        }


        UnitClicked();
        // Each rocket kill costs 2 charge. For example, a thrown corpse with charge 3 kills the
        // rocket and keeps 1.
        unit.StoneModeCharge -= 2;
    }

    /// <summary>
    /// Repeats the hit check while contact lasts, so a unit that entered too slowly can still kill
    /// the rocket once it moves faster. The check is skipped for a unit in stone mode when
    /// checkSpeed() returns true.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
        {
            return;
        }

        var unit = coll.gameObject.GetComponent<UnitControl>();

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

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    public void InitializeTorpede(float speed, float _acceleration , int damage, CustomWaypoints _waypoint, bool isLeft)
    {
       
        SpawnFromLeft = isLeft;
        waypoint = _waypoint;
        // Moves the rocket a random 0.03 to 0.05 units along its forward axis.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(0.03f   , 0.05f ));
        UnitName = "KatyushaRocket";
        ThisUnitType = UnitType.Missle;
        
        SoundManager.PlaySFX("RocketFly");

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.KatyushaRocket);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.KatyushaRocket);
        // The tween moves this parent rather than the rocket, so the rocket needs a parent object.
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = damage;
        moveSpeed = speed;
        acceleration = _acceleration;
        // The event is unsubscribed again in start_death_sequence and OnDestroy.
        GameController.OnNuclearUse += UnitClicked;
        
        EnemyType = EnemyType.ExplodingUnits;
        
        GenerateNextAction();
    }

    /// <summary>
    /// Leaves SpawnFromLeft untouched, so the side route follows whatever value the field already
    /// holds.
    /// </summary>
    public void InitializeTorpedeFromKatyusha(float speed, float _acceleration , int damage, CustomWaypoints _waypoint)
    {
       
        waypoint = _waypoint;
        UnitName = "KatyushaRocket";
        ThisUnitType = UnitType.Missle;

        SoundManager.PlaySFX("RocketFly");


        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.KatyushaRocket);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.KatyushaRocket);
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = damage;
        moveSpeed = speed;
        acceleration = _acceleration;
        GameController.OnNuclearUse += UnitClicked;
        
        EnemyType = EnemyType.ExplodingUnits;
        
        GenerateNextActionFromKatyusha();
    }

    private void GenerateNextActionFromKatyusha()
    {
        List<Vector3> path = new List<Vector3>();

        // The first four points leave the launcher straight along its right axis, 2 units apart. A
        // parent at (0,0) facing right gives (0,0), (2,0), (4,0) and (6,0), and then the side
        // route.
        path.Add(UnitParent.transform.position);
        path.Add(UnitParent.transform.position + UnitParent.transform.right*2);
        path.Add(UnitParent.transform.position + UnitParent.transform.right*4);
        path.Add(UnitParent.transform.position + UnitParent.transform.right*6);
        if (SpawnFromLeft)
        {
            path.AddRange(waypoint.GetLeftKatyushaRocketPath());
        }
        else
        {
            path.AddRange(waypoint.GetRightKatyushaRocketPath());
        }

        UnitParent.transform.position = path[0];

        // With SetSpeedBased, moveSpeed is units per second rather than a duration. SetLookAt
        // turns the rocket along the curve.
        tween = UnitParent.transform.DOPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased(true)
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(PhaseFinished);
    }

    private void GenerateNextAction()
    {
        List<Vector3> path = new List<Vector3>();

        if (SpawnFromLeft)
        {
            path = waypoint.GetLeftUpKatyushaRocketPath();
        }
        else
        {
            path = waypoint.GetRightUpKatyushaRocketPath();
        }
        
        
        UnitParent.transform.position = path[0];

        // DOLocalPath reads the points in the parent's local space.
        tween = UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased(true)
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(PhaseFinished);
    }
    

    private void Update() {
        if (!isFreez)
            tween.timeScale += tween.timeScale * acceleration * Time.timeScale;

    }

    /// <summary>
    /// A rocket that reaches the end of its path alive is unregistered and its parent removed with
    /// no explosion. A dead rocket is left to the explosion callbacks.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0)
        {
            return;
        }

		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);

		Destroy(UnitParent);
    }




    private void OnDestroy()
    {
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClicked;
        }
    }
    

    public override void start_death_sequence()
    {
        EnemyStateDead.SetActive(true);
        EnemyStateLife.SetActive(false);
        GameController.OnNuclearUse -= UnitClicked;

        base.start_death_sequence();

        // Runs after the base call and re-enables the collider, so the dead rocket still gets the
        // ground and explosive checks in OnTriggerEnter2D.
        GetComponent<Collider2D>().enabled = true;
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
        
        add_dead_anim.gameObject.SetActive(true);
        // Detaching keeps the animation alive once UnitParent is destroyed. Zeroing the rotation
        // draws it upright whatever the flight angle was.
        add_dead_anim.gameObject.transform.parent = null;
        add_dead_anim.gameObject.transform.eulerAngles = Vector3.zero;
        // Each animator destroys itself and UnitParent when its clip ends, so the one that
        // finishes first removes the parent.
        add_dead_anim.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
            add_dead_anim.gameObject.SetActive(false);
            Destroy(add_dead_anim.gameObject);
            Destroy(UnitParent);
            return;
        };
        
        
        add_dead_anim2.gameObject.SetActive(true);
        add_dead_anim2.gameObject.transform.parent = null;
        add_dead_anim2.gameObject.transform.eulerAngles = Vector3.zero;
        add_dead_anim2.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
            add_dead_anim2.gameObject.SetActive(false);
            Destroy(add_dead_anim2.gameObject);
            Destroy(UnitParent);
            return;
        };
       
       

        // Freezes the body and turns off the box collider so the exploding rocket stops colliding.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponent<BoxCollider2D>().enabled = false;

        
        if (isNuclear)
        {
            
        }
        else if(hurt_enemies)
        {
            var myNewPosition = transform.position;

            var myNewPosition2D = new Vector2(myNewPosition.x, transform.position.y);

            // Collects every collider within explodeRadius, which is 3 by default, around the
            // rocket.
            var enemiesInRadius = Physics2D.OverlapCircleAll(myNewPosition2D, explodeRadius);

            foreach (var enemy in enemiesInRadius)
            {
                var script = enemy.GetComponent<UnitControl>();

                // Unity's implicit bool conversion skips colliders that have no UnitControl.
                if (script == false) continue;
                
                var physObj = script.GetComponent<phy2d>();

                // Units with a phy2d component get an explosion push scaled by the same radius.
                if (physObj) physObj.try_explosion(myNewPosition2D, explodeRadius);

                // Chain reaction: other exploding units nearby are set off through UnitClicked.
                if (script.EnemyType.Equals(EnemyType.ExplodingUnits))
                {
                    script.UnitClicked();
                }
            }
        }
        else
        {
            if (SpawnFromLeft)
            {
                float distance_from_top = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
                float distance_from_bottom = Vector2.Distance(transform.position, GameController.goopController.TopLeftPoint.position);

                // Uses the bottom reaction when the rocket is closer to TopLeftPoint than to
                // BottomLeftPoint, and the top reaction otherwise. The right-screen branch below
                // mirrors this.
                HitReactionType rt = distance_from_bottom < distance_from_top ? HitReactionType.GoopBottomGotDamageLeftScreen : HitReactionType.GoopTopGotDamageLeftScreen;
                GameController.GoopGetDamage(UnitDamage, rt, false);
            }
            else
            {
                float distance_from_top = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
                float distance_from_bottom = Vector2.Distance(transform.position, GameController.goopController.TopRightPoint.position);

                HitReactionType rt = distance_from_bottom < distance_from_top ? HitReactionType.GoopBottomGotDamageRightScreen : HitReactionType.GoopTopGotDamageRightScreen;

                GameController.GoopGetDamage(UnitDamage, rt, false);
            }
            
            
            
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        }
    }


    /// <summary>
    /// The damage argument is ignored, and every click counts as a kill.
    /// </summary>
    public void UnitClicked(int damage)
    {
        UnitClicked();
    }

    public override void UnitClicked()
    {
        // The Health guard makes repeated triggers, such as a nuclear event plus a touch, kill the
        // rocket only once.
        if (Health <= 0)
        {
            return;
        }

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        TouchAnim();

        PushDown(ClickForceMultiplier);
        
        Health = 0;
	    CanDamageOther = true;
        IsAlive = false;
        // Stopping the tweens ends the flight, so PhaseFinished does not also run.
        StopAllDoTweens();

        start_death_sequence();
        
        UnitDies();

        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(false);
        MissileExplodes();
    }

    /// <summary>
    /// Only marks the rocket dead and unregisters it. The explosion runs separately.
    /// </summary>
    protected override void UnitDies()
    {
        IsAlive = false;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

    /// <summary>
    /// Sets Health to 0 and runs the death sequence and unregistration directly. It has none of
    /// UnitClicked's Health guard, push, tween stop or explosion call.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        Health = 0;

        start_death_sequence();

        UnitDies();

    }
}
