/*
 * A mini-boss walks between sniper waypoints, stops to fire at the Goopalo, and repeats.
 * StartMoveOnGround picks a nearby point with GetNewAttackPoint and tweens the parent along the
 * path to it. On arrival, PhaseFinished turns the sprite if needed and calls AnimateShoot. The
 * shot's completion callback calls StartMoveOnGround again, which closes the loop. Health comes
 * from SniperStats and is shown on a HealsBar that is mirrored with the facing. Each click or
 * swipe deals 1 damage. At zero, broken parts are released as timed physics debris and the looping
 * voice is replaced by a death sound.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class Sniper : UnitControl
{
    /// <summary>
    /// Index into _waypoints where the sniper currently stands. It starts at 0 or at the last
    /// index, depending on the spawn side.
    /// </summary>
    private int currentAttackPoint;
    /// <summary>
    /// Target index chosen by GetNewAttackPoint. PhaseFinished copies it into currentAttackPoint on
    /// arrival.
    /// </summary>
    private int nextAttackPoint;
    private Tween _tween;
    private SniperStats _sniperStats;

    /// <summary>
    /// Debris pieces used while facing right. The first piece's parent is activated in Exploude.
    /// </summary>
    [SerializeField] GameObject[] _brokenParts;
    [SerializeField] GameObject[] _brokenPartsFlipped;

    private List<UnityEngine.Vector3> _waypoints = new List<UnityEngine.Vector3>();

    private Vector3 healsBarRegularPosition;
    /// <summary>
    /// Local bar position used while the sprite is mirrored. The regular position is read from the
    /// prefab in InitializeControl.
    /// </summary>
    private readonly UnityEngine.Vector3 healsBarInvertedPosition = new UnityEngine.Vector3(2f, 5.07f, 0f);

    [SerializeField]
    HealsBar _healsBar;

    public HealsBar HealsBar
    {
        get { return _healsBar; }
    }

    private AudioSource _sniperSound;

    private AudioSource _BlackMouthSound;

    /// <summary>
    /// Handle to the latest SoundLoop run, so that UnitDies can stop the chain.
    /// </summary>
    private Coroutine _audioSoundsLoop;

    #region Collider

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0)
            return;

        UnitControl controller = coll.GetComponent<UnitControl>();
        if (controller == null)
            controller = coll.GetComponentInParent<UnitControl>();

        UnitHitedBy(controller);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
            return;

        UnitControl controller = coll.gameObject.GetComponent<UnitControl>();
        if (controller == null)
            controller = coll.GetComponentInParent<UnitControl>();
        // Contact with a unit in stone mode is ignored while checkSpeed() holds. Any other contact
        // goes to UnitHitedBy on every physics step it lasts.
        if (controller && (controller.StoneModeActive) && (checkSpeed()))
            return;

        UnitHitedBy(controller);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("BlackMouthDie"));
    }

    #endregion

    protected override void InitializeControl()
    {
        transform.Translate(UnityEngine.Vector3.forward * (UnityEngine.Random.Range(-0.01f, 0.01f)));

        UnitName = "Sniper";

        ThisUnitType = UnitType.Sniper;

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Sniper);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Sniper);

        _sniperStats = (SniperStats) Stats;
        moveSpeedModifier = _sniperStats.speed;

        UnitParent = gameObject.transform.parent.gameObject;

        UnitDamage = _sniperStats.damage;

        Health = _sniperStats.Heals;
        HealsBar.Initialization((int) Health);
        // Captured before any flip, so RotateHealth can restore the unmirrored position later.
        healsBarRegularPosition = HealsBar.transform.localPosition;

        moveSpeed *= moveSpeedModifier;

        EnemyType = global::EnemyType.MiniBoss;

        // Starting at an end index lets GetNewAttackPoint step inward from the spawn side.
        _waypoints = waypoint.GetSniperPoints();
        if (SpawnFromLeft)
        {
            currentAttackPoint = 0;
        }
        else
        {
            currentAttackPoint = _waypoints.Count - 1;
        }

        GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.Sniper);
        AliveTk2DAnimator.Play("walk");
        StartMoveOnGround();
        StartCoroutine(PlaySound());
    }

    /// <summary>
    /// Candidates are up to two steps either way, but the checks keep every candidate within [1,
    /// Count-2], so the end indexes are only ever starting points. Example with 8 waypoints: point
    /// 0 gives {1, 2}, point 7 gives {6, 5}, and point 3 gives {2, 1, 4, 5}. All weights are 1, and
    /// the candidate indexes are passed as the value array.
    /// </summary>
    public int GetNewAttackPoint(int point)
    {
        List<int> indexes = new List<int>();

        if (point > 1)
        {
            indexes.Add(point - 1);
        }

        if (point > 2)
        {
            indexes.Add(point - 2);
        }

        if (point < _waypoints.Count - 2)
        {
            indexes.Add(point + 1);
        }

        if (point < _waypoints.Count - 3)
        {
            indexes.Add(point + 2);
        }

        int[] weightsArr = indexes.ToArray();

        float[] chancesArr = new float[weightsArr.Length];

        for (int i = 0; i < chancesArr.Length; i++)
        {
            chancesArr[i] = 1f;
        }
        return PlayerData.ReturnRandomByWeight(weightsArr, chancesArr);
    }

    /// <summary>
    /// The music starts after 0.1 s. SoundLoop then checks it every 0.5 s and restarts the clip if
    /// it has stopped.
    /// </summary>
    private IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.1f);
        _BlackMouthSound = SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("BlackMouthmusic"));
        _audioSoundsLoop = StartCoroutine(SoundLoop());
    }

    private IEnumerator SoundLoop()
    {
        yield return new WaitForSeconds(0.5f);
        if (_BlackMouthSound != null)
        {
            if (!_BlackMouthSound.isPlaying)
            {
                _BlackMouthSound =
                    SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("BlackMouthmusic"));
            }
        }

        // Each run ends after starting its successor, so only the newest handle is ever live.
        // Stopping that handle ends the chain.
        _audioSoundsLoop = StartCoroutine(SoundLoop());
    }

    /// <summary>
    /// The flip argument inverts the spawn side. When the resulting side is right, the bar moves to
    /// the inverted position and is rotated 180° about Y. Otherwise it is restored to the regular
    /// position and rotation.
    /// </summary>
    private void RotateHealth(bool flip = false)
    {
        bool spawnfromleftAfterFlip = SpawnFromLeft;
        if (flip)
        {
            spawnfromleftAfterFlip = !spawnfromleftAfterFlip;
        }

        if (!spawnfromleftAfterFlip)
        {
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localEulerAngles = new UnityEngine.Vector3(0f, 180f, 0f);
        }
        else
        {
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localEulerAngles = UnityEngine.Vector3.zero;
        }
    }

    private void StartMoveOnGround()
    {
        nextAttackPoint = GetNewAttackPoint(currentAttackPoint);

        // From here on, SpawnFromLeft means "moving toward higher indexes". Death visuals and shot
        // sides read it that way.
        SpawnFromLeft = currentAttackPoint < nextAttackPoint;

        transform.localScale = new UnityEngine.Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        RotateHealth(false);

        // The path includes both endpoints in walking order. For example, 3 to 5 gives points 3,
        // 4, 5, and 5 to 3 gives 5, 4, 3.
        List<UnityEngine.Vector3> myPath = new List<UnityEngine.Vector3>();
        if (SpawnFromLeft)
        {
            for (int i = currentAttackPoint; i < nextAttackPoint + 1; i++)
            {
                myPath.Add(_waypoints[i]);
            }
        }
        else
        {
            for (int i = currentAttackPoint; i > nextAttackPoint - 1; i--)
            {
                myPath.Add(_waypoints[i]);
            }
        }

        // Snapping to the first point keeps the tween from starting at a stale position.
        UnitParent.transform.localPosition = myPath[0];

        // Because the tween is speed-based, moveSpeed is in units per second rather than a
        // duration. SetLookAt turns the parent along the path.
        UnitParent.transform
            .DOLocalPath(myPath.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased(true)
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete(PhaseFinished);
    }

    private void PhaseFinished()
    {
        // A dead sniper stops the walk-and-shoot loop here.
        if (Health <= 0) return;

        currentAttackPoint = nextAttackPoint;

        // если конец слева, а мы на правой стороне, разворачиваем
        if ((currentAttackPoint < _waypoints.Count / 2) != SpawnFromLeft)
        {
            transform.localScale = new UnityEngine.Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y,
                transform.localScale.z);
            RotateHealth(true);
        }

        AnimateShoot();
    }

    void OnDestroy()
    {
        if (GameController != null)
        {
        }
    }

    public override void start_death_sequence()
    {
        // This is Unity's overloaded check, so a destroyed object skips the rest.
        if (!gameObject) return;

        base.start_death_sequence();

        // Resets the Y rotation the path tween may have set. The dead state for the current facing
        // then takes over, and ParentOfdetails points at it.
        UnitParent.transform.eulerAngles = new UnityEngine.Vector3(UnitParent.transform.rotation.eulerAngles.x, 0,
            UnitParent.transform.rotation.eulerAngles.z);
        if (SpawnFromLeft)
        {
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
        }
        else
        {
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
        }

        EnemyStateLife.SetActive(false);
        GameController.StartBossNarrative(Boss.Sniper, 3);
    }

    protected void AnimateShoot()
    {
        AliveTk2DAnimator.Play("attack");
        // The captured side flips when ShootRangeIn reports false for this x position. That choice
        // sets which hit reaction the Goopalo plays.
        bool inverse = SpawnFromLeft;
        AliveTk2DAnimator.AnimationEventTriggered =
            delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
            {
                // Clearing the handler first makes the shot land only once per attack animation.
                AliveTk2DAnimator.AnimationEventTriggered = null;
                if (!GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x))
                {
                    inverse = !inverse;
                }
                SoundManager.PlaySFX("TankShot");
                GameController.GoopGetDamage(UnitDamage,
                    inverse ? HitReactionType.eDamageShotAtRight : HitReactionType.eDamageShotAtLeft);
            };
        AliveTk2DAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            AliveTk2DAnimator.Play("walk");
            // Resuming the walk here is what continues the patrol loop after each shot.
            StartMoveOnGround();
        };
    }

    /// <summary>
    /// Applies damage through GetDamage, which also updates the bar. The kill steps run only on the
    /// hit that brings health to zero or below. Earlier hits only play the hit sound.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0)
            return;

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

        if (Health > 0)
            return;

        HealsBar.HideHeals();
        DeadAnim();
        base.UnitClicked();

        PushDown(ClickForceMultiplier);
    }

    void DeadAnim()
    {
        if (SpawnFromLeft)
            Exploude(_brokenParts);
        else
            Exploude(_brokenPartsFlipped);
    }

    /// <summary>
    /// Disables the collider and activates the first part's parent. Each part then becomes dynamic,
    /// is moved under NotAUnits so it outlives the sniper, gets a timed destroy, and is put on the
    /// UnderGround layer.
    /// </summary>
    void Exploude(GameObject[] Parts)
    {
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        if (Parts.Length > 0)
        {
            Parts[0].transform.parent.gameObject.SetActive(true);

            for (int i = 0; i < Parts.Length; i++)
            {
                Rigidbody2D RB = Parts[i].GetComponent<Rigidbody2D>();
                RB.isKinematic = false;
                Parts[i].transform.parent = GameController.NotAUnits;
                Parts[i].AddComponent<DestroyByTime>();
                Parts[i].layer = LayerMask.NameToLayer("UnderGround");
            }
        }
    }

    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    /// <summary>
    /// Deals 1 damage whether or not the Fury booster is active. On the killing swipe it counts the
    /// kill and any combo, then runs the death sequence and UnitDies directly.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
            return;

        int swipeDamage = GameController.BoosterFuryActivated ? 1 : 1;

        GetDamage(swipeDamage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));

        if (Health > 0)
            return;

        HealsBar.HideHeals();
        GameController.Killed++;
        if (isSecondary)
            GameController.KilledWithCombo++;
        DeadAnim();
        start_death_sequence();
        UnitDies();

        PushDown(ClickForceMultiplier);
    }

    /// <summary>
    /// Stopping the loop prevents SoundLoop from restarting the music over the death sound.
    /// </summary>
    protected override void UnitDies()
    {
        base.UnitDies();
        if (_audioSoundsLoop != null)
        {
            StopCoroutine(_audioSoundsLoop);
        }

        _BlackMouthSound = SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("BlackMouthDie"));
    }

    public void Shake()
    {
        if (Health <= 0) return;
        // The punch moves only the alive animator's transform, so the walk path tween on the
        // parent is unaffected.
        AliveTk2DAnimator.transform.DOPunchPosition(new UnityEngine.Vector3(0, 0.3f, 0),0.3f,10,1,false);
    }

    public override void OnDestraction()
    {
        // Destroys only this object, not UnitParent.
        Destroy(gameObject);
    }
}
