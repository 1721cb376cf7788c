/*
 * Runs a small enemy submarine that follows a left-side or right-side waypoint path on its parent
 * object and fires one torpedo partway along. InitializeControl reads SubmarineStats into the
 * speed, damage and force fields, subscribes to the nuclear event, and starts the path through
 * GenerateNextAction. WaypointPassed then fires at waypoint 1 or 2, chosen at random at spawn. A
 * single swipe kills outright: it zeroes Health, updates the kill counters, swaps to the dead
 * visual, frees the broken parts as floating debris and calls UnitDies. Reaching the path end
 * alive removes the unit and destroys its parent. Most handlers return early once Health is zero.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using DG.Tweening;

public class Submarine : WaterUnitControl
{
    public tk2dSpriteAnimator add_dead_anim_1;
    public tk2dSpriteAnimator add_dead_anim_2;
    [SerializeField]
    GameObject[] _brokenParts;
    [SerializeField]
    GameObject[] _brokenPartsFlipped;

    /// <summary>
    /// Copied from stats during InitializeControl and handed unchanged to each torpedo this
    /// submarine spawns.
    /// </summary>
    float torpedeStartSpeed, torpedeAcceleration;
    /// <summary>
    /// Set at random at spawn. True fires at waypoint index 1 and false at index 2, so a path with
    /// at least three points gets one shot.
    /// </summary>
    bool shootAtFirstPoint;
    private SubmarineStats submarineStats;

    /// <summary>
    /// Resolves the colliding UnitControl from the collider or, failing that, its parents. The
    /// result may still be null. Unlike OnTriggerStay2D, entry does not skip stone-mode units and
    /// passes the extra argument 4.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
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

        UnitHitedBy(unit, 4);
    }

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
        // A contact is ignored only when the other unit is in stone mode and checkSpeed also
        // returns true.
        if (unit != null && unit.StoneModeActive && checkSpeed())
        {
            return;
        }

        UnitHitedBy(unit);
    }
    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup(Sounds.MetallHit.ToString()));
    }

    protected override void InitializeControl()
    {
        // The random z jitter (±0.01) and x shift (±1) give each spawned submarine a slightly
        // different position.
        transform.Translate(Vector3.forward * Random.Range(-0.01F, 0.01F));
        transform.Translate(Vector3.right * Random.Range(-1f, 1f));
        UnitName = "Submarine";
        ThisUnitType = UnitType.Submarine;
        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup(Sounds.Water.ToString()));
        UnitParent = gameObject.transform.parent.gameObject;
        // The cast requires Stats to be a SubmarineStats. Any other type throws
        // InvalidCastException here.
        submarineStats = (SubmarineStats)Stats;
        moveSpeedModifier = submarineStats.speed;
        UnitDamage = submarineStats.damage;
        // Routes every nuclear use to a click. It is removed again in start_death_sequence and
        // OnDestroy.
        GameController.OnNuclearUse += UnitClicked;
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Submarine);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Submarine);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.Submarine);
        // Must run before GenerateNextAction, which passes moveSpeed to the tween. For example, a
        // base of 2 with a stats speed of 1.5 gives 3 units per second.
        moveSpeed *= moveSpeedModifier;
        torpedeStartSpeed = submarineStats.torpedeStartSpeed;
        torpedeAcceleration = submarineStats.torpedeAcceleration;
        
        EnemyType = global::EnemyType.LightTechnique;
        // The current magnitude is drawn from 3.9–6.5, and its sign is picked by a coin flip.
        waterCurrent = Random.Range(3.9f, 6.5f) * (Random.Range(0, 2) == 1 ? 1 : -1);
        shootAtFirstPoint = Random.Range(0, 2) == 1;
        if (!SpawnFromLeft)
        {
            // Right-side spawns are mirrored by forcing x scale negative. Abs keeps it negative
            // even if the scale was already flipped.
            transform.localScale = new Vector3(System.Math.Abs(transform.localScale.x) * -1, transform.localScale.y, transform.localScale.z);
        }
        GenerateNextAction();
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // The saved flag makes the submarine tutorial run only once per saved profile.
        if (!ObscuredPrefs.HasKey("SubmarineTutorial"))
        {
            var tutStarter = new CommandInvoker();
            var tutReceiver = FindObjectOfType<TutorialReceiver>();
            ICommand tutorialCmd = new SubmarineCmd(tutReceiver);
            tutStarter.SetCommand(tutorialCmd);
            tutStarter.Run();
            ObscuredPrefs.SetBool("SubmarineTutorial", true);
        }
    }

    void GenerateNextAction()
    {
        if (Health <= 0)
        {
            return;
        }

        List<Vector3> waypoints = new List<Vector3>();
        if (SpawnFromLeft)
        {
            waypoints = waypoint.GetLeftSubmarineRespToEnd();
        }
        else
        {
            waypoints = waypoint.GetRightSubmarineRespToEnd();
        }
        // The parent is snapped to the first waypoint so the tween starts exactly there.
        // SetSpeedBased makes moveSpeed a speed rather than a duration, and linear easing keeps
        // that speed constant.
        AliveTk2DAnimator.Play("idle");
        UnitParent.transform.localPosition = waypoints[0];
        UnitParent.transform.DOLocalPath(waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear).
            OnWaypointChange(WaypointPassed).
            OnComplete(PhaseFinished);
        
    }

    void WaypointPassed(int waypointIndex)
    {
        // Index 0 is the starting point and never fires.
        switch (waypointIndex)
        {
            case 0:
                break;
            case 1:
                if (shootAtFirstPoint)
                {
                    AnimateShoot();
                }
                break;
            case 2:
                if (!shootAtFirstPoint)
                {
                    AnimateShoot();
                }
                break;
        }
    }

    void PhaseFinished()
    {
        // If the submarine is already dead, this method leaves removal to the death handling
        // instead of destroying it here.
        if (Health <= 0)
        {
            return;
        }

        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }
    protected void AnimateShoot()
    {
        // A torpedo is spawned only when isNeedToAtackGoopalo is set. Its parent is placed at the
        // submarine's position before initialisation.
        if (isNeedToAtackGoopalo)
        {
            var torpede = (Torpede)GameController.SpawnNonCountableUnit("Torpede");
            torpede.transform.parent.position = transform.position;
            torpede.InitializeTorpede(torpedeStartSpeed, torpedeAcceleration, UnitDamage);
        }
    }
    /// <summary>
    /// Matches the OnNuclearUse signature. The damage argument is ignored, so any nuclear use acts
    /// as one plain click.
    /// </summary>
    public void UnitClicked(int damage)
    {
        UnitClicked();
    }
    public override void UnitClicked()
    {
        if (Health <= 0)
        {
            return;
        }
        base.UnitClicked();
        SoundManager.PlaySFX(SoundManager.LoadFromGroup(Sounds.MetallHit.ToString()));
        StopAllDoTweens();
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
        {
            return;
        }

        // Health is zeroed first so that triggers and handlers reached during the death sequence
        // return early.
        Health = 0f;

        SoundManager.PlaySFX(SoundManager.LoadFromGroup(Sounds.MetallHit.ToString()));
        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }

        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }
        start_death_sequence();
        UnitDies();
    }

    /// <summary>
    /// Unsubscribes here too, in case the object is destroyed without a death sequence. Removing an
    /// absent handler from a C# event does nothing.
    /// </summary>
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
        // The dead visual becomes the parent for details before the parts are freed. The alive
        // visual is hidden only after that, and the base sequence runs last.
        EnemyStateDeadFlipped.SetActive(true);
        ParentOfdetails = EnemyStateDeadFlipped.transform;
        RemoveParts(_brokenPartsFlipped);
        EnemyStateLife.SetActive(false);
        base.start_death_sequence();
    }

    /// <summary>
    /// Each part is moved under NotAUnits so it outlives the destroyed unit parent. It is given a
    /// 40-second self-destruct and a dynamic body, then made to float with parameter 5.
    /// </summary>
    void RemoveParts(GameObject[] parts)
    {
        foreach (var part in parts)
        {
            part.transform.parent = GameController.NotAUnits;
            var dest = part.AddComponent<DestroyByTime>();
            dest.DestroyAfter(40f);
            part.GetComponent<Rigidbody2D>().isKinematic = false;
            var chPart = part.AddComponent<FloatingPart>();
            chPart.SetParameters(GameController, 5f);
        }
    }

    /// <summary>
    /// While alive, this punches the sprite 0.3 units upward over 0.3 seconds.
    /// </summary>
    public void Shake()
    {
        if (Health > 0)
        {
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f);
        }
    }
}
