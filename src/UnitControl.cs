/*
 * Base behaviour for an enemy unit that moves along DOTween paths, dies when clicked or when
 * struck by a thrown unit, and can then be grabbed and thrown at other units. After an init_gc
 * overload sets the controller and id, InitializeControl either runs an entry path that leads into
 * an endless patrol loop, or runs a fly path that destroys the unit when it ends. The death flow
 * (UnitClicked or UnitSwiped) kills tweens, hands the body to physics, updates GameController
 * counters and schedules cleanup. A dead unit with stone-mode charge damages the units it hits,
 * and each hit spends charge. When the charge runs out, the body moves to the UnderGround layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public abstract class UnitControl : MonoBehaviour, IDestroy {
    protected string UnitName = "ai";
    protected float moveSpeed = 5f;
    protected float moveSpeedModifier = 1f;
    public float Health = 1f;
    public int shootCount = 1;
    /// <summary>
    /// Minimum speed a thrown body needs before UnitHitedBy counts the hit: the lower value applies
    /// while stone mode is active, the higher one otherwise.
    /// </summary>
    protected float SwipeVelocityGrabbed = 1.4f;
    protected float SwipeVelocity = 12f;

    [SerializeField] protected tk2dSpriteAnimator AliveTk2DAnimator;

    public tk2dSpriteAnimator DeadClickAnim;
    public int UnitId;
    public UnitType ThisUnitType;
    public GameObject UnitParent;
    public EnemyType EnemyType;
    private const float _ragdollTime = 2;
    public int UnitDamage = 0;

    /// <summary>
    /// Both multipliers start at zero and are exposed only through the read-only getters below, so
    /// only code that can write protected members can change them.
    /// </summary>
    protected float ClickForceMultiplier = 0;
    protected float SwipeForceMultiplier = 0;

    public float GetSwipeForceMultiplier
    {
        get { return SwipeForceMultiplier; }
    }

    public float GetClickForceMultiplier
    {
        get { return ClickForceMultiplier; }
    }

    public Stats Stats;
    public bool UnitIsMagic;
    public Action KilledInTutorial;
    public bool aliveInTutorial = true;
    public bool isNeedToAtackGoopalo = true;

    [SerializeField] private bool _canDamageOther = false;

    public bool CanDamageOther
    {
        get { return _canDamageOther; }
        set { _canDamageOther = value; }
    }

    protected Action OnStoneModeChargesEnd;

    /// <summary>
    /// Hits left before the body stops damaging others; the Range attribute limits it to 0–20 only
    /// in the inspector, while the property setter accepts any value.
    /// </summary>
    [SerializeField, Range(0, 20)] protected int stoneModeCharge;

    public int StoneModeCharge {
        get { return stoneModeCharge; }
        // Any value below 1 ends stone mode. The setter clamps the charge to 0, fires
        // OnStoneModeChargesEnd and restarts SwitchLayer with no delay, so the body drops to the
        // UnderGround layer at once. An already running SwitchLayer coroutine is stopped first, so
        // only one is ever active.
        set {
            if (value < 1) {
                StoneModeActive = false;
                stoneModeCharge = 0;
                if (OnStoneModeChargesEnd != null) {
                    OnStoneModeChargesEnd();
                }
                if (switchLayerCor == null) {
                    switchLayerCor = StartCoroutine(SwitchLayer(0f));
                    return;
                }
                StopCoroutine(switchLayerCor);
                switchLayerCor = StartCoroutine(SwitchLayer(0f));
                return;
            }

            // A part breaks off only when the charge drops and the new value stays above 1. For
            // example, 5→3 detaches a part, while 3→1 only stores 1, and the next hit ends stone
            // mode through the branch above.
            if (StoneModeDestoyable && value < stoneModeCharge && value > 1) {
                var collider2Ds = ParentOfdetails.GetComponentsInChildren<HingeJoint2D>();
                if (collider2Ds.Length < 1) {
                    stoneModeCharge = value;
                    return;
                }
                // Picks a random hinge-jointed part under ParentOfdetails and moves it out of the
                // unit's hierarchy, so it no longer follows the body.
                var removeThis = collider2Ds[Random.Range(0, collider2Ds.Length)].gameObject;
                removeThis.transform.SetParent(transform.parent);
                if (EnemyType == EnemyType.LightTechnique) {
                    removeThis.GetComponent<HingeJoint2D>().breakForce = 0;
                    removeThis.transform.parent = GameController.NotAUnits;
                }
                var rb = removeThis.GetComponent<Rigidbody2D>();
                // The int overload of Random.Range excludes its maximum, so each axis is -1 or 0
                // before normalizing, and the result is scaled to an impulse of 5.
                rb.AddForce(new Vector2(Random.Range(-1, 1), Random.Range(-1, 1)).normalized * 5f, ForceMode2D.Impulse);
                removeThis.gameObject.layer = LayerMask.NameToLayer("UnderGround");
                removeThis.AddComponent<DestroyByTime>();
                if (PlayerData.Instance.CurrentWorld.Equals(WorldType.WaterWorld)) {
                    var water = this as WaterUnitControl;
                    water.AddFloatingPart(removeThis);
                }
            }
            stoneModeCharge = value;
        }
    }

    private bool stoneModeActive;

    public virtual bool StoneModeActive {
        get { return stoneModeActive; }
        set {
            // Setting the flag also moves every collider onto the Grabbed layer or back, so the
            // value and the layers stay in step.
            stoneModeActive = value;
            GrabbedLayerSwitch(stoneModeActive);
        }
    }

    public bool StoneModeDestoyable;
    public Transform ParentOfdetails;

    public GameObject EnemyStateLife;
    public GameObject EnemyStateDead;
    public GameObject EnemyStateDeadFlipped;
    public GameObject FallOnGroundAnim;
    protected Vector2 movementDelta;
    protected float positionDelta;
    protected Vector2 lastFramePosition = Vector2.zero;
    public Unit.AwakeState AwakeState = new Unit.AwakeState();
    public Unit.DefaultState DefaultState = new Unit.DefaultState();
    public Unit.MoveState MoveState = new Unit.MoveState();
    private Unit.IUnitState _currentState;
    /// <summary>
    /// Distance moved since the previous frame, as measured in Update, not a speed per second.
    /// </summary>
    public float PositionDelta
    {
        get { return movementDelta.magnitude; }
    }
    public bool justChangedLayer;
    protected float waterCurrent;
    protected Vector2 old_pos;
    protected float speed_modifier;
    protected GameController GameController;
    protected CustomWaypoints waypoint;
    protected Line _ease_path;
    protected Line _patrol_path;
    private Vector3[] way;
    private bool IsFly;
    protected bool isFreez;
    public bool hasHelmet = false;

    private void OnEnable() {
        // The state resets to AwakeState on every enable, including re-enables of a pooled object.
        _currentState = AwakeState;
    }

    private void Update() {
        var position = transform.position;
        Vector2 currentFramePosition = new Vector2(position.x, position.y);
        // The delta is taken from world x/y only, so z movement is ignored.
        movementDelta = currentFramePosition - lastFramePosition;
        lastFramePosition = currentFramePosition;
        // justChangedLayer lasts one Update only; GrabbedLayerSwitch sets it when a release
        // restores layers.
        if (justChangedLayer) {
            justChangedLayer = false;
            return;
        }
    }

    //проверить скорость руки
    protected bool checkSpeed() {
        return GameController.FixedJoiner.areHandSpeedZero;
    }


    public virtual void BoomExplosiveUnit() {
    }

    public virtual void PlayHitSound() {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("GoopaloPunch"));
    }

    public void TouchAnim() {
        if (DeadClickAnim == null) {
            return;
        }
        PlayHitSound();
        DeadClickAnim.gameObject.SetActive(true);
        DeadClickAnim.Play("tank_shot");
        // The handler is assigned rather than added, so each TouchAnim call replaces the previous
        // one, and the effect hides itself once the clip finishes.
        DeadClickAnim.AnimationCompleted = (antonimtor, clip) =>
        {
            DeadClickAnim.gameObject.SetActive(false);
            return;
        };
    }

    protected IEnumerator OneFrameDelay(Action action)
    {
        // A null action ends the coroutine at once; any other action runs one frame after the
        // coroutine starts.
        if (action == null) yield break;
        yield return null;
        action();
    }

    public virtual void UnitClicked() {
        if (!IsAlive || !gameObject) {
            return;
        }
        // Setting Health to 0 and IsAlive to false marks the unit as dead. UnitHitedBy checks
        // Health when this body is later thrown, so a clicked corpse can then hit other units.
        Health = 0;
        IsAlive = false;
        GameController.Killed += 1;
        // Outside nuclear mode the corpse becomes a weapon, because UnitHitedBy ignores thrown
        // units whose CanDamageOther is false.
        if (GameController && !GameController.NuclearActive)
            CanDamageOther = true;

        TouchAnim();

        if (UnitIsMagic) {
            GameController.MagicUnitSpawned = false;
        }
        StopAllDoTweens();
        start_death_sequence();
        GameController.AddScore(Stats.Score);
        UnitDies();
    }

    /// <summary>
    /// Used when another unit hits this one: death sequence, then immediate destruction;
    /// isSecondary is not read here.
    /// </summary>
    public virtual void UnitSwiped(bool isSecondary = false) {
        start_death_sequence();
        		Destroy(gameObject);
    }

    /// <summary>
    /// Handles this unit being struck by a thrown unit. The thrown unit must be dead, still hold
    /// stone charge, have CanDamageOther set and be fast enough, or nothing happens. The thrown
    /// unit's type then decides whether this unit dies and whether the thrown unit spends charge.
    /// </summary>
    protected void UnitHitedBy(UnitControl unit,int stoneModeChargeReduction) {
        if (!unit || unit.Health>0) {
            return;
        }

        if (unit.StoneModeCharge <= 0 ||
            unit.StoneModeActive && unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocityGrabbed ||
            !unit.StoneModeActive && unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocity ||
            !unit.CanDamageOther) {
            return;
        }

        switch (unit.EnemyType) {
            case EnemyType.Infantry:
                TouchAnim();
                // A thrown Infantry body outside stone mode cannot kill LightTechnique or MiniBoss
                // targets; it only spends its charge and the target survives.
                if (!unit.stoneModeActive) {
                    if (EnemyType.Equals(EnemyType.LightTechnique) || EnemyType.Equals(EnemyType.MiniBoss)) {
                        unit.StoneModeCharge -= stoneModeChargeReduction;
                        return;
                    }
                }
                UnitSwiped(true);
                unit.StoneModeCharge -= stoneModeChargeReduction;
                break;
            case EnemyType.LightTechnique:
                UnitSwiped(true);
                unit.StoneModeCharge -= stoneModeChargeReduction;
                break;
            case EnemyType.ExplodingUnits:
                // An exploding body goes off and kills the target, but it spends no charge.
                unit.BoomExplosiveUnit();
                UnitSwiped(true);
                break;
            case EnemyType.HardTechnique:
                UnitSwiped(true);
                unit.StoneModeCharge -= stoneModeChargeReduction;
                break;
            case EnemyType.MiniBoss:
                UnitSwiped(true);
                unit.StoneModeCharge -= stoneModeChargeReduction;
                break;
            case EnemyType.SmallUnits:
                // A thrown SmallUnits body kills only other SmallUnits targets, and a hit on any
                // other target costs it nothing.
                if (EnemyType != EnemyType.SmallUnits) {
                    return;
                }
                UnitSwiped(true);
                unit.StoneModeCharge -= stoneModeChargeReduction;
                break;
            case EnemyType.Civilian:
                UnitSwiped(true);
                unit.StoneModeCharge -= stoneModeChargeReduction;
                break;
            case EnemyType.None:
                Debug.LogError("Enemy type Dont seted for" + unit);
                break;
            // Any enum value not listed above throws, so a new EnemyType value needs its own case
            // here.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected virtual void UnitHitedBy(UnitControl unit) {
        // Default hit spends 2 charges, e.g. charge 5 → 3 → 1 → -1, so that body kills up to three
        // targets.
        UnitHitedBy(unit,2);
    }

    protected virtual void UnitDies() {
        IsAlive = false;
        // Updates the kill counters for the current mode. Story mode lowers NeedToKill, time mode
        // lowers four counters, and any other mode raises NeedToKill while lowering
        // ReverseCounter.
        switch (PlayerData.Instance.CurrentGameMode) {
            case GameModeType.StoryMode:
                GameController.NeedToKill -= 1;
                break;
            case GameModeType.TimeMode:
                GameController.TimeModeCounter -= 1;
                GameController.TimeModeEnemyCounter -= 1;
                GameController.NeedToKill -= 1;
                GameController.ReverseCounter -= 1;
                break;
            default:
                GameController.NeedToKill += 1;
                GameController.ReverseCounter -= 1;
                break;
        }
        if (UnitIsMagic) {
            // A magic unit drops a booster where its parent stands. UnitParent must be set for
            // this line to work.
            GameController.SpawnActionBooster(UnitParent.transform.position);
        }
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

    public string get_name() {
        return UnitName;
    }

    public void ChangeOpacity() {
        tk2dSprite enemy = new tk2dSprite();
        float startOpacity = enemy.color.a;
        // Lerp with t = 1 returns its end value, so the colour is white with alpha 0.4 whatever
        // the starting alpha.
        Color targetOpacity = new Color(1f, 1f, 1f, Mathf.Lerp(startOpacity, 0.4f, 1));
        if (EnemyStateLife.transform.childCount > 0) {
            var childSprite = EnemyStateLife.transform.GetChild(0).GetComponent<tk2dSprite>();
            if (childSprite != null)
                childSprite.color = targetOpacity;
        }
    }

    /// <summary>
    /// Hands the unit to physics: tweens stop, bodies become dynamic and the root collider turns
    /// off, so the corpse falls freely. The whole parent is removed 40 seconds later by
    /// DestroyUnit.
    /// </summary>
    public virtual void start_death_sequence() {
        if (!gameObject) {
            return;
        }
        stop_movement();
        StopAllDoTweens();
        stop_kinematics();
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Collider2D>().enabled = false;

        var animation = GetComponent<Animation>();
        if (animation) {
            animation.Stop();
        }

        StartCoroutine(DestroyUnit());
    }

    protected void stop_movement() {
        if (UnitParent != null) {
            // The true argument also includes inactive children, so tweens on hidden parts are
            // killed too.
            Transform[] objects = UnitParent.transform.GetComponentsInChildren<Transform>(true);
            foreach (var o in objects) {
                o.DOKill();
            }
        }
        else {
            Transform[] objects = transform.GetComponentsInChildren<Transform>(true);
            foreach (var o in objects) {
                o.DOKill();
            }
        }
    }

    protected void StopAllDoTweens() {
        if (UnitParent != null) {
            // Iterating a Transform visits only its direct children, so tweens on UnitParent
            // itself or on deeper descendants are left running.
            foreach (Transform n in UnitParent.transform) {
                if (n != null) {
                    n.DOKill(false);
                }
            }
        }
    }

    protected virtual void stop_kinematics() {
        if (UnitParent != null) {
            // Every Rigidbody2D below the root, inactive ones included, becomes dynamic so gravity
            // and forces act on all parts.
            Rigidbody2D[] objects = UnitParent.transform.GetComponentsInChildren<Rigidbody2D>(true);
            foreach (var rb in objects) {
                rb.isKinematic = false;
            }
        }
        else {
            Rigidbody2D[] objects = transform.GetComponentsInChildren<Rigidbody2D>(true);
            foreach (var rb in objects) {
                rb.isKinematic = false;
            }
        }
    }

    public static bool RandomBool() {
        // Random.value lies in [0,1], so this is true about half the time.
        return Random.value > 0.5f;
    }

    public void AddRandomTorque(float multiplyer = 50)
    {
        // Torque size is 0.3–1 times the multiplier with a random sign; with the default of 50
        // that is 15 to 50 either way.
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(0.3f, 1f) * (RandomBool() ? 1 : -1) * multiplyer,
            ForceMode2D.Impulse);
    }

    public void PushDown(float multiplyer = 50f)
    {
        AddRandomTorque(multiplyer);
        // Adds a downward impulse equal to the multiplier on top of the random spin.
        GetComponent<Rigidbody2D>().AddForce(Vector3.down * multiplyer, ForceMode2D.Impulse);
    }

    #region public init method

    public void init_path(Line ease_path, Line patrol_path) {
        _ease_path = ease_path;
        _patrol_path = patrol_path;
    }

    private Vector3[] GetWaypoint(Transform[] transforms) {
        // Copies the world positions into a new array of the same length and in the same order.
        var waypoints = new Vector3[transforms.Length];
        for (int i = 0; i < transforms.Length; i++) {
            waypoints[i] = transforms[i].position;
        }

        return waypoints;
    }

    /// <summary>
    /// Stores the spawn side flags and the helmet flag. With autoInitialize true (the default here)
    /// it starts movement at once, and isNotABoss chooses which InitializeControl overload runs.
    /// </summary>
    public void init_gc(GameController gc, int _id, CustomWaypoints _waypoints, bool _isLeft, bool _isUp, bool autoInitialize = true, bool _hasHelmet = false,bool isNotABoss = false) {
        GameController = gc;
        UnitId = _id;
        waypoint = _waypoints;
        SpawnFromLeft = _isLeft;
        SpawnUper = _isUp;
        hasHelmet = _hasHelmet;
        if (!autoInitialize) return;
        if (isNotABoss)
        {
            InitializeControl(isNotABoss);
        }
        else
        {
            InitializeControl();
        }
    }

    public void SetBaseValue(GameController gc, int id)
    {
        GameController = gc;
        UnitId = id;
    }

    /// <summary>
    /// Unlike the overload above, this one defaults autoInitialize to false, so the caller must
    /// start movement itself unless it passes true.
    /// </summary>
    public void init_gc(GameController gc, int _id, CustomWaypoints _waypoints, bool autoInitialize = false,bool isNotABoss = false) {
        GameController = gc;
        UnitId = _id;
        waypoint = _waypoints;
        if (!autoInitialize) return;
        if (isNotABoss)
        {
            InitializeControl(isNotABoss);
        }
        else
        {
            InitializeControl();
        }
    }

    public void init_gc(GameController gc, int _id,bool isNotABoss = false) {
        GameController = gc;
        UnitId = _id;
        // Random.Range(0, 2) with ints returns 0 or 1, so spawning from above or below is a coin
        // flip. This overload always initializes.
        SpawnUper = Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
        if (isNotABoss)
        {
            InitializeControl(isNotABoss);
        }
        else
        {
            InitializeControl();
        }
    }

    #endregion init methods

    protected void EaseStart() {
        transform.localPosition = _ease_path.points[0];
        // Snaps to the first path point, then follows the path at moveSpeed units per second
        // because the tween is speed based. EaseComplete runs when the path ends.
        transform.DOLocalPath(_ease_path.points, moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10)
            .SetSpeedBased().SetLookAt(0.8f).SetEase(Ease.Linear).OnComplete(EaseComplete);
    }

    protected void EaseComplete() {
        if (_patrol_path != null && _patrol_path.points.Length != 0) {
            var pos = transform.position - _patrol_path.points[0];
            // Travel time comes from distance over speed, e.g. 10 units away at speed 5 takes 2
            // seconds, so the move keeps the same pace as the path.
            var time = pos.magnitude / moveSpeed;
            transform.DOMove(_patrol_path.points[0], time).OnComplete(StartPatrol);
        }
    }

    protected void StartPatrol() {
        // SetOptions(true) closes the path, and -1 loops forever, so the patrol never ends by
        // itself; the death flow kills it with DOKill.
        transform.DOLocalPath(_patrol_path.points, moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased().SetOptions(true, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .SetLoops(-1, LoopType.Restart);
    }

    /// <summary>
    /// The base version does nothing, so a unit initialized with isNotABoss starts moving only if a
    /// subclass overrides this.
    /// </summary>
    protected virtual void InitializeControl(bool isNotABoss) {
    }
    
    protected virtual void InitializeControl() {
        old_pos = new Vector2(transform.position.x, transform.position.y);
        // A random 0.9–1.1 factor is stored here.
        speed_modifier = 1f + UnityEngine.Random.Range(-0.1f, 0.1f);
        // Scales the base speed, e.g. 5 × 1 = 5; each call multiplies again, so the scaling builds
        // up if this runs more than once.
        moveSpeed *= moveSpeedModifier;
        if (IsFly == false) {
            // With no entry path the unit goes straight to the patrol path; with neither path it
            // stays where it is.
            if (_ease_path != null && _ease_path.points.Length != 0) {
                EaseStart();
            }
            else {
                EaseComplete();
            }
        }
        else {
            ApplyFlyPoints();
        }
    }

    protected void ApplyFlyPoints() {
        transform.localPosition = way[0];

        // A fly path runs once, and reaching its end unregisters and destroys the unit.
        transform.DOLocalPath(way, moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.8f).OnComplete(FlyingComplete);
    }

    private void FlyingComplete() {
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(gameObject);
    }

    public virtual void Freez() {
        if (EnemyStateLife) {
            var audioSource = EnemyStateLife.GetComponent<AudioSource>();
            if (audioSource != null) {
                audioSource.Pause();
            }
        }

        if (this != null) {
            var animation = this.GetComponent<Animation>();
            if (animation != null) {
                animation.Stop();
            }
        }

        // DOPause affects only tweens whose target is UnitParent's transform, and a null
        // UnitParent or AliveTk2DAnimator throws here, unlike in UnFreez.
        UnitParent.transform.DOPause();
        AliveTk2DAnimator.Pause();
        isFreez = true;
    }

    public virtual void UnFreez() {
        if (UnitParent == null) {
            return;
        }
        if (EnemyStateLife) {
            var audioSource = EnemyStateLife.GetComponent<AudioSource>();
            if (audioSource != null) {
                audioSource.UnPause();
            }
        }

        if (this != null) {
            var animation = this.GetComponent<Animation>();
            if (animation != null) {
                // Play with no clip name restarts the default clip, because Freez stopped rather
                // than paused it.
                animation.Play();
            }
        }

        UnitParent.transform.DOPlay();
        if (AliveTk2DAnimator != null) {
            AliveTk2DAnimator.Resume();
        }

        isFreez = false;
    }


    protected IEnumerator DestroyUnit() {
        // The 40-second delay lets the corpse be grabbed and thrown before the whole parent object
        // is removed.
        yield return new WaitForSeconds(40);
        Destroy(transform.parent.gameObject);
    }

    public bool GoingToDie = false;

    public void GrabbedLayerSwitch(bool isGrabbed) {
        // Once a unit has sunk to UnderGround, grab and release no longer change its layers.
        if (gameObject.layer == LayerMask.NameToLayer("UnderGround")) {
            return;
        }
        if (isGrabbed) {
            var colliders = GetComponentsInChildren<Collider2D>();
            foreach (var c in colliders) {
                // Only one previous layer is kept: the last collider whose layer is not 19 sets
                // it, and release then puts every collider on that single layer.
                if (c.gameObject.layer != 19) {
                    previousLayer = c.gameObject.layer;
                }
                c.gameObject.layer = LayerMask.NameToLayer("Grabbed");
            }
        }
        else {
            justChangedLayer = true;
            var colliders = GetComponentsInChildren<Collider2D>();
            foreach (var c in colliders) {
                c.gameObject.layer = previousLayer;
            }
        }
    }

    public int previousLayer = 9;
    public Coroutine switchLayerCor;

    /// <summary>
    /// Marks the unit as going to die and, after the delay, moves the root and every collider
    /// object to UnderGround. This happens only if stone mode is off and GoingToDie is still set,
    /// so other code can cancel it during the wait.
    /// </summary>
    public IEnumerator SwitchLayer(float switchTime = 2f) {
        GoingToDie = true;
        if(switchTime > 0)
            yield return new WaitForSeconds(switchTime);

        // Unity's overloaded null check catches a unit destroyed during the wait.
        if (this == null) {
            yield break;
        }

        if (!stoneModeActive) {
            if (GoingToDie) {
                gameObject.layer = LayerMask.NameToLayer("UnderGround");
                var colliders = GetComponentsInChildren<Collider2D>();
                foreach (var c in colliders) {
                    var go = c.gameObject;
                    go.gameObject.layer = LayerMask.NameToLayer("UnderGround");
                }
            }
        }
    }

    protected bool isGrounded;

    protected bool isInWater;

    public bool IsAlive = true;

    public bool SpawnFromLeft = true;

    public bool SpawnUper = true;

    protected void GetDamage(int damage, HealsBar healsBar) {
        // A dead unit takes no further damage, though Health may still go below zero on the last
        // hit.
        if (Health <= 0) {
            return;
        }
        Health -= damage;
        var helm = this as IHealsDamage;
        // A unit that implements IHealsDamage and has no helmet leaves the bar alone; every other
        // unit shows the damage on the bar and then hides it.
        if (helm != null && !hasHelmet) {
        }
        else {
            healsBar.TakeDamage(damage);
            healsBar.HideHeals();
        }
        TouchAnim();
    }

   public virtual void OnDestraction()
    {
        // Only dead units are cleaned up: they are removed from the controller's registry and
        // their whole parent object is destroyed.
        if (IsAlive) return;
        GameController.RemoveFromCreatedUnitsCollection(UnitName,UnitId);
        Destroy(UnitParent);
    }
}
