/*
 * Drives a tank enemy that drives in along a waypoint line to one of two firing positions, fires a
 * number of shots there, then shuttles between the two positions. InitializeControl picks the
 * first position at random and calls ChangeStateTo. That method plays an animation, starts a
 * speed-based DOTween path on the parent object and stores _nextState. Path completion, the end of
 * the idle wait or the last shot each call ChangeStateTo again with the stored state, so callbacks
 * drive the loop. Damage comes from clicks, swipes, the nuclear event and contact with other
 * units. At zero Health, DeadAnim and Exploude play the wreck effects.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

using UnityEngine;

public class HeavyTank : UnitControl
{

    /// <summary>
    /// The plain pair is used when SpawnFromLeft is true and the Flipped pair otherwise; DeadAnim
    /// reparents whichever pair it uses so the effects outlive the tank.
    /// </summary>
    [SerializeField] private tk2dSpriteAnimator DeadFireAnim;
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnim;
    [SerializeField] private tk2dSpriteAnimator DeadFireAnimFlipped;
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnimFlipped;

    #region Private Variables

    private Tween tween;
    /// <summary>
    /// Scale captured at initialization and put back by start_death_sequence before the parts are
    /// thrown.
    /// </summary>
    private Vector3 local_scale;
    /// <summary>
    /// Minimum (x) and maximum (y) seconds drawn with Random.Range for each idle wait and each
    /// pause before a shot.
    /// </summary>
    private Vector2 _attackDelayRange;

    private HeavyTankStats tankStats;
    /// <summary>
    /// Latch held for 0.1 s by the stay handlers, so a lasting contact deals at most one hit per
    /// 0.1 s instead of one per physics step.
    /// </summary>
    private bool AlreadySwiped = false;

    [SerializeField]
    private HealsBar healsBar;

    /// <summary>
    /// The two Start states are the entry drives from the spawn line, Shoting is the stop at a
    /// position, and the ChangePosition states move between the positions.
    /// </summary>
    enum State
    {
        StartMoveToFirstPosition,
        StartMoveToSecondPosition,
        Shoting,
        ChangePositionToFirs,
        ChangePositionToSecond,
    }
    /// <summary>
    /// State entered when the running path, idle wait or shot sequence ends; ChangeStateTo sets it
    /// in the same frame the path starts, before any completion callback can read it.
    /// </summary>
    private State _nextState;
    /// <summary>
    /// Remembers which position the tank last drove to, so Shoting can send it to the opposite one.
    /// </summary>
    private State _currentState;
    #endregion

    #region Protected Variables

    /// <summary>
    /// Shots for the current stop, drawn in Shoting; StartShotingByDellay counts down from it.
    /// </summary>
    private int _currentShoots = 0;
    /// <summary>
    /// Exploude switches on the parent of the first element, so the array needs at least one part.
    /// </summary>
    [SerializeField]
    private GameObject[] _brokenParts;
    [SerializeField]
    private GameObject[] _brokenPartsFlipped;
    [SerializeField]
    private Transform _explodePoint;

    private List<Vector3> _currentPath = new List<Vector3>();
    private float _xNoise;

    #endregion

    #region Overridable Methods

    /// <summary>
    /// Stats must be a HeavyTankStats, or the cast below throws; Health is read from it before the
    /// health bar is sized.
    /// </summary>
    protected override void InitializeControl()
    {
        // Random depth offset between -0.01 and 0.01, so tanks spawned at the same point do not
        // share exactly the same z.
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * Random.Range(0.0f, 0.0f));
        _xNoise = transform.localPosition.x;

        UnitName = "HeavyTank";
		ThisUnitType = UnitType.HeavyTank;
		SoundManager.PlaySFXLoop (EnemyStateLife, "TankIdle");
		local_scale = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z); 

		UnitParent = gameObject.transform.parent.gameObject;
        tankStats = (HeavyTankStats)Stats;

        // The bar is sized with Health truncated to an int.
        Health = tankStats.Heals;
        healsBar.Initialization((int)Health);

        // A tank spawned on the right faces left, so its bar is moved and turned 180 degrees about
        // Y, and the click animation is pushed 0.02 back in z.
        if (!SpawnFromLeft)
        {
            healsBar.transform.localPosition = new Vector3(1f, 4f, 0f);
            healsBar.transform.localEulerAngles = new Vector3(0,180,0);
            DeadClickAnim.transform.localPosition += Vector3.forward * 0.02f;
        }
        moveSpeedModifier = tankStats.speed;
        UnitDamage = tankStats.damage;
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.HeavyTank);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.HeavyTank);

        _attackDelayRange = tankStats.AttackDelayRange;
        // StartMoving uses speed-based tweens, so this is units per second: a moveSpeed of 2 with
        // speed 1.5 gives 3.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.MiniBoss;
        // Removed again in start_death_sequence and in OnDestroy; removing a handler that is no
        // longer attached leaves the event unchanged.
        GameController.OnNuclearUse += UnitClicked;
        // The integer overload excludes the maximum, so rand is 0 or 1 and each starting position
        // has an even chance.
        int rand = Random.Range(0,2);
        StartCoroutine(ChangeStateTo(rand == 0 ? State.StartMoveToFirstPosition : State.StartMoveToSecondPosition));
		if (UnitIsMagic) {
			AliveTk2DAnimator.transform.
			GetComponent<Animation> ().Play ();
		}

		#region Create And Send Tutorial

		// The key is written right after the command runs, so only the first tank seen on this
		// device starts the tutorial.
		if (!ObscuredPrefs.HasKey ("HeavyTankTutorial"))
		{
			CommandInvoker invoker = new CommandInvoker ();

			TutorialReceiver receiver = FindObjectOfType<TutorialReceiver> ();
			ICommand cmd = new HeavyTankTutorialCmd (receiver);

			invoker.SetCommand (cmd);
			invoker.Run ();

			ObscuredPrefs.SetBool ("HeavyTankTutorial", true);
		}

		#endregion Create And Send Tutorial
    }

    #endregion

    #region CollisionVSVeil
    /// <summary>
    /// Looks for UnitControl on the collider's object, then on its parents, and reports the hit
    /// with 4, a value the stay handlers do not pass.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0) return;
        var enemy = coll.gameObject.GetComponent<UnitControl>();
        if (enemy == null)
        {
            enemy = coll.GetComponentInParent<UnitControl>();
        }
		UnitHitedBy(enemy, 4);

    }

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerStay2D as a coroutine. A stone-mode unit that passes
    /// checkSpeed leaves without a hit and without setting the latch; a collider with no
    /// UnitControl still sets it.
    /// </summary>
    IEnumerator OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0 || AlreadySwiped) yield break;

        var enemy = coll.gameObject.GetComponent<UnitControl>();
        if (enemy == null)
        {
            enemy = coll.gameObject.GetComponentInParent<UnitControl>();

        }
        if (enemy != null)
        {
            if (enemy.StoneModeActive && checkSpeed())
            {
                yield break;
            }

            UnitHitedBy(enemy);
        }
        AlreadySwiped = true;
        yield return new WaitForSeconds(0.1f);
        AlreadySwiped = false;

    }

    /// <summary>
    /// Same handling as the trigger version, for solid collisions.
    /// </summary>
    IEnumerator OnCollisionStay2D(Collision2D collision)
    {
        if (Health <= 0 || AlreadySwiped) yield break;
        
        var enemy = collision.gameObject.GetComponent<UnitControl>();
        if (enemy == null)
        {
            enemy = collision.gameObject.GetComponentInParent<UnitControl>();

        }
        if (enemy != null)
        {
            if (enemy.StoneModeActive && checkSpeed())
            {
                yield break;
            }

            UnitHitedBy(enemy);
        }
        AlreadySwiped = true;
        yield return new WaitForSeconds(0.1f);
        AlreadySwiped = false;

    }
    #endregion

    public override void PlayHitSound ()
	{
		SoundManager.PlaySFX (SoundManager.LoadFromGroup ("MetallHit"));
    }

    #region PathTweening
    /// <summary>
    /// Chooses one of four routes by side (SpawnFromLeft) and height (SpawnUper); the other getters
    /// below use the same choice.
    /// </summary>
    private List<Vector3> GetPathToFirstPosition()
    {
        List<Vector3> res = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                res = waypoint.GetLeftUpGroundLineRespToLeftFirst();
            else
                res = waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
        }
        else
        {
            if (SpawnUper)
                res = waypoint.GetRightUpGroundLineRespToRightFirst();
            else
                res = waypoint.GetRightMiddleGroundLineRespToRightFirst();
        }
        return res;
    }

    private List<Vector3> GetPathToSecondPosition()
    {
        List<Vector3> res = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                res = waypoint.GetLeftUpGroundRespToLeftSecond();
            else
                res = waypoint.GetLeftMiddleGroundRespToLeftSecond();
        }
        else
        {
            if (SpawnUper)
                res = waypoint.GetRightUpGroundRespToRightSecond();
            else
                res = waypoint.GetRightMiddleGroundRespToRightSecond();
        }
        return res;
    }

    private List<Vector3> GetPathFromFirstToSecondPosition()
    {
        List<Vector3> res = new List<Vector3>();
        if (SpawnFromLeft)
        {
            if (SpawnUper)
                res = waypoint.GetLeftUpGroundLeftFirstToLeftSecond();
            else
                res = waypoint.GetLeftMiddleGroundLeftFirstToLeftSecond();
        }
        else
        {
            if (SpawnUper)
                res = waypoint.GetRightUpGroundRightFirstToRightSecond();
            else
                res = waypoint.GetRightMiddleGroundRightFirstToRightSecond();
        }
        return res;
    }

    /// <summary>
    /// Reverses the forward route in place, so the tank drives back over the same points.
    /// </summary>
    private List<Vector3> GetPathFromSecondToFirstPosition()
    {
        List<Vector3> res = GetPathFromFirstToSecondPosition();
        res.Reverse();
        return res;
    }

    private void StartMoving(List<Vector3> path)
    {
        // SetSpeedBased turns moveSpeed into a speed, not a duration; Catmull-Rom smooths the
        // points and SetLookAt(0.1f) turns the parent toward the path ahead. On completion the
        // stored _nextState is entered.
        UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().SetLookAt(0.1f).OnComplete(() => {
            StartCoroutine(ChangeStateTo(_nextState));
        });
    }

    private IEnumerator ChangeStateTo(State state)
    {
        if (Health <= 0) yield break;
        switch (state)
        {
            case State.StartMoveToFirstPosition:
                AliveTk2DAnimator.Play("HeavyTank_Run");
                List<Vector3> path = new List<Vector3>(GetPathToFirstPosition());
                // The tween starts where the object stands, so the entry drives snap to the first
                // point; position changes start where the tank stopped.
                UnitParent.transform.localPosition = path[0];

                StartMoving(path);
                _currentState = State.StartMoveToFirstPosition;
                _nextState = State.Shoting;
                break;
            case State.StartMoveToSecondPosition:
                AliveTk2DAnimator.Play("HeavyTank_Run");
                path = new List<Vector3>(GetPathToSecondPosition());
                UnitParent.transform.localPosition = path[0];

                StartMoving(path);
                _currentState = State.StartMoveToSecondPosition;
                _nextState = State.Shoting;
                break;
            case State.Shoting:
                {
                    if (isNeedToAtackGoopalo)
                    {
                        // The float draw is truncated: with x = 2 and y = 4 this gives 2 or 3, and
                        // 4 only when exactly 4 is drawn. A count of zero runs no shot, so no
                        // further state is entered.
                        _currentShoots = (int)Random.Range(tankStats.ShootsAtPosition.x, tankStats.ShootsAtPosition.y);

                        StartCoroutine(StartShotingByDellay());
                        // Arriving by the first-position entry or by ChangePositionToFirs sends
                        // the tank to the second position next; any other arrival sends it back to
                        // the first.
                        _nextState = _currentState.Equals(State.StartMoveToFirstPosition) || _currentState.Equals(State.ChangePositionToFirs) ?
                            State.ChangePositionToSecond : State.ChangePositionToFirs;
                    }
                    else
                    {
                        StartCoroutine(IdleStay());
                        _nextState = _currentState.Equals(State.StartMoveToFirstPosition) || _currentState.Equals(State.ChangePositionToFirs) ?
                            State.ChangePositionToSecond : State.ChangePositionToFirs;
                    }
                }
                break;
            case State.ChangePositionToFirs:
                {
                    path = new List<Vector3>(GetPathFromSecondToFirstPosition());
                    AliveTk2DAnimator.Play("HeavyTank_Back");
                    StartMoving(path);
                    _currentState = State.ChangePositionToFirs;
                    _nextState = State.Shoting;
                    // The body's Y rotation is set one frame after the path tween has started.
                    yield return null;
                    gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
                    break;
                }
            case State.ChangePositionToSecond:
                {
                    AliveTk2DAnimator.Play("HeavyTank_Run");

                    path = new List<Vector3>(GetPathFromFirstToSecondPosition());
                    StartMoving(path);
                    _currentState = State.ChangePositionToSecond;
                    _nextState = State.Shoting;
                    yield return null;
                    gameObject.transform.localEulerAngles = Vector3.zero;
                    break;
                }
        }
    }

    /// <summary>
    /// Shoting sets _nextState before this coroutine reaches its wait, so the state entered after
    /// the delay is the one Shoting chose.
    /// </summary>
    private IEnumerator IdleStay()
    {
        AliveTk2DAnimator.Play("HeavyTank_Idle");


        var delay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
        yield return new WaitForSeconds(delay);

        StartCoroutine(ChangeStateTo(_nextState));
    }

    private IEnumerator StartShotingByDellay()
    {
        // Counts down from _currentShoots; each pass waits a random delay, waits out any freeze,
        // fires, and waits for the shot animation to end.
        for (int i = _currentShoots; i > 0; i--)
        {
            if (Health <= 0) yield break;

            bool shootComplite = false;
            AliveTk2DAnimator.Play("HeavyTank_Idle");
            
            var delay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
            yield return new WaitForSeconds(delay);
            while (isFreez)
            {
                yield return new WaitUntil(() => !isFreez);
            }
            AnimateShoot(() =>
            {
                shootComplite = true;
                // The callback runs while the loop is suspended at the WaitUntil below, so i still
                // holds this pass's value; i == 1 marks the last shot, which moves the tank on.
                if (i == 1)
                {
                    StartCoroutine(ChangeStateTo(_nextState));
                }
            });

            yield return new WaitUntil(() => shootComplite);
        }
    }

    
    #endregion

    #region Waypoints

    /// <summary>
    /// First-time callers get the route from the first position to the end, others the route from
    /// the second position.
    /// </summary>
    private List<Vector3> NextWayPointsGroupLeft(bool isfirstTimeSpawn)
    {
        return isfirstTimeSpawn ?
            SpawnUper ? waypoint.GetLeftUpGroundLeftFirstToEnd() : waypoint.GetLeftMiddleGroundLeftFirstToEnd() :
            SpawnUper ? waypoint.GetLeftUpGroundLeftSecondToEnd() : waypoint.GetLeftMiddleGroundLeftSecondToEnd();
    }

    private List<Vector3> NextWayPointsGroupRight(bool isfirstTimeSpawn)
    {
        return isfirstTimeSpawn ?
            SpawnUper ? waypoint.GetRightUpGroundRightFirstToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd() :
            SpawnUper ? waypoint.GetRightUpGroundRightSecondToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
    }

    #endregion

    private void WaypointPassed(int waypointIndex)
    {
        tween.timeScale -= tween.timeScale * 0.2f;
        tween.timeScale = 1;
    }

    /// <summary>
    /// Picks the full route to the end for this side and height, snaps to its first point and
    /// follows it; PhaseFinished restarts it until Health reaches zero.
    /// </summary>
    private void WolfPathFollow()
    {
        if (Health <= 0) return;
        #region DOPath
        if (SpawnFromLeft)
        {
            _currentPath = SpawnUper ? waypoint.GetLeftUpGroundLineRespToEnd() : waypoint.GetLeftMiddleGroundLineRespToEnd();

        }
        else
        {
            _currentPath = SpawnUper ? waypoint.GetRightUpGroundLineRespToEnd() : waypoint.GetRightMiddleGroundLineRespToEnd();
        }
        AliveTk2DAnimator.Play("HeavyTank_Run");
        UnitParent.transform.localPosition = _currentPath[0];
        UnitParent.transform.DOLocalPath(_currentPath.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green).SetEase(Ease.Linear).SetSpeedBased().SetLookAt(0.1f).OnComplete(PhaseFinished);
        #endregion
    }

    private void PhaseFinished()
    {
        if (Health <= 0) return;
        WolfPathFollow();     
    }

    /// <summary>
    /// Pauses tweens targeting this transform and plays the fire animation; the animation event
    /// does the hit test and the completion handler resumes the tweens and calls OnComplite. Both
    /// handlers clear themselves, so each fires once per shot.
    /// </summary>
    protected void AnimateShoot(System.Action OnComplite = null)
    {

        bool inverse = SpawnFromLeft;
        // A dead tank reports completion at once, so the shot loop's wait can end.
        if (Health <= 0)
        {
            OnComplite();
            return;
        }
        transform.DOPause();
        AliveTk2DAnimator.Play("HeavyTank_Fire");

        #region Calculate Bongo
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            AliveTk2DAnimator.AnimationEventTriggered = null;

            // The point tested first lies 3.5 units ahead in the facing direction: a left-spawned
            // tank at x = -6 tests -2.5; if that is out of range, its own x is tested.
            float offset = 0;
            if (SpawnFromLeft)
            {
                offset = 3.5f;
            }
            else
            {
                offset = -3.5f;
            }
            if (GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x + offset))
            {
                SoundManager.PlaySFX("Bomb");
                if (SpawnFromLeft)
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftBig);
                }
                else
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightBig);
                }
                inverse = !inverse;
            }
            else if (GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x))
            {
                SoundManager.PlaySFX("Bomb");
                // In this branch inverse still equals SpawnFromLeft, so the reaction side matches
                // the first branch.
                if (inverse)
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftBig);
                }
                else
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightBig);
                }
            }
        };
        #endregion

        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            transform.DOPlay();
            AliveTk2DAnimator.AnimationCompleted = null;
            if (OnComplite != null)
                OnComplite();
        };
    }

    /// <summary>
    /// Turns off the collider so the wreck takes no more hits, then gives each part a dynamic body,
    /// clears its motion, adds an upward impulse of 25, and moves it out to UnitParent's parent so
    /// it remains after the unit goes. Each part gets a timed destroy and is moved to the
    /// UnderGround layer with 2 as the delay.
    /// </summary>
    private void Exploude(GameObject[] Parts)
    {
        GetComponent<PolygonCollider2D>().enabled = false;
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

    /// <summary>
    /// Guards against GameController already being gone when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Restores the scale, stops movement, tweens and physics, starts DestroyUnit and throws the
    /// part set that matches the spawn side. Hiding EnemyStateLife also hides the object the idle
    /// loop sound was started on.
    /// </summary>
    public override void start_death_sequence()
    {
        transform.localScale = local_scale;

        stop_movement();
        StopAllDoTweens();
        stop_kinematics();
        StartCoroutine(DestroyUnit());
        if (!SpawnFromLeft)
            Exploude(_brokenPartsFlipped);
        else
            Exploude(_brokenParts);
        EnemyStateLife.SetActive(false);

		GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Handles clicks and the nuclear event. The hit sound plays on every hit; only the killing hit
    /// hides the bar, plays the wreck effects and pushes the tank down with ClickForceMultiplier.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0) return;
        GetDamage(damage, healsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        if (Health > 0) return;

        healsBar.HideHeals(0f);
        DeadAnim();
        base.UnitClicked();

        PushDown(ClickForceMultiplier);
    }

    
    /// <summary>
    /// Both kill paths call this. The effects are moved under UnitParent's parent so they keep
    /// playing; the fire is destroyed with 2 as the delay, and the explosion is destroyed when its
    /// animation completes.
    /// </summary>
    private void DeadAnim()
    {
        if (SpawnFromLeft)
        {
            DeadFireAnim.transform.parent = UnitParent.transform.parent;
            DeadFireAnim.Play("fire_01");
            DeadFireAnim.gameObject.AddComponent<DestroyByTime>().DestroyAfter(2);

            DeadExplodeAnim.Play("explosion_02");
            DeadExplodeAnim.AnimationCompleted = (a, b) =>
            {
                Destroy(DeadExplodeAnim.gameObject);

            };
            DeadExplodeAnim.transform.parent = UnitParent.transform.parent;
        }
        else
        {
            DeadFireAnimFlipped.transform.parent = UnitParent.transform.parent;
            DeadFireAnimFlipped.Play("fire_01");
            DeadFireAnimFlipped.gameObject.AddComponent<DestroyByTime>().DestroyAfter(2);

            DeadExplodeAnimFlipped.Play("explosion_02");
            DeadExplodeAnimFlipped.transform.parent = UnitParent.transform.parent;
            DeadExplodeAnimFlipped.AnimationCompleted = (a, b) =>
            {
                Destroy(DeadExplodeAnimFlipped.gameObject);

            };

        }
    }

    /// <summary>
    /// A plain click deals 1 damage through the overload above.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }
    /// <summary>
    /// Deals 1 damage, or HeavyTankFuryDamage while the fury booster is active. The killing swipe
    /// counts the kill, counts a combo kill when isSecondary is true, clears MagicUnitSpawned for a
    /// magic unit, and then runs the death sequence.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0) return;
        int damage = GameController.BoosterFuryActivated ? EnemyStats.Instance.HeavyTankFuryDamage : 1;
        GetDamage(damage, healsBar);
        if (Health > 0) return;

        healsBar.HideHeals(0f);
        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }
        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }
        DeadAnim();
        start_death_sequence();
        UnitDies();
    }
    /// <summary>
    /// Punches the alive sprite 0.6 units up over 0.3 s, only while Health is above zero.
    /// </summary>
    public void Shake()
    {
        if (Health > 0)
        {
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.6f, 0), 0.3f);
            Debug.Log("Shaked");
        }
    }
}
