/*
 * A mini-boss enemy flies a repeating spline path, drops bombs on the player during part of each
 * loop, and falls and then explodes once its health runs out. InitializeControl fills a four-slot
 * history of path point indices, builds a path from it through waypoint, and starts a DOTween path
 * on the parent object. Each time the tween reaches waypoint index 2, WaypointChanged starts a
 * burst of shots, adds a new random point and restarts the tween. Clicks, swipes, collisions and
 * nuclear events lower Health through GetDamage. A killing swipe calls start_death_sequence, which
 * makes the body fall as a trigger. After one second of falling, touching ground, a unit or a tap
 * calls DestroyZeppelin.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Zeppelin : UnitControl
{
    /// <summary>
    /// The values serve as path point indices, with Start = 4 and corners 0 to 3. Third = 2 is also
    /// compared with the tween's waypoint index in WaypointChanged.
    /// </summary>
    private enum ShootPoint
    {
        First,
        Second,
        Third,
        Fourth,
        Start
    }

    [SerializeField] private tk2dSpriteAnimator DeadFireAnim;
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnim;

    [SerializeField] private tk2dSpriteAnimator DeadFireAnimFlipped;
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnimFlipped;


    private Vector2 fallingMovementDirection;
    private Vector3 local_scale;
    private Vector2 _attackDelayRange;
    private ZeppelinStats zeppelinStats;
    private bool AlreadySwiped;

    [SerializeField] private HealsBar healsBar;

    private int _currentShoots;
    private Coroutine _shootingRoutine;
    public GameObject fallingFire;

    /// <summary>
    /// Holds the last four chosen path points, oldest first. GetPath reads all four slots, and each
    /// push drops the oldest.
    /// </summary>
    private int[] pathPoints = new int[4];
    private bool isFalling;
    private bool isTouchable;


    [SerializeField] private GameObject[] _brokenParts;
    [SerializeField] private GameObject[] _brokenPartsFlipped;
    [SerializeField] private Transform _explodePoint;
    private List<Vector3> _currentPath = new List<Vector3>();

    /// <summary>
    /// Picks a corner from 0 to 3 that differs from the last two entries. For example, with history
    /// [4,4,1,3] only 0 or 2 can come out. At most two of the four values are excluded, so the loop
    /// always ends.
    /// </summary>
    private void PushNewRandomPoint()
    {
        int lastPoint = pathPoints[pathPoints.Length - 1];
        int randomPoint = lastPoint;

        while (randomPoint == lastPoint || randomPoint == pathPoints[pathPoints.Length - 2])
        {
            randomPoint = UnityEngine.Random.Range(0, 4);
        }

        PushNewPathPoint(randomPoint);
    }

    /// <summary>
    /// Shifts every entry one slot left and writes the new index into the last slot.
    /// </summary>
    private void PushNewPathPoint(int pointIndex)
    {
        for (int i = 0; i < pathPoints.Length - 1; i++)
        {
            pathPoints[i] = pathPoints[i + 1];
        }

        pathPoints[pathPoints.Length - 1] = pointIndex;
    }

    protected override void InitializeControl()
    {
        // Marks the slots as empty before the seed pushes below.
        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = -1;
        }

        // Gives each instance a slightly different depth and a horizontal jitter of up to one
        // unit.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * UnityEngine.Random.Range(-1.0f, 1.0f));
        UnitName = "Zeppelin";
        ThisUnitType = UnitType.Zeppelin;
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // The path tweens and the falling motion move this parent, not the zeppelin's own
        // transform.
        UnitParent = this.gameObject.transform.parent.gameObject;
        zeppelinStats = (ZeppelinStats)Stats;
        Health = zeppelinStats.Heals;
        healsBar.Initialization((int)Health);

        // A unit spawned on the right is mirrored by a 180 degree turn, and its health bar, fire
        // and dead animations are placed to match.
        if (!SpawnFromLeft)
        {
            healsBar.transform.localPosition = new Vector3(1.86f, -1.59f, 0);
            healsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
            gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
            fallingFire.transform.localScale = new Vector3(1, 1, -1);
            DeadClickAnim.transform.localPosition += Vector3.forward * .02f;
            DeadExplodeAnim.transform.localPosition -= Vector3.forward * .02f;
        }

        moveSpeedModifier = zeppelinStats.speed;
        UnitDamage = zeppelinStats.damage;
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Zeppelin);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Zeppelin);
        _attackDelayRange = zeppelinStats.AttackDelayRange;

        // Scales the base speed by the stats value before the first tween uses it.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.MiniBoss;
        // Unsubscribed both in start_death_sequence and in OnDestroy.
        GameController.OnNuclearUse += UnitClicked;

        // Seeding trace: [-1,-1,-1,-1] becomes [-1,-1,-1,4], then [-1,-1,4,4], then [-1,4,4,a],
        // then [4,4,a,b] with b different from a. GetPath needs this full history to build the
        // first path.
        PushNewPathPoint((int)ShootPoint.Start);
        PushNewPathPoint((int)ShootPoint.Start);
        PushNewRandomPoint();
        PushNewRandomPoint();

        StartMoving(GetPath());

        if (UnitIsMagic == true)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
        // The tutorial command runs only while the stored key is absent, so it shows once.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("ZeppelinTutorial"))
        {
            CommandInvoker _commandInvoker = new CommandInvoker();
            TutorialReceiver _tutorialReceiver = FindObjectOfType<TutorialReceiver>();
            ICommand _command = new ZeppelinTutorialCmd(_tutorialReceiver);
            _commandInvoker.SetCommand(_command);
            _commandInvoker.Run();


            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("ZeppelinTutorial", true);

        }
    }

    /// <summary>
    /// Each frame, the direction is drawn toward straight down (0,-1) by a tiny lerp factor of 0.02
    /// times deltaTime. The step is scaled by timeScale rather than deltaTime, so it is a per-frame
    /// distance. The wreck becomes touchable one second after the fall starts.
    /// </summary>
    private IEnumerator FallingMovement()
    {
        float timeUntilTouchable = 1;

        while (isFalling)
        {
            yield return null;

            if (timeUntilTouchable > 0)
            {
                timeUntilTouchable -= Time.deltaTime;

                if (timeUntilTouchable <= 0)
                {
                    isTouchable = true;
                }
            }

            fallingMovementDirection = new Vector2(Mathf.Lerp(fallingMovementDirection.x, 0, 0.02f * Time.deltaTime),
                Mathf.Lerp(fallingMovementDirection.y, -1, 0.02f * Time.deltaTime));
            UnitParent.transform.Translate(new Vector3(fallingMovementDirection.x * Time.timeScale,
                fallingMovementDirection.y * Time.timeScale, 0));
        }
    }


    /// <summary>
    /// While alive, any trigger contact counts as a hit of strength 4, even when no UnitControl is
    /// found. While falling and touchable, ground or any unit destroys the wreck. The exception is
    /// a stone-mode unit when checkSpeed returns true.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health > 0)
        {
            UnitControl enemy = coll.gameObject.GetComponent<UnitControl>();
            if (enemy == null)
            {
                enemy = coll.GetComponentInParent<UnitControl>();
            }

            UnitHitedBy(enemy, 4);
        }
        else if (isTouchable)
        {
            if (coll.gameObject.tag == "Ground")
            {
                DestroyZeppelin();
            }
            else
            {
                UnitControl enemy = coll.gameObject.GetComponent<UnitControl>();
                if (enemy != null)
                {
                    if (enemy.StoneModeActive && checkSpeed() == true) return;

                    DestroyZeppelin();
                }
            }
        }
    }

    /// <summary>
    /// Unity runs this message as a coroutine. AlreadySwiped, which is shared with
    /// OnCollisionStay2D, limits contact hits to one per 0.1 seconds.
    /// </summary>
    private IEnumerator OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0 || AlreadySwiped) yield break;

        UnitControl enemy = coll.gameObject.GetComponent<UnitControl>();
        if (enemy == null)
        {
            enemy = coll.GetComponentInParent<UnitControl>();
        }

        if (enemy != null)
        {
            if (enemy.StoneModeActive && checkSpeed() == true) yield break;

            UnitHitedBy(enemy);
        }

        AlreadySwiped = true;
        yield return new WaitForSeconds(0.1f);
        AlreadySwiped = false;
    }

    private IEnumerator OnCollisionStay2D(Collision2D collision)
    {
        if (Health <= 0 || AlreadySwiped) yield break;

        UnitControl enemy = collision.gameObject.GetComponent<UnitControl>();
        if (enemy == null)
        {
            enemy = collision.gameObject.GetComponentInParent<UnitControl>();
        }

        if (enemy != null)
        {
            if (enemy.StoneModeActive && checkSpeed() == true) yield break;

            UnitHitedBy(enemy);
        }

        AlreadySwiped = true;
        yield return new WaitForSeconds(0.1f);
        AlreadySwiped = false;
    }

    /// <summary>
    /// Ends the fall and disables the collider so no further contacts arrive. It then shows the
    /// dead state that matches the spawn side.
    /// </summary>
    private void DestroyZeppelin()
    {
        isFalling = false;
        isTouchable = false;
        fallingFire.SetActive(false);
        DeadAnim();
        GetComponent<PolygonCollider2D>().enabled = false;

        if (!SpawnFromLeft)
        {
            EnemyStateDeadFlipped.SetActive(true);

        }
        else
        {
            EnemyStateDead.SetActive(true);

        }
        stop_kinematics();

        EnemyStateLife.SetActive(false);

    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    /// <summary>
    /// Left and right spawns use separate path sets from waypoint, both built from the four-slot
    /// history.
    /// </summary>
    private List<Vector3> GetPath()
    {
        List<Vector3> path = new List<Vector3>();

        if (SpawnFromLeft)
        {
            path = waypoint.GetZeppelinLeftPath(pathPoints);
        }
        else
        {
            path = waypoint.GetZeppelinRightPath(pathPoints);
        }

        return path;
    }

    /// <summary>
    /// Only tween waypoint index 2 matters. The float Range is inclusive, so stats of (2,4) give 2
    /// or 3 almost always and 4 only on an exact hit. Any burst still running is stopped first. The
    /// tween is then killed and rebuilt from the shifted history, so a path never plays to its end.
    /// </summary>
    private void WaypointChanged(int waypointIndex)
    {
        if (waypointIndex == (int)ShootPoint.Third)
        {
            _currentShoots = (int)UnityEngine.Random.Range(zeppelinStats.ShootsAtPosition.x, zeppelinStats.ShootsAtPosition.y);
            if (_shootingRoutine != null)
            {
                StopCoroutine(_shootingRoutine);
                _shootingRoutine = null;
            }
            if (isNeedToAtackGoopalo)
            {
                _shootingRoutine = StartCoroutine(StartShotingByDellay());
            }
            UnitParent.transform.DOKill();
            PushNewRandomPoint();
            StartMoving(GetPath());
        }
    }

    /// <summary>
    /// Snaps the parent to the first point, then plays a speed-based Catmull-Rom path from waypoint
    /// 1. The path must have at least two points.
    /// </summary>
    void StartMoving(List<Vector3> path)
    {
        UnitParent.transform.localPosition = path[0];
        UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased().SetEase(Ease.Linear).OnWaypointChange((waypointIndex) => { WaypointChanged(waypointIndex); }).GotoWaypoint(1, true);
    }

    /// <summary>
    /// Each shot waits a random delay, waits out any freeze, then plays the fire animation and
    /// waits for it to finish. Death ends the burst before the next shot.
    /// </summary>
    private IEnumerator StartShotingByDellay()
    {
        for (int i = _currentShoots; i > 0; i--)
        {
            if (Health <= 0)
            {
                yield break;
            }

            bool shootComplite = false;
            float delay = UnityEngine.Random.Range(_attackDelayRange.x, _attackDelayRange.y);
            yield return new WaitForSeconds(delay);

            while (isFreez)
            {
                yield return new WaitUntil(() => !isFreez);
            }

            AnimateShoot(() => { shootComplite = true; });
            yield return new WaitUntil(() => shootComplite);
            AliveTk2DAnimator.Play("ZeppelinRun");
        }
    }

    /// <summary>
    /// When the unit is already dead, the callback still runs so the caller's WaitUntil cannot
    /// hang. Both animator handlers clear themselves, so each fires once per shot.
    /// </summary>
    protected void AnimateShoot(Action OnComplite = null)
    {
        if (Health <= 0)
        {
            OnComplite?.Invoke();
            return;
        }

        AliveTk2DAnimator.Play("ZeppelinFire");
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            AliveTk2DAnimator.AnimationEventTriggered = null;
            // Damage and sound apply only when the animation event fires while the zeppelin is
            // within shooting range. The hit reaction side follows the spawn side.
            if (GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x))
            {
                SoundManager.PlaySFX("Bomb");
                if (SpawnFromLeft)
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftBig, false);
                }
                else
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightBig, false);
                }
            }
        };

        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            OnComplite?.Invoke();
        };
    }

    /// <summary>
    /// Turns on the shared parent of the parts. Each part is launched upward with an impulse of 25
    /// and moved out from under UnitParent so it falls on its own. Each part is later destroyed and
    /// switched to the UnderGround layer after 2.
    /// </summary>
    private void ExploudeTank(GameObject[] Parts)
    {
        GetComponent<PolygonCollider2D>().enabled = false;

        if (Parts.Length > 0)
        {
            Parts[0].transform.parent.gameObject.SetActive(true);

            float force = 25f;
            for (int i = 0; i < Parts.Length; i++)
            {
                Rigidbody2D rb = Parts[i].GetComponent<Rigidbody2D>();

                rb.isKinematic = false;
                rb.velocity = Vector3.zero;
                rb.angularVelocity = 0f;

                rb.AddForce(Vector3.up * force, ForceMode2D.Impulse);
                Parts[i].transform.parent = UnitParent.transform.parent;
                Parts[i].AddComponent<DestroyByTime>();

                Parts[i].AddComponent<ChangeLayerByTime>().ChangeLayerAfter(2, LayerMask.NameToLayer("UnderGround"));
            }


        }

    }

    private void OnDestroy()
    {
        // Checks GameController for null because it can be missing when the object is destroyed.
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;

        // Keeps the last movement as the starting fall direction, so the wreck drifts on before it
        // turns downward.
        fallingMovementDirection = movementDelta;
        transform.localScale = local_scale;
        stop_movement();
        StopAllDoTweens();
        StartCoroutine(DestroyUnit());
        // As a trigger, the body reports ground and units through OnTriggerEnter2D during the
        // fall.
        GetComponent<PolygonCollider2D>().isTrigger = true;
        isFalling = true;
        fallingFire.SetActive(true);
        StartCoroutine(FallingMovement());
    }

    /// <summary>
    /// Ignored once Health is zero or below, so a dead unit is never damaged twice.
    /// </summary>
    public void GetDamage(int damage)
    {
        if (Health <= 0)
        {
            return;
        }

        Health -= damage;
        healsBar.TakeDamage(damage);
        healsBar.HideHeals(1);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        TouchAnim();
    }

    /// <summary>
    /// A touchable wreck is finished at once. Otherwise the click deals damage, and
    /// base.UnitClicked runs only on the killing blow.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (isTouchable)
        {
            DestroyZeppelin();
            return;
        }

        if (Health <= 0)
        {
            return;
        }

        healsBar.HideHeals(0);
        GetDamage(damage);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        if (Health > 0)
        {
            return;
        }

        base.UnitClicked();
    }

    private void DeadAnim()
    {
        SoundManager.PlaySFX("Bomb");
        DeadExplodeAnim.Play("explosion_02");
        // The explosion destroys its own object when it finishes.
        DeadExplodeAnim.AnimationCompleted = (a, b) =>
        {
            Destroy(DeadExplodeAnim.gameObject);
        };
        // Reparented so the explosion stays in place and does not follow the parent.
        DeadExplodeAnim.transform.parent = UnitParent.transform.parent;
    }

    /// <summary>
    /// A plain click counts as one point of damage.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        if (isTouchable)
        {
            DestroyZeppelin();
            return;
        }

        if (Health <= 0)
        {
            return;
        }

        // A swipe deals 1 damage, or ZeppelinFuryDamage while the fury booster is active.
        int damage = GameController.BoosterFuryActivated
                ? EnemyStats.Instance.ZeppelinFuryDamage
                : 1;
        GetDamage(damage);

        if (Health > 0)
        {
            return;
        }

        healsBar.HideHeals(0);

        // On the killing swipe, kill counters update and a magic unit frees its spawn flag. A
        // secondary swipe counts as a combo kill.
        GameController.Killed++;

        if (UnitIsMagic == true)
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

    public void Shake()
    {
        if (Health > 0)
        {
            // The punch runs only while the unit is alive.
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0f, 0.6f, 0f), 0.3f, 10, 1, false);
            Debug.Log("Shaked");
        }
    }
}
