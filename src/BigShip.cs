/*
 * Runs a large ship enemy with a health bar that travels once along a left or right waypoint line
 * on a speed-based DOTween CatmullRom path, shooting between its second and third waypoints.
 * InitializeControl sets stats and orientation and then calls GenerateNextAction to start the
 * path; WaypointPassed starts AttackWithDelay at index 1 and stops it at index 2, and each
 * finished "fire" clip schedules the next delayed shot. Clicks, nuclear use and swipes deal damage
 * through GetDamage; once Health reaches 0, start_death_sequence turns debris into FloatingPart
 * objects and kicks the explode parts upward.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class BigShip : WaterUnitControl
{
   
   
    [SerializeField] private Transform _spawnPosition;
    /// <summary>
    /// Debris for a ship spawned from the left; _brokenPartsFlipped serves right-spawned ships.
    /// </summary>
    [SerializeField] private GameObject[] _brokenParts;
    [SerializeField] private GameObject[] _brokenPartsFlipped;
    /// <summary>
    /// Parts that stay attached and get an upward impulse on death; each needs a Rigidbody2D.
    /// </summary>
    [SerializeField] private GameObject[] explodeParts;

    private Vector3 local_scale;

    private BigShipStats bigShipStats;

    private Vector2 attackDelayRange;
    /// <summary>
    /// True only between waypoints 1 and 2; every new AttackWithDelay checks it, which ends the
    /// shot loop.
    /// </summary>
    private bool canShoot;
    /// <summary>
    /// The latest AttackWithDelay run, kept so waypoint 2 can stop a pending shot.
    /// </summary>
    private Coroutine attackCoroutine;
    private Tweener tween;

    private bool shortPath;
    private EnemyStats _enemyStats;

    [SerializeField] private HealsBar healsBar;


    protected override void InitializeControl()
    {
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));

        UnitName = "BigShip";

        ThisUnitType = UnitType.BigShip;

        bigShipStats = (BigShipStats) Stats;
        _enemyStats = EnemyStats.Instance;
        Health = bigShipStats.Heals;

        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("Water"));


        ClickForceMultiplier = _enemyStats.GetClickForce(UnitType.BigShip);
        SwipeForceMultiplier = _enemyStats.GetSwipeForce(UnitType.BigShip);
        FlowForceMultiplier = _enemyStats.GetFlowForce(UnitType.BigShip);

        moveSpeedModifier = bigShipStats.speed;

        UnitParent = gameObject.gameObject.transform.parent.gameObject;
        EnemyType = EnemyType.MiniBoss;

        GameController.OnNuclearUse += UnitClicked;
        // Magnitude between 1.2 and 3.6 with a coin-flip sign, since Random.Range(0, 2) yields 0
        // or 1.
        waterCurrent = Random.Range(1.2f, 3.6f) * (Random.Range(0, 2) == 1 ? 1 : -1);

        moveSpeed *= moveSpeedModifier;

        UnitDamage = bigShipStats.damage;
        attackDelayRange = bigShipStats.AttackDelayRange;

        //initialize heals percentages
        healsBar.Initialization((int)Health);

        // Right-spawned ships turn 180° about Y; the health bar's own 180° local turn cancels
        // that, so the bar does not read mirrored.
        if (!SpawnFromLeft)
        {
            transform.Rotate(Vector3.up * 180);
            healsBar.transform.localPosition = new Vector3(-0.43f, 1.65f, 0f);
            healsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
            DeadClickAnim.transform.localPosition += Vector3.forward * 0.02f;
        }


        GenerateNextAction();


        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("BigShipTutorial"))
        {
            CommandInvoker tutorialInvoker = new CommandInvoker();
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
            ICommand showMessage = new BigShipTutorialCmd(receiver);
            tutorialInvoker.SetCommand(showMessage);
            tutorialInvoker.Run();
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("BigShipTutorial", true);
        }
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0f)
            return;

        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
            unit = coll.GetComponentInParent<UnitControl>();
        // Hits from a unit in stone mode are ignored while checkSpeed() returns true; the stay
        // handler repeats the same rule every physics step.
        if (unit != null && unit.StoneModeActive && checkSpeed())
            return;

        UnitHitedBy(unit);

       
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0f)
            return;
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
            unit = coll.GetComponentInParent<UnitControl>();
        if (unit != null && unit.StoneModeActive && checkSpeed())
            return;

        UnitHitedBy(unit);
        
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }


    /// <summary>
    /// Snaps the parent to the first waypoint, then tweens its local position through the whole
    /// line. SetSpeedBased makes moveSpeed a speed rather than a duration, so longer lines take
    /// longer; an empty list makes waypoints[0] throw.
    /// </summary>
    private void GenerateNextAction()
    {
        if (Health <= 0f)
            return;
        List<Vector3> waypoints = new List<Vector3>();
        if (SpawnFromLeft)
        {
            waypoints = waypoint.GetLeftShipLine();
        }
        else
        {
            waypoints = waypoint.GetRightShipLine();
        }

  
        AliveTk2DAnimator.Play("idle");
        UnitParent.transform.localPosition = waypoints[0];
        UnitParent.transform.DOLocalPath(waypoints.ToArray(), moveSpeed, PathType.CatmullRom,PathMode.Sidescroller2D,10,Color.green).SetSpeedBased().SetEase(Ease.Linear)
            .OnWaypointChange(WaypointPassed).OnComplete(PhaseFinished);
    }


    /// <summary>
    /// Runs when the path ends: a ship still alive is removed from the unit collection and its
    /// parent destroyed; a dead ship is left alone here.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0f)
            return;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    private void DestroyUnitNow()
    {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    /// <summary>
    /// Index 1 starts the shot loop and index 2 stops it; other indices do nothing.
    /// </summary>
    private void WaypointPassed(int waypointIndex)
    {
        switch (waypointIndex)
        {
            case 0:
              
                break;

            case 1:
                
                canShoot = true;
                attackCoroutine = StartCoroutine(AttackWithDelay());
                break;

            case 2:
                canShoot = false;
                if (attackCoroutine != null)
                    StopCoroutine(attackCoroutine);
                break;
        }
    }

    /// <summary>
    /// canShoot and isNeedToAtackGoopalo are read once at the start; after the random delay, and
    /// after any freeze ends, it fires.
    /// </summary>
    private IEnumerator AttackWithDelay()
    {
        if (isNeedToAtackGoopalo && canShoot)
        {
            float delay = Random.Range(attackDelayRange.x, attackDelayRange.y);
            yield return new WaitForSeconds(delay);
            if (isFreez)
            {
                yield return new WaitUntil(()=> !isFreez);
            }
            AnimateShoot();
        }
    }

    /// <summary>
    /// The event frame plays the shot and deals damage with a reaction chosen by spawn side. When
    /// the clip ends both handlers are cleared and the next AttackWithDelay starts, so shots repeat
    /// until canShoot turns false.
    /// </summary>
    protected void AnimateShoot()
    {
        if (Health <= 0f)
            return;
        AliveTk2DAnimator.Play("fire");
        AliveTk2DAnimator.AnimationEventTriggered = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
        {
            SoundManager.PlaySFX("TankShot");
            GameController.GoopGetDamage(UnitDamage, SpawnFromLeft ? HitReactionType.Left : HitReactionType.Right);
        };
        AliveTk2DAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            AliveTk2DAnimator.Play("idle");
            AliveTk2DAnimator.AnimationEventTriggered = null;
            AliveTk2DAnimator.AnimationCompleted = null;
            attackCoroutine = StartCoroutine(AttackWithDelay());
        };

    }

    /// <summary>
    /// Also the OnNuclearUse handler, so nuclear use deals its damage amount. Every hit plays the
    /// metal sound; only a hit that leaves Health at 0 or below hides the bar, runs the base click
    /// death and pushes the wreck down by ClickForceMultiplier.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0f)
            return;
        GetDamage(damage, healsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        if (Health > 0f)
            return;
        healsBar.HideHeals();

        base.UnitClicked();

        PushDown(ClickForceMultiplier);
    }

    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0f)
            return;
        // With the fury booster active a swipe deals EnemyStats.BigShipFuryDamage instead of 1.
        int dmg = GameController.BoosterFuryActivated ? EnemyStats.Instance.BigShipFuryDamage : 1;
        GetDamage(dmg, healsBar);

        if (Health > 0f)
            return;

        // Kill bookkeeping runs only on the swipe that brings Health to 0 or below; earlier swipes
        // return above.
        healsBar.HideHeals();

        GameController.Killed++;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        if (UnitIsMagic)
            GameController.MagicUnitSpawned = false;
        if (isSecondary)
            GameController.KilledWithCombo++;
        start_death_sequence();
        UnitDies();
    }

    /// <summary>
    /// Each part moves under NotAUnits so it outlives the ship, is destroyed after 40 s, becomes
    /// dynamic and gets a FloatingPart for water drift. Every part needs a Rigidbody2D.
    /// </summary>
    private void RemoveParts(GameObject[] parts)
    {
        foreach (var part in parts)
        {
            part.transform.parent = GameController.NotAUnits;
            var des = part.AddComponent<DestroyByTime>();
            des.DestroyAfter(40f);

            part.GetComponent<Rigidbody2D>().isKinematic = false;
            var lp = part.AddComponent<FloatingPart>();
            lp.SetParameters(GameController, FlowForceMultiplier);                       
        }
    }

    private void ExplodeParts(GameObject[] parts)
    {
        foreach (var part in parts)
        {
            part.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 10f, ForceMode2D.Impulse);
        }
    }

    private void OnDestroy()
    {
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Removes the nuclear handler, shows the side-matched dead object and releases its debris,
    /// kicks the explode parts, hides the live object, and only then runs the base sequence.
    /// </summary>
    public override void start_death_sequence()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        GameController.OnNuclearUse -= UnitClicked;
        StopCoroutine(AttackWithDelay());
        // The flipped debris set is used for right-spawned ships, and the ship's Y rotation is
        // reset to 0 so that set is not mirrored twice.
        if (!SpawnFromLeft)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, transform.localEulerAngles.z);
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
        ExplodeParts(explodeParts);
        EnemyStateLife.SetActive(false);
        base.start_death_sequence();
    }
}
