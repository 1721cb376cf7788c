/*
 * Drives a small ship enemy that sails a fixed waypoint line across the water, fires at the
 * goopalo while it crosses the middle section of the line, and breaks into floating debris when
 * swiped. InitializeControl reads the stats, subscribes to the nuclear event and starts the
 * DOTween path in GenerateNextAction. Waypoint callbacks start and stop a shooting chain:
 * AttackWithDelay waits, AnimateShoot plays the fire animation, and its completion handler
 * restarts AttackWithDelay until hitCount runs out. Reaching the end of the path alive removes the
 * ship without a kill, while a swipe zeroes Health, counts the kill and runs the death sequence.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallShip : WaterUnitControl
{
    [SerializeField]
    private GameObject[] _brokenParts;
    [SerializeField]
    private GameObject[] _brokenPartsFlipped;

    public tk2dSpriteAnimator add_dead_anim_1;
    public tk2dSpriteAnimator add_dead_anim_2;

    /// <summary>
    /// Shots left; read from the stats and decreased each time a fire animation completes.
    /// </summary>
    private int hitCount;
    /// <summary>
    /// x and y are the lower and upper bounds, in seconds, of the random wait before each shot.
    /// </summary>
    private Vector2 attackDelayRange;
    private bool canShoot;
    private Coroutine attackCoroutine;

    private SmallShipStats smallShipStats;

    /// <summary>
    /// Punches the sprite 0.3 units up for 0.3 s with 10 vibrations, but only while Health is
    /// positive.
    /// </summary>
    public void Shake()
    {
        if(Health > 0)
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0,0.3f,0), 0.3f, 10, 1);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0)
            return;
        // The collider may sit on a child object, so the UnitControl is looked up on the parents
        // as a fallback; the result can still be null.
        UnitControl unitControl = coll.gameObject.GetComponent<UnitControl>();
        if (unitControl == null)
            unitControl = coll.GetComponentInParent<UnitControl>();

        UnitHitedBy(unitControl, 4);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
            return;
        UnitControl unitControl = coll.gameObject.GetComponent<UnitControl>();
        if (unitControl == null)
            unitControl = coll.GetComponentInParent<UnitControl>();

        // Continued contact is ignored while the other unit has StoneModeActive and checkSpeed()
        // returns true. Otherwise it counts as a hit on every physics step that the overlap lasts.
        if (unitControl && unitControl.StoneModeActive && checkSpeed())
        {
            return;
        }
        UnitHitedBy(unitControl);
    }

    public override void PlayHitSound()
    {

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"),
                             false, // Is Loop 
                             0f, // Complete Distance
                             float.MaxValue, // Far Volume
                             float.MaxValue, //Close Volume
                             default);
    }

    protected override void InitializeControl()
    {
        // Random local offsets of up to ±0.01 along z and ±1 along x.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * UnityEngine.Random.Range(-1.0f, 1.0f));

        UnitName = "SmallShip";

        ThisUnitType = UnitType.SmallShip;

        SoundManager.PlaySFXLoop(EnemyStateLife,
                                    SoundManager.LoadFromGroup("Water"),
                                    true,
                                    float.MaxValue,
                                    float.MaxValue,
                                    0f,
                                    null, 
                                    SoundDuckingSetting.DoNotDuck, 
                                    0f, 
                                    1f);

        UnitParent = gameObject.transform.parent.gameObject;

        smallShipStats = (SmallShipStats)Stats;
        moveSpeedModifier = smallShipStats.speed;

        UnitDamage = smallShipStats.damage;

        // The int overload of UnitClicked is subscribed here; it is removed in OnDestroy and in
        // start_death_sequence.
        GameController.OnNuclearUse += UnitClicked;

        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SmallShip);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SmallShip);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.SmallShip);

        // Must run after moveSpeedModifier is set and before GenerateNextAction, which uses
        // moveSpeed as the path speed.
        moveSpeed *= moveSpeedModifier;

        hitCount = smallShipStats.hitcount;
        attackDelayRange = smallShipStats.AttackDelayRange;

        EnemyType = EnemyType.LightTechnique;

        // A magnitude between 3.6 and 5.2 with a random sign.
        waterCurrent = UnityEngine.Random.Range(3.6f, 5.2f) * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);

        // Ships spawned on the right are mirrored by forcing a negative x scale.
        if (!SpawnFromLeft)
            transform.localScale =  new Vector3(Math.Abs(transform.localScale.x) * -1, transform.localScale.y, transform.localScale.z);

        GenerateNextAction();

        if(UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        //play anim intro 
        if (!ObscuredPrefs.HasKey("SmallShipTutorial"))
        {
            // This runs only while the SmallShipTutorial key is absent. The key is set right after
            // the command runs, so later ships skip the tutorial.
            CommandInvoker _invoker = new CommandInvoker();

            TutorialReceiver _receiver = FindObjectOfType<TutorialReceiver>();

            ICommand _cmd = new SmallShipTutorialCmd(_receiver);
            _invoker.SetCommand(_cmd);
            _invoker.Run();
            ObscuredPrefs.SetBool("SmallShipTutorial", true);
        }

    }

    private void GenerateNextAction()
    {
        if(Health <= 0)
            return;

        List<Vector3> list = new List<Vector3>();

        // The side the ship spawned on selects the left or right line.
        if (SpawnFromLeft)
            list = waypoint.GetLeftShipLine();
        else
            list = waypoint.GetRightShipLine();


        AliveTk2DAnimator.Play("idle");
        // The parent is snapped to the line's first point before the tween starts, so the path
        // begins where the ship appears.
        UnitParent.transform.localPosition = list[0];


        // SetSpeedBased makes moveSpeed a speed in units per second rather than a duration. 10 is
        // the path resolution and green is the gizmo colour.
        UnitParent.transform
                      .DOLocalPath(list.ToArray(),
                                   moveSpeed,
                                   PathType.CatmullRom,
                                   PathMode.Sidescroller2D,
                                   10,
                                   Color.green)
                      .SetEase(Ease.Linear)
                      .SetSpeedBased()
                      .OnWaypointChange(WaypointPassed)
                      .OnComplete(PhaseFinished);
    }

    private void WaypointPassed(int waypointIndex)
    {
        // Passing point 1 opens the shooting window when isNeedToAtackGoopalo is set. Passing
        // point 2 closes it by clearing canShoot and stopping the current attack coroutine.
        switch (waypointIndex)
        {
            case 0:
                break;
            case 1:
                if (isNeedToAtackGoopalo)
                {
                    canShoot = true;
                    attackCoroutine = StartCoroutine(AttackWithDelay());
                }
                break;
            case 2:
                canShoot = false;
                if (attackCoroutine != null)
                    StopCoroutine(attackCoroutine);
                break;
        }
    }

    private void PhaseFinished()
    {
        // Only a living ship is removed here, and no kill is counted.
        if (Health <= 0)
            return;

        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);

        Destroy(UnitParent);
    }

    private IEnumerator AttackWithDelay()
    {
        // Each run fires at most one shot. The next run is started from AnimateShoot's completion
        // handler, so shots chain until hitCount reaches 0 or canShoot is false when a run begins.
        if (hitCount > 0 && canShoot)
        {
            float delay = UnityEngine.Random.Range(attackDelayRange.x, attackDelayRange.y);
            yield return new WaitForSeconds(delay);

            // A freeze during the delay postpones the shot until the freeze ends.
            if(isFreez)
            {
                yield return new WaitUntil(() => !isFreez);
            }

            AnimateShoot();
        }
    }

    protected void AnimateShoot()
    {
        bool isLeft = SpawnFromLeft;

        if (Health <= 0)
            return;

        AliveTk2DAnimator.Play("fire");

        // Both handlers clear themselves on their first call, so each shot deals damage once and
        // schedules exactly one follow-up run.
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) => {
            AliveTk2DAnimator.AnimationEventTriggered = null;

            SoundManager.PlaySFX("TankShot",
                                    false, // Is Loop 
                                    0f, // Complete Distance
                                    float.MaxValue, // Far Volume
                                    float.MaxValue, //Close Volume
                                    default);

            // The damage side follows the spawn side: Left for ships from the left, Right
            // otherwise.
            GameController.GoopGetDamage(UnitDamage, SpawnFromLeft ? HitReactionType.Left : HitReactionType.Right);
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.Play("idle");

            AliveTk2DAnimator.AnimationCompleted = null;
            --hitCount;

            attackCoroutine = StartCoroutine(AttackWithDelay());
        };

    }

    public override void UnitClicked()
    {
        if (Health <= 0)
            return;

        base.UnitClicked();

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"),
                                   false, // Is Loop 
                                   0f, // Complete Distance
                                   float.MaxValue, // Far Volume
                                   float.MaxValue, //Close Volume
                                   default);

        StopAllDoTweens();
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
            return;

        // Health is zeroed first, so trigger callbacks and repeat swipes return early from then
        // on.
        Health = 0;


        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"),
                                   false, // Is Loop 
                                   0f, // Complete Distance
                                   float.MaxValue, // Far Volume
                                   float.MaxValue, //Close Volume
                                   default);

        GameController.Killed++;
        if (UnitIsMagic)
            GameController.MagicUnitSpawned = false;
        if (isSecondary)
            GameController.KilledWithCombo++;

        start_death_sequence();
        UnitDies();

    }

    /// <summary>
    /// Matches the event's int signature; the damage value is ignored and the call becomes a plain
    /// click.
    /// </summary>
    void UnitClicked(int damage)
    {
        UnitClicked();

    }

    private void OnDestroy()
    {
        // The null check skips unsubscribing when no GameController is set.
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    public override void start_death_sequence()
    {
        canShoot = false;
        StopCoroutine(AttackWithDelay());
        GameController.OnNuclearUse -= UnitClicked;

        // The flipped dead state is shown and becomes the parent for details, and its broken parts
        // are detached.
        EnemyStateDeadFlipped.SetActive(true);
        ParentOfdetails = EnemyStateDeadFlipped.transform;
        RemoveParts(_brokenPartsFlipped);

        EnemyStateLife.SetActive(false);

        base.start_death_sequence();
    }

    void RemoveParts(GameObject[] parts)
    {
        foreach(var part in parts)
        {
            // Each part is moved under NotAUnits so it is not destroyed with the unit. It is
            // removed by DestroyByTime after 40 s, made dynamic so physics moves it, and given a
            // FloatingPart driven by this ship's FlowForceMultiplier.
            part.transform.parent = GameController.NotAUnits;
            DestroyByTime dbt = part.AddComponent<DestroyByTime>();
            dbt.DestroyAfter(40f);
            part.GetComponent<Rigidbody2D>().isKinematic = false;

            FloatingPart floatingPart = part.AddComponent<FloatingPart>();
            floatingPart.SetParameters(GameController, FlowForceMultiplier);
        }
    }
}
