/*
 * Runs the submarine mini-boss, which has a health bar and fires a fixed number of torpedoes
 * spaced evenly along its path. InitializeControl loads SubmarineBossStats, sets up the health
 * bar, and orients the unit for its spawn side. It then starts the path tween before launching
 * TorpedesSpawning, which polls that tween's progress every frame. Clicks, nuclear events and
 * swipes all subtract health through GetDamage, and only the hit that reaches zero leads to death.
 * Death picks the dead visual that matches the spawn side, frees the broken parts as debris and
 * kicks the explode parts upward. A boss that finishes its path is removed.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using DG.Tweening;

public class SubmarineBoss : WaterUnitControl
{
    [SerializeField]
    Transform _spawnPosition;
    [SerializeField]
    GameObject[] _brokenParts;
    [SerializeField]
    GameObject[] _brokenPartsFlipped;
    [SerializeField]
    GameObject[] explodeParts;

    Vector3 local_scale;
    /// <summary>
    /// Decremented on every shot. The spawn timing itself is driven by torpedesSpawned.
    /// </summary>
    int torpedesCount;
    private SubmarineBossStats submarineBossStats;
    private int torpedesSpawned;
    /// <summary>
    /// This is the path fraction between shots, 1 / (count + 1). For example, 3 torpedoes give
    /// 0.25, so shots fall at 25%, 50% and 75% of the path.
    /// </summary>
    private float torpedeSpawnStep;
    private float torpedeStartSpeed, torpedeAcceleration;
    /// <summary>
    /// Kept so the coroutine can read ElapsedPercentage from the path tween.
    /// </summary>
    private DG.Tweening.Tweener tween;
    private bool shortPath;
    private EnemyStats _enemyStats;
    [SerializeField]
    HealsBar healsBar;

    protected override void InitializeControl()
    {
        transform.Translate(Vector3.forward * Random.Range(-0.01F, 0.01F));
        UnitName = "SubmarineBoss";
        ThisUnitType = UnitType.SubmarineBoss;
        submarineBossStats = (SubmarineBossStats)Stats;
        _enemyStats = EnemyStats.Instance;
        // Health comes straight from stats, and the bar is initialised with its value truncated to
        // an int.
        Health = submarineBossStats.Heals;
        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup(Sounds.Water.ToString()));
        ClickForceMultiplier = _enemyStats.GetClickForce(UnitType.SubmarineBoss);
        SwipeForceMultiplier = _enemyStats.GetSwipeForce(UnitType.SubmarineBoss);
        FlowForceMultiplier = _enemyStats.GetFlowForce(UnitType.SubmarineBoss);
        moveSpeedModifier = submarineBossStats.speed;
        UnitParent = gameObject.transform.parent.gameObject;
        EnemyType = global::EnemyType.MiniBoss;
        waterCurrent = Random.Range(1.2f, 3.6f) * (Random.Range(0, 2) == 1 ? 1 : -1);
        moveSpeed *= moveSpeedModifier;
        UnitDamage = submarineBossStats.damage;
        torpedeStartSpeed = submarineBossStats.torpedeStartSpeed;
        torpedeAcceleration = submarineBossStats.torpedeAcceleration;
        torpedesCount = submarineBossStats.torpedesCount;
        // Computed from the stats count as read, before the check further down.
        torpedeSpawnStep = 1f / (torpedesCount + 1);
        GameController.OnNuclearUse += UnitClicked;
        healsBar.Initialization((int)(Health));
        if (!SpawnFromLeft)
        {
            // Right-side spawns turn 180° around world Y instead of using negative scale. The
            // health bar is moved and given its own 180° local turn, which cancels the parent turn
            // so it reads normally. The click animation is pushed 0.02 forward in z.
            transform.Rotate(Vector3.up * 180, Space.World);
            healsBar.transform.localPosition = new Vector3(1.5f, 1.65f, 0);
            healsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
            DeadClickAnim.transform.localPosition += Vector3.forward * 0.02f;
        }
        // A non-positive torpedo count is logged and raised to 1.
        if (torpedesCount <= 0)
        {
            Debug.LogError("Torpedes in submarine < = 0");
            torpedesCount = 1;
        }
        // The tween must exist first, because StartCoroutine runs the first loop step immediately
        // and that step reads tween.
        StartMoving();
        StartCoroutine(TorpedesSpawning());
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        if (!ObscuredPrefs.HasKey("SubmarineBossTutorial"))
        {
            var tutStarter = new CommandInvoker();
            var tutReceiver = FindObjectOfType<TutorialReceiver>();
            ICommand tutorialCmd = new SubmarineBossCmd(tutReceiver);
            tutStarter.SetCommand(tutorialCmd);
            tutStarter.Run();
            ObscuredPrefs.SetBool("SubmarineBossTutorial", true);
        }
    }

    /// <summary>
    /// Entry and stay share the same logic here: contacts from stone-mode units are skipped
    /// whenever checkSpeed returns true.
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
        if (unit != null && unit.StoneModeActive && checkSpeed())
        {
            return;
        }

        UnitHitedBy(unit);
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

    void StartMoving()
    {
        // One of four paths is chosen from the spawn side and the SpawnUper flag.
        System.Collections.Generic.List<Vector3> waypoints;
        if (SpawnFromLeft)
        {
            if (SpawnUper)
            {
                waypoints = waypoint.GetLeftUpSubmarineBossRespToEnd();
            }
            else
            {
                waypoints = waypoint.GetLeftBottomSubmarineBossRespToEnd();
            }
        }
        else
        {
            if (SpawnUper)
            {
                waypoints = waypoint.GetRightUpSubmarineBossRespToEnd();
            }
            else
            {
                waypoints = waypoint.GetRightBottomSubmarineBossRespToEnd();
            }
        }
        AliveTk2DAnimator.Play("idle");
        UnitParent.transform.localPosition = waypoints[0];
        // No waypoint callback is used here. Torpedo timing comes from the tween's elapsed
        // fraction instead.
        tween = UnitParent.transform.DOLocalPath(waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear).
            OnComplete(DestroyUnitNow);
    }

    void DestroyUnitNow()
    {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    /// <summary>
    /// The loop flag is never cleared, so the coroutine runs until Health drops to zero or the
    /// object is destroyed. It fires at most one torpedo per frame.
    /// </summary>
    IEnumerator TorpedesSpawning()
    {
        bool torpedesSpawning = true;

        while (torpedesSpawning)
        {
            if (Health <= 0)
            {
                yield break;
            }

            // With a step of 0.25, the first shot needs 25% progress, the second 50%, and so on.
            // Each shot raises the next threshold by one step.
            if (tween.ElapsedPercentage() >= torpedeSpawnStep * (torpedesSpawned + 1))
            {
                AnimateShoot();
                torpedesCount--;
                torpedesSpawned++;
            }
            yield return null;
        }
    }

    protected void AnimateShoot()
    {
        if (isNeedToAtackGoopalo)
        {
            var torpede = (Torpede)GameController.SpawnNonCountableUnit("Torpede");
            torpede.transform.parent.position = transform.position;
            torpede.InitializeTorpede(torpedeStartSpeed, torpedeAcceleration, UnitDamage);
        }
    }

    /// <summary>
    /// Every call applies the damage through the health bar and plays a hit sound. Only a hit that
    /// takes Health to zero hides the bar, runs the base click and pushes the boss down with the
    /// click force.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0)
        {
            return;
        }
        GetDamage(damage, healsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup(Sounds.MetallHit.ToString()));
        if (Health > 0)
        {
            return;
        }
        healsBar.HideHeals();
        base.UnitClicked();
        PushDown(ClickForceMultiplier);
    }

    /// <summary>
    /// A plain click counts as 1 damage.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
        {
            return;
        }

        // A swipe deals 1 damage, or the configured fury damage while the fury booster is active.
        // For example, a boss with 5 health and no booster needs five swipes.
        int damage = GameController.BoosterFuryActivated ? EnemyStats.Instance.SubmarineBossFuryDamage : 1;
        GetDamage(damage, healsBar);
        if (Health > 0)
        {
            return;
        }
        healsBar.HideHeals();

        GameController.Killed++;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup(Sounds.MetallHit.ToString()));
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

    void RemoveParts(GameObject[] parts)
    {
        foreach (var part in parts)
        {
            part.transform.parent = GameController.NotAUnits;
            var dest = part.AddComponent<DestroyByTime>();
            dest.DestroyAfter(40f);
            part.GetComponent<Rigidbody2D>().isKinematic = false;
            var chPart = part.AddComponent<FloatingPart>();
            // Unlike the small submarine, the debris here floats with the boss's flow force
            // multiplier.
            chPart.SetParameters(GameController, FlowForceMultiplier);
        }
    }

    void ExplodeParts(GameObject[] parts)
    {
        foreach (var part in parts)
        {
            // Each explode part receives an upward impulse of 40.
            part.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 40, ForceMode2D.Impulse);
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
        // The boss body is made dynamic so physics can move the wreck.
        GetComponent<Rigidbody2D>().isKinematic = false;
        StopCoroutine(TorpedesSpawning());
        GameController.OnNuclearUse -= UnitClicked;
        if (!SpawnFromLeft)
        {
            // For right-side spawns, the parent's Y angle is set to 0 while X and Z are kept. The
            // flipped dead visual and its broken parts are then used.
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x,
                0,
                UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
            RemoveParts(_brokenPartsFlipped);
        }
        else
        {
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
            RemoveParts(_brokenParts);
        }
        // The explode parts are kicked after the broken parts are freed. The alive visual is
        // hidden before the base death sequence runs.
        ExplodeParts(explodeParts);
        EnemyStateLife.SetActive(false);
        base.start_death_sequence();
    }
}
