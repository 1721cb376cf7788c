/*
 * Runs a mini-boss ground enemy that rides back and forth along ground waypoint paths, attacks the
 * goop on contact, and bursts into physics-driven parts when its health runs out.
 * InitializeControl reads BikerStats, sets up the health bar, starts the sound coroutines and the
 * first path tween. Each finished path flips SpawnFromLeft and starts the opposite path.
 * SpawnFromLeft is the shared switch that picks the path, the health bar's orientation, the dead
 * sprite state and which explosion set plays. Clicks and swipes both go through GetDamage. The
 * death steps run only once Health reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class Biker : UnitControl
{
    /// <summary>
    /// Explosion animator used when the biker came from the left. On death it is moved under
    /// UnitParent's parent and destroyed when its animation completes.
    /// </summary>
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnim;
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnimFlipped;
    private Tween _tween;
    private BikerStats _bikerStats;
    public Transform explodingPoint;
    /// <summary>
    /// Parts launched by Exploude. Their shared parent is activated through element 0, so the array
    /// needs at least one entry.
    /// </summary>
    [SerializeField] private GameObject[] _brokenParts;
    [SerializeField] private GameObject[] _brokenPartsFlipped;
    /// <summary>
    /// The prefab's local bar position, captured in InitializeControl and restored whenever the
    /// biker rides left to right.
    /// </summary>
    private Vector3 healsBarRegularPosition;
    [SerializeField] private HealsBar _healsBar;
    public HealsBar HealsBar => _healsBar;
    private AudioSource _bikeSound;
    private AudioSource _BlackMouthSound;
    private Coroutine _audioSoundsLoop;
    private bool _isFirst = true;

    /// <summary>
    /// Contacts count only while alive. The UnitControl is looked up on the collider and then on
    /// its parents, and it may still be null when passed on.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health > 0)
        {
            UnitControl unit = coll.GetComponent<UnitControl>();
            if (unit == null)
                unit = coll.GetComponentInParent<UnitControl>();
            CheckGoopaloHit(coll);
            UnitHitedBy(unit);
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
        {
            return;
        }

        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
            unit = coll.GetComponentInParent<UnitControl>();
        // A stone-mode unit that passes checkSpeed() is ignored for this frame rather than hitting
        // the biker.
        if (unit != null && unit.StoneModeActive)
        {
            if (checkSpeed())
            {
                return;
            }
        }

        UnitHitedBy(unit);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("BlackMouthDie"));
    }

    List<Vector3> _waypoints = new List<Vector3>();
    /// <summary>
    /// Attack reach in world units, scaled per side in AnimateShoot.
    /// </summary>
    float _hitDistance = 2.5f;

    /// <summary>
    /// Bar position used while riding right to left, paired with a 180° Y rotation so the bar is
    /// not mirrored.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(2.62f, 5.07f, 0f);

    protected override void InitializeControl()
    {
        // Offsets z by up to ±0.01 so overlapping units don't sit at exactly the same depth.
        transform.Translate(Vector3.forward * Random.Range(-.01f, .01f));
        UnitName = "Biker";
        ThisUnitType = UnitType.Biker;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Biker);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Biker);
        // Stats must actually be a BikerStats, or this cast throws InvalidCastException.
        _bikerStats = (BikerStats) Stats;
        moveSpeedModifier = _bikerStats.speed;
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _bikerStats.damage;
        Health = _bikerStats.Heals;
        HealsBar.Initialization((int) Health);
        // Must run before StartMoveOnGround, because RotateHealth overwrites the bar's local
        // position.
        healsBarRegularPosition = HealsBar.transform.localPosition;
        // The path tween is speed-based, so this product is world units per second along the path.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.MiniBoss;
        GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.Biker);
        AliveTk2DAnimator.Play("walk");
        StartCoroutine(PlaySound());
        StartMoveOnGround();
    }

    /// <summary>
    /// Waits 0.1 s, then starts the looping engine sound on the live state, the music, and the
    /// music watchdog.
    /// </summary>
    private IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.1f);
        _bikeSound =
            SoundManager.PlaySFXLoop(EnemyStateLife, "Biker_run", true);
        _BlackMouthSound = SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("BlackMouthmusic"));
        _audioSoundsLoop = StartCoroutine(SoundLoop());
    }

    /// <summary>
    /// Every 0.5 s, restarts the music if it stopped. It then starts a fresh copy of itself and
    /// stores that handle, so UnitDies always stops the newest one.
    /// </summary>
    IEnumerator SoundLoop()
    {
        yield return new WaitForSeconds(0.5f);
        if (_BlackMouthSound != null)
        {
            if (!_BlackMouthSound.isPlaying)
            {
                _BlackMouthSound = SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("BlackMouthmusic"));
            }
        }
        _audioSoundsLoop = StartCoroutine(SoundLoop());
    }

    /// <summary>
    /// Chooses one of four ground lines from the spawn side (SpawnFromLeft) and height (SpawnUper).
    /// </summary>
    private List<Vector3> MovePath()
    {
        if (SpawnFromLeft)
        {
            if (SpawnUper)
            {
                return waypoint.GetLeftUpGroundLineRespToEnd();
            }
            else
            {
                return waypoint.GetLeftMiddleGroundLineRespToEnd();
            }
        }
        else
        {
            if (SpawnUper)
            {
                return waypoint.GetRightUpGroundLineRespToEnd();
            }
            else
            {
                return waypoint.GetRightMiddleGroundLineRespToEnd();
            }
        }
    }

    void RotateHealth()
    {
        if (!SpawnFromLeft)
        {
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        else
        {
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localEulerAngles = Vector3.zero;
        }
    }

    private void StartMoveOnGround()
    {
        RotateHealth();

        _waypoints = MovePath();
        // Snaps to the path's first point so the tween starts there; the path must not be empty.
        UnitParent.transform.localPosition = _waypoints[0];

        // CatmullRom speed-based tween. SetLookAt(0.1f) turns the unit toward a point 10% further
        // along the path, and OnComplete chains the next pass.
        UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom,
                                         PathMode.Sidescroller2D, 10, Color.green)
                  .SetEase(Ease.Linear).SetSpeedBased().SetLookAt(.1f)
                  .OnComplete(PhaseFinished);
    }

    /// <summary>
    /// Stops the ride once dead; otherwise it reverses direction and starts the mirrored path.
    /// </summary>
    private void PhaseFinished()
    {
        if (Health <= 0)
        {
            return;
        }

        SpawnFromLeft = !SpawnFromLeft;
        StartMoveOnGround();
    }

    bool _isAttacking = false;

    /// <summary>
    /// The _isAttacking guard stops repeated goop contacts from restarting the attack mid-swing.
    /// </summary>
    public void CheckGoopaloHit(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("GoopaloBody") && !_isAttacking)
        {
            AnimateShoot();
        }
    }

    void OnDestroy()
    {
        if (GameController != null)
        {
        }
    }

    public override void start_death_sequence()
    {
        // Unity's overloaded bool check, so this is skipped once the GameObject has been
        // destroyed.
        if (!gameObject) return;
        base.start_death_sequence();
        // Clears the Y rotation left by the path look-at, so the dead sprite shows unrotated; the
        // flipped dead state supplies the mirror.
        UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0,
                                                       UnitParent.transform.rotation.eulerAngles.z);
        if (SpawnFromLeft)
        {
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
        } else
        {
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
        }

        EnemyStateLife.SetActive(false);
        GameController.StartBossNarrative(Boss.Biker, 3f);
    }

    /// <summary>
    /// Damage lands on the attack animation's event, not at once. Both handlers clear themselves,
    /// so each fires once per swing. The far side's reach is halved: from the left, left reach is
    /// 2.5 and right is 1.25. With distLeft 2.0 and distRight 3.0, 2.0 &lt; 2.5 gives
    /// BottomLeftSmall. With distLeft 3.0 and distRight 1.0, 1.0 &lt; 1.25 gives BottomRightSmall.
    /// </summary>
    protected void AnimateShoot()
    {
        float hitRangeModificatorLeft = 1f;
        float hitRangeModificatorRight = 1f;
        AliveTk2DAnimator.Play("attack");
        if (SpawnFromLeft)
        {
            hitRangeModificatorRight = .5f;
        }
        else
        {
            hitRangeModificatorLeft = .5f;
        }

        _isAttacking = true;
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            AliveTk2DAnimator.AnimationEventTriggered = null;
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("SwordsmanAttack"));
            float distLeft = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
            float distRight =
                Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
            if (distLeft < distRight && distLeft < _hitDistance * hitRangeModificatorLeft)
            {
                GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall);
            }
            else
            {
                if (distRight < _hitDistance * hitRangeModificatorRight)
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall);
                }
            }
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            AliveTk2DAnimator.Play("walk");
            _isAttacking = false;
        };
    }

    /// <summary>
    /// Applies click damage. Only the hit that brings Health to zero or below runs the death steps:
    /// hide the bar, explode, the base click handling, then the push.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0)
        {
            return;
        }

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        if (Health > 0)
        {
            return;
        }

        HealsBar.HideHeals(0f);
        DeadAnim();
        base.UnitClicked();
        Push(ClickForceMultiplier);
    }

    /// <summary>
    /// Impulse pointing from explodingPoint through the biker, tripled; power 2 gives an impulse of
    /// magnitude 6.
    /// </summary>
    void Push(float power)
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.AddForce((transform.position - explodingPoint.position).normalized * power * 3, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Plays the explosion set matching the facing. The animator is reparented so it outlives the
    /// biker and removes itself when done.
    /// </summary>
    void DeadAnim()
    {
        if (SpawnFromLeft)
        {
            Exploude(_brokenParts);
            DeadExplodeAnim.Play("explosion_02");
            DeadExplodeAnim.AnimationCompleted = (a, b) =>
            {
                Destroy(DeadExplodeAnim.gameObject);
            };
            DeadExplodeAnim.transform.parent = UnitParent.transform.parent;
        } else
        {
            Exploude(_brokenPartsFlipped);
            DeadExplodeAnimFlipped.Play("explosion_02");
            DeadExplodeAnimFlipped.transform.parent = UnitParent.transform.parent;
            DeadExplodeAnimFlipped.AnimationCompleted = (a, b) =>
            {
                Destroy(DeadExplodeAnimFlipped.gameObject);
            };
        }
    }

    /// <summary>
    /// Stops the newest music loop instance before playing the death sting, so the loop cannot
    /// restart the music.
    /// </summary>
    protected override void UnitDies()
    {
        base.UnitDies();
        StopCoroutine(_audioSoundsLoop);
        _audioSoundsLoop = null;
        _BlackMouthSound = SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("BlackMouthDie"));
    }

    /// <summary>
    /// Disables the body collider and shows the parts' container. Each part is made dynamic,
    /// cleared of motion, and given an impulse of 5 away from explodingPoint. It is moved under
    /// NotAUnits so it survives the biker, given a DestroyByTime and put on the UnderGround layer.
    /// </summary>
    void Exploude(GameObject[] Parts)
    {
        GetComponent<CircleCollider2D>().enabled = false;
        Parts[0].transform.parent.gameObject.SetActive(true);

        float forceStrange = 5f;
        for (int i = 0; i < Parts.Length; i++)
        {
            Rigidbody2D rb = Parts[i].GetComponent<Rigidbody2D>();
            rb.isKinematic = false;
            rb.velocity = Vector3.zero;
            rb.angularVelocity = 0;
            rb.AddForce((Parts[i].transform.position - explodingPoint.position).normalized * forceStrange,
                        ForceMode2D.Impulse);

            Parts[i].transform.parent = GameController.NotAUnits;
            Parts[i].AddComponent<DestroyByTime>();
            Parts[i].layer = LayerMask.NameToLayer("UnderGround");
        }
    }


    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    /// <summary>
    /// Each swipe deals 1. The killing swipe counts a kill, plus a combo kill when secondary, then
    /// runs the death sequence, explosion, UnitDies and the push, in that order.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
        {
            return;
        }

        int damage = GameController.BoosterFuryActivated ? 1 : 1;
        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
        if (Health > 0)
        {
            return;
        }

        HealsBar.HideHeals(0f);
        GameController.Killed++;
        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }

        start_death_sequence();
        DeadAnim();
        UnitDies();
        Push(ClickForceMultiplier);
    }

    public void Shake()
    {
        if (Health <= 0)
        {
            return;
        }

        // Punches the sprite 0.3 up over 0.3 s with 10 vibrations and full elasticity; ignored
        // once dead.
        AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0f, 0.3f, 0f), 0.3f, 10, 1.0f, false);
    }

    public override void OnDestraction()
    {
        Destroy(gameObject);
    }
}
