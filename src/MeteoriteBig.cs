/*
 * A large meteorite enemy flies in a straight line from a side spawn point and dies in one hit.
 * InitializeControl places the parent object at the left or right meteor spawn point and tilts it
 * toward a point near (0, 2), plus a random angle from the stats. A coroutine that restarts itself
 * then moves the parent every frame. Contact with the Goopalo body damages the Goopalo through
 * DamageGoopalo. A click, swipe or nuclear event instead runs UnitClicked, which adds score and
 * spawns up to two MeteoriteMedium fragments through UnitDies. Either way, two detached explosion
 * animations destroy the parent when they finish.
 */
using System;
using DG.Tweening;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MeteoriteBig : UnitControl
{
    public float explodeRadius = 3f;
    /// <summary>
    /// This explosion animator is detached from the meteorite on death. Its completion callback
    /// destroys both itself and UnitParent.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim;
    /// <summary>
    /// This second explosion animator is handled the same way as add_dead_anim. Whichever of the
    /// two finishes first destroys UnitParent.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim2;
    /// <summary>
    /// When true, UnitDies runs the base death handling. When false, it only marks the unit dead
    /// and unregisters it.
    /// </summary>
    bool hurt_enemies = true;
    private UnityEngine.Vector3 local_scale;
    private Tweener tween;
    public bool isNuclear;
    private bool alreadydead;
    /// <summary>
    /// This holds Stats cast once in InitializeControl. It supplies the speed modifier and the
    /// damage dealt to the Goopalo.
    /// </summary>
    private MeteoriteBigStats _meteoriteBigStats;

    #region Collider

    protected override void InitializeControl()
    {
        // Shifts z by a random amount in [-0.01, 0.01], so overlapping units get slightly
        // different depths.
        transform.Translate(UnityEngine.Vector3.forward * (UnityEngine.Random.Range(-0.01f, 0.01f)));
        UnitName = "MeteoriteBig";

        ThisUnitType = UnitType.MeteoriteBig;
        SoundManager.PlaySFXLoop(EnemyStateLife,
            SoundManager.LoadFromGroup("MeteorBig"), true);

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.MeteoriteBig);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.MeteoriteBig);

        _meteoriteBigStats = (MeteoriteBigStats) Stats;
        moveSpeedModifier = _meteoriteBigStats.speed;

        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _meteoriteBigStats.damage;

        // Scales the base speed by the stats modifier. For example, a base of 2 with a modifier of
        // 1.5 gives 3 world units per second in StartMove.
        moveSpeed *= moveSpeedModifier;
        EnemyType = global::EnemyType.LightTechnique;

        // The int overload ignores its damage argument and kills the meteorite. The handler is
        // removed in start_death_sequence and OnDestroy, so a dead or destroyed meteorite no
        // longer receives nuclear events.
        GameController.OnNuclearUse += UnitClicked;

        // The position must be set before GenerateAngle, because the angle is computed from this
        // object's world position, which follows its parent.
        UnitParent.transform.localPosition =
            SpawnFromLeft ? waypoint.GetLeftMeteorSpawnPoint : waypoint.GetRightMeteorSpawnPoint;
        GenerateAngle();
        StartCoroutine(StartMove());

        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // The tutorial command runs only while the prefs key is absent. Setting the key afterwards
        // stops it from running again.
        if (!ObscuredPrefs.HasKey("MeteoriteBigTutorial"))
        {
            var commandInvoker = new CommandInvoker();

            var receiver = FindObjectOfType<TutorialReceiver>();

            ICommand command = new MeteoriteBigTutorialCmd(receiver);

            commandInvoker.SetCommand(command);
            commandInvoker.Run();

            ObscuredPrefs.SetBool("MeteoriteBigTutorial", true);
        }

        Debug.LogError(isNeedToAtackGoopalo);
    }

    /// <summary>
    /// While alive, only a meteorite flagged isNeedToAtackGoopalo reacts: touching the Goopalo body
    /// triggers DamageGoopalo, and any other collider goes to UnitHitedBy. Once dead, touching an
    /// "explosive"-tagged object calls UnitClicked on that object's controller.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("Borders"))
        {
        }

        // The collider may sit on a child object, so the parent chain is searched when the
        // collider's own object has no UnitControl.
        UnitControl controller = coll.GetComponent<UnitControl>();
        if (controller == null)
            controller = coll.GetComponentInParent<UnitControl>();
        if (Health > 0)
        {
            if (isNeedToAtackGoopalo)
            {
                if (coll.gameObject.CompareTag("GoopaloBody"))
                {
                    DamageGoopalo();
                }
                else
                {
                    UnitHitedBy(controller);
                }
            }
        }
        else
        {
            if (coll.gameObject.CompareTag("Ground") && !isGrounded)
            {
                UnitClicked();
            }
            else if (coll.gameObject.CompareTag("explosive"))
            {
                controller.UnitClicked();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) return;

        UnitControl controller = coll.gameObject.GetComponent<UnitControl>();
        if (controller == null)
            controller = coll.GetComponentInParent<UnitControl>();
        // Contact with a unit in stone mode is ignored while checkSpeed() holds. Any other contact
        // is reported on every physics step it lasts.
        if (controller && (controller.StoneModeActive) && (checkSpeed()))
            return;
        UnitHitedBy(controller);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    #endregion

    /// <summary>
    /// Rotates UnitParent so that its negative right axis, the direction StartMove uses, points
    /// toward (0, 2). Vector2.Angle returns an unsigned value, so the angle is negated when the
    /// target is above the meteorite. Example: a meteorite at (10, -8) gives a direction of (-0.71,
    /// 0.71), which is 45° from (-1, 0). Negating it gives -45°, and the negative right axis then
    /// becomes (-0.71, 0.71). The random offset from MeteoriteSpawnAngle is added afterwards.
    /// </summary>
    private void GenerateAngle()
    {
        UnityEngine.Vector2 forward = new UnityEngine.Vector2(-1, 0);
        UnityEngine.Vector2 vector_to = new UnityEngine.Vector2(0, 2);
        UnityEngine.Vector2 relative_pos = (vector_to - (UnityEngine.Vector2) transform.position).normalized;
        float ang = UnityEngine.Vector2.Angle(forward, relative_pos);
        if (vector_to.y > transform.position.y) ang = -ang;

        UnityEngine.Vector2 range = EnemyStats.MeteoriteSpawnAngle;
        ang += UnityEngine.Random.Range(range.x, range.y);
        UnitParent.transform.localEulerAngles += new UnityEngine.Vector3(0f, 0f, ang);
    }

    private IEnumerator StartMove()
    {
        if (Health <= 0) yield break;
        // Movement pauses here until isFreez becomes false.
        if (isFreez) yield return new WaitWhile(() => isFreez == true);
        UnityEngine.Vector3 direction = -UnitParent.transform.right;
        // The step is scaled by deltaTime, so moveSpeed is in world units per second.
        UnitParent.transform.Translate(direction.normalized * moveSpeed * Time.deltaTime, Space.World);
        yield return null;

        // Each pass moves the parent one frame and then starts a fresh copy of this coroutine. The
        // chain ends once Health drops to zero or below.
        StartCoroutine(StartMove());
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
        GameController.OnNuclearUse -= UnitClicked;
        EnemyStateDead.SetActive(true);
        EnemyStateLife.SetActive(false);
        base.start_death_sequence();
    }

    void UnitClicked(int damage)
    {
        UnitClicked();
    }

    /// <summary>
    /// One click kills the meteorite: it counts the kill, pushes the body, zeroes health and adds
    /// score. UnitDies then spawns the fragments, all visual states are hidden, and the detached
    /// explosions play. The early return makes repeated clicks, swipes or nuclear events do
    /// nothing.
    /// </summary>
    public override void UnitClicked()
    {
        if (Health <= 0)
            return;

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        GameController.Killed++;
        TouchAnim();
        PushDown(ClickForceMultiplier);

        // Health is zeroed before the death calls, so OnTriggerStay2D and StartMove stop acting on
        // this unit.
        Health = 0;
        IsAlive = false;

        StopAllDoTweens();
        start_death_sequence();
        GameController.AddScore(Stats.Score);

        UnitDies();

        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        // start_death_sequence activated EnemyStateDead, and this hides it again, leaving only the
        // explosion animations visible.
        EnemyStateDead.SetActive(false);
        ExploudeAnim();

        // Freezing the body and disabling its collider stops any further movement and trigger
        // callbacks while the explosions play.
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;

        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

    /// <summary>
    /// Kills the meteorite on contact with the Goopalo, with no score and no fragments. The hit
    /// side is chosen from the Goopalo corners on the side facing the meteorite. Example: if the
    /// meteorite is 1.5 from the top corner and 3 from the bottom corner, the "AtRight" reaction is
    /// used. The left-spawned case uses the "2" variants.
    /// </summary>
    void DamageGoopalo()
    {
        SoundManager.PlaySFX("Bomb");
        Health = 0;
        IsAlive = false;
        AliveTk2DAnimator.gameObject.SetActive(false);
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(false);
        StoneModeCharge = 0;
        ExploudeAnim();

        if (!SpawnFromLeft)
        {
            float toleft = UnityEngine.Vector2.Distance(transform.position,
                GameController.goopController.BottomLeftPoint.position);
            float totop = UnityEngine.Vector2.Distance(transform.position,
                GameController.goopController.TopLeftPoint.position);

            if (isNeedToAtackGoopalo)
                GameController.GoopGetDamage(UnitDamage,
                    (totop < toleft) ? HitReactionType.eDamageMeteorBigAtRight : HitReactionType.eDamageMeteorBigAtLeft);
        }
        else
        {
            float toright = UnityEngine.Vector2.Distance(transform.position,
                GameController.goopController.BottomRightPoint.position);
            float totop = UnityEngine.Vector2.Distance(transform.position,
                GameController.goopController.TopRightPoint.position);

            if (isNeedToAtackGoopalo)
                GameController.GoopGetDamage(UnitDamage,
                    (totop < toright) ? HitReactionType.eDamageMeteorBigAtRight2 : HitReactionType.eDamageMeteorBigAtLeft2);
        }

        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

    /// <summary>
    /// Unparents both animators and zeroes their rotation, so they stay upright at the death point.
    /// Because they are no longer children, they survive Destroy(UnitParent) until their own
    /// callbacks remove them.
    /// </summary>
    void ExploudeAnim()
    {
        add_dead_anim.gameObject.SetActive(true);
        add_dead_anim.transform.parent = null;
        add_dead_anim.transform.eulerAngles = UnityEngine.Vector3.zero;
        add_dead_anim.AnimationCompleted = (a, b) =>
        {
            add_dead_anim.gameObject.SetActive(false);
            Destroy(add_dead_anim.gameObject);
            Destroy(UnitParent);
        };

        add_dead_anim2.gameObject.SetActive(true);
        add_dead_anim2.transform.parent = null;
        add_dead_anim2.transform.eulerAngles = UnityEngine.Vector3.zero;
        add_dead_anim2.AnimationCompleted = (a, b) =>
        {
            add_dead_anim2.gameObject.SetActive(false);
            Destroy(add_dead_anim2.gameObject);
            Destroy(UnitParent);
        };
    }

    /// <summary>
    /// Spawns up to two MeteoriteMedium fragments at the parent's position, tilted +10° and -10°
    /// about z from the parent's rotation, at the same enemy level. Nothing spawns when spawning is
    /// off or when the units on the map already reach the current mode's cap. Only story mode
    /// re-checks its cap between the first and second fragment.
    /// </summary>
    private void Segmatation()
    {
        if (!GameController.spawn)
        {
            return;
        }
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode &&
            GameController.GetUnitsCountOnMap() >= GameController.NeedToKill)
        {
            return;
        }
        else if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode &&
                 GameController.GetUnitsCountOnMap() >= GameController.TimeModeCounter)
        {
            return;
        }

        else if (PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode &&
                 GameController.GetUnitsCountOnMap() >= GameController.ReverseCounter)
        {
            return;
        }

        UnityEngine.Vector3 facing = UnitParent.transform.eulerAngles + UnityEngine.Vector3.forward * 10f;
        MeteoriteMedium _med =
            (MeteoriteMedium) GameController.Spawn_phys_Airborne("MeteoriteMedium",
                EnemyStats.Instance.GetStats(UnitType.MeteoriteMedium, Stats.EnemyLevel));
        _med.InitializeSegmentationControl(UnitParent.transform.localPosition, facing);
        
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode &&
            GameController.GetUnitsCountOnMap() >= GameController.NeedToKill)
        {
            return;
        }
        
        facing = UnitParent.transform.eulerAngles + UnityEngine.Vector3.back * 10f;
        _med =
            (MeteoriteMedium) GameController.Spawn_phys_Airborne("MeteoriteMedium",
                EnemyStats.Instance.GetStats(UnitType.MeteoriteMedium, Stats.EnemyLevel));
        _med.InitializeSegmentationControl(UnitParent.transform.localPosition, facing);
    }

    /// <summary>
    /// Fragments are spawned before the base death handling runs.
    /// </summary>
    protected override void UnitDies()
    {
        Segmatation();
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
    /// Kills the meteorite through UnitClicked. When the Fury booster is off and this meteorite
    /// targets the Goopalo, the Goopalo body trigger's isHitting flag is also cleared.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        UnitClicked();
        if (GameController.BoosterFuryActivated)
        {
        }
        else
        {
            if (isNeedToAtackGoopalo)
            {
                GameController.goopController.bodyTrigger.isHitting = false;
            }
        }

        if (isSecondary)
            GameController.KilledWithCombo++;
    }

    /// <summary>
    /// A meteorite destroyed while still alive runs UnitDies, which spawns fragments, and removes
    /// its parent directly, with no score or explosion. An already dead meteorite falls through to
    /// the base handling.
    /// </summary>
    public override void OnDestraction()
    {
        if (Health > 0)
        {
            UnitDies();
            Destroy(UnitParent);
        }
        else
        {
            base.OnDestraction();
        }
    }
}
