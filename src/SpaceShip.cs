/*
 * Drives a flying enemy ship that alternates between flying to a random waypoint and firing a
 * laser at the player's body or head, and handles its hits, clicks, swipes and death.
 * InitializeControl flies the ship from its spawn point to a first waypoint; after that,
 * ChangeState loops, with each finished move starting a shot and each finished shot starting a
 * move, until Health reaches zero. _lastPointIndex is shared by the start-up and GetPath, so each
 * new path begins where the last one ended. Two pooled LazerShot objects are created at start-up
 * and destroyed two seconds after death.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class SpaceShip : UnitControl
{
    [SerializeField]
    tk2dSpriteAnimator
        DeadFireAnim,
        DeadExplodeAnim,

        DeadFireAnimFlipped,
        DeadExplodeAnimFlipped;

    Vector2 fallingMovementDirection;

    Vector2 _attackDelayRange;

    private SpaceShipStats _spaceShipStats;

    bool AlreadySwiped = false;

    /// <summary>
    /// Index of the waypoint the ship is flying to or resting at, on the side it spawned from.
    /// </summary>
    private int _lastPointIndex;
    private int _currentShoots;

    bool isFalling = false, isTouchable = false;

    private enum State
    {
        MoveState = 0,
        ShotState = 1,
    }

    [SerializeField] GameObject[] _brokenParts;
    [SerializeField] GameObject[] _brokenPartsFlipped;
    [SerializeField] Transform _explodePoint;
    Transform _goopaloHead;
    Transform _goopaloBody;

    /// <summary>
    /// The state ChangeState will enter on its next call; each branch sets the opposite state
    /// before starting its action.
    /// </summary>
    private State _nextState;

    [SerializeField] private GameObject _lazerShop;
    /// <summary>
    /// Two laser instances, so a second shot can fire while the first is still active.
    /// </summary>
    private LazerShot[] Ammo;

    protected override void InitializeControl()
    {
        // Random offsets of up to 0.01 in depth and 1 unit sideways, so ships from the same spawn
        // point don't sit at exactly the same spot.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f,0.01f));
        transform.Translate(Vector3.right * UnityEngine.Random.Range(-1f, 1f));

        UnitName = "SpaceShip";
        ThisUnitType = UnitType.SpaceShip;
        UnitParent = gameObject.transform.parent.gameObject;

        _spaceShipStats = (SpaceShipStats)Stats;

        Health = _spaceShipStats.Heals;

        // Ships from the right are turned 180 degrees on Y to face the other way, and two death
        // animators are moved 0.02 apart in depth in opposite directions.
        if (SpawnFromLeft == false)
        {
            gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
            DeadClickAnim.transform.localPosition += Vector3.forward * 0.02f;
            DeadExplodeAnim.transform.localPosition -= Vector3.forward*0.02f;
        }

        moveSpeedModifier = _spaceShipStats.speed;

        // Unsubscribed in start_death_sequence and in OnDestroy.
        GameController.OnNuclearUse +=UnitClicked;

        UnitDamage = _spaceShipStats.damage;
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceShip);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceShip);

        _attackDelayRange = _spaceShipStats.AttackDelayRange;

        // Multiplies into the existing moveSpeed, so the stats speed acts as a factor on the base
        // speed.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.LightTechnique;

        List<Vector3> path;
        var startPoint = SpawnFromLeft ? waypoint.LeftSpaceShipSpawnPoint.position : waypoint.RightSpaceShipSpawnPoint.position;
        // Random.Range with ints excludes the upper bound, so this is always a valid index into
        // the chosen side's points.
        _lastPointIndex = SpawnFromLeft ? Random.Range(0, waypoint.LeftSpaceShipPoints.Length) : Random.Range(0, waypoint.RightSpaceShipPoints.Length);

        var firstPoint =  SpawnFromLeft ?  waypoint.LeftSpaceShipPoints[_lastPointIndex].position : waypoint.RightSpaceShipPoints[_lastPointIndex].position;

        path = new List<Vector3>(){startPoint, firstPoint};

        _goopaloBody = this.GameController.goopController.transform.parent.parent.parent.parent;
        _goopaloHead = GameObject.FindGameObjectWithTag("BeeHitZone").transform;

        // The first move ends by entering ShotState, which starts the move/shoot loop in
        // ChangeState.
        StartMoving(path, () =>
        {
            _nextState = State.ShotState;
            ChangeState();
        });


        Ammo = new[]
        {
            Instantiate(_lazerShop, GameController.NotAUnits).GetComponent<LazerShot>(),
            Instantiate(_lazerShop, GameController.NotAUnits).GetComponent<LazerShot>()
        };

        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // The tutorial runs only once; the stored flag skips it on every later spawn.
        if(!ObscuredPrefs.HasKey("SpaceShipTutorial"))
        {
            var commandInvoker = new CommandInvoker();
            var tutorialReceiver = FindObjectOfType<TutorialReceiver>();
            var tutorialCmd = new SpaceShipTutorialCmd(tutorialReceiver);
            commandInvoker.SetCommand(tutorialCmd);
            commandInvoker.Run();

            ObscuredPrefs.SetBool("SpaceShipTutorial", true);
        }

        StartCoroutine(PlaySound());
    }

    /// <summary>
    /// The loop is tied to EnemyStateLife and set to the maximum duration, so it plays as long as
    /// that object is active.
    /// </summary>
    private IEnumerator PlaySound() {
        yield return new WaitForSeconds(.1f);

        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("UFOFly"),  true, float.MaxValue, float.MaxValue, 0, null, SoundDuckingSetting.DoNotDuck, 0, 1);
    }

    /// <summary>
    /// Callbacks re-enter here after every move and every shot; the health check ends the loop once
    /// the ship is dead. For example, after a move the state is ShotState, which sets MoveState and
    /// waits for the shot, and the shot's callback then starts the next move.
    /// </summary>
    private void ChangeState()
    {
        if (Health <= 0)
        {
            return;
        }

        switch (_nextState)
        {
            case State.MoveState:
                _nextState = State.ShotState;
                StartMoving(GetPath(), () =>
                {
                    ChangeState();
                });
                break;
            case State.ShotState:
                _nextState = State.MoveState;
                StartCoroutine(StartShotingByDellay(() =>
                {
                    ChangeState();
                }));
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health<=0)
        {
            return;
        }

        var unit = coll.gameObject.GetComponent<UnitControl>();

        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }

        // Infantry units are ignored on entry; any other unit counts as a hit, with a fixed value
        // of 4 passed along.
        if (unit != null && unit.EnemyType.Equals(EnemyType.Infantry) == false)
        {
            UnitHitedBy(unit, 4);
        }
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

        if (unit != null)
        {
            // A unit in stone mode is ignored while checkSpeed() holds.
            if (unit.StoneModeActive && checkSpeed())
            {
                return;
            }
        }

        UnitHitedBy(unit);
        
    }

    /// <summary>
    /// Runs as a coroutine, so AlreadySwiped blocks further collision hits for 0.1 seconds after
    /// each contact.
    /// </summary>
    IEnumerator OnCollisionStay2D(Collision2D collision)
    {
        if (Health <= 0 || AlreadySwiped)
        {
            yield break;
        }

        UnitControl enemy = collision.gameObject.GetComponent<UnitControl>();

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

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    /// <summary>
    /// Builds a two-point path from the current waypoint to a different random one and records the
    /// new index. If the random index equals the current one, it starts over with a new call; for
    /// example, with a current index of 2, a roll of 2 retries and a roll of 0 returns [point 2,
    /// point 0] and sets _lastPointIndex to 0.
    /// </summary>
    private List<Vector3> GetPath()
    {
        var path = new List<Vector3>();
        var indexToMove = 0;

        if (SpawnFromLeft)
        {
            path.Add(waypoint.LeftSpaceShipPoints[_lastPointIndex].position);
            indexToMove = Random.Range(0, waypoint.LeftSpaceShipPoints.Length);
            
            if (_lastPointIndex == indexToMove)
            {
                return GetPath();
            }
            
            path.Add(waypoint.LeftSpaceShipPoints[indexToMove].position);
            _lastPointIndex = indexToMove;
        }
        else
        {
            path.Add(waypoint.RightSpaceShipPoints[_lastPointIndex].position);
            indexToMove = Random.Range(0, waypoint.RightSpaceShipPoints.Length);

            if (_lastPointIndex == indexToMove)
            {
                return GetPath();
            }

            path.Add(waypoint.RightSpaceShipPoints[indexToMove].position);
            _lastPointIndex = indexToMove;
        }

        return path;
    }


    private void StartMoving(List<Vector3> path, System.Action OnComplete)
    {
        // Snaps the parent to the first point so the tween starts exactly on the path.
        UnitParent.transform.localPosition = path[0];
        
        // The tween is speed-based with linear ease, so moveSpeed sets a constant speed along the
        // curve and longer paths take longer; OnComplete fires once at the end.
        UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased(true)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                OnComplete();
            });
    }

    protected IEnumerator StartShotingByDellay(System.Action OnComplete)
    {
        if (Health <= 0)
        {
            yield break;
        }

        var shootComplite = false;
        // Float Random.Range, so the wait is any value between the stats range's x and y.
        var delay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);

        yield return new WaitForSeconds(delay);

        // While the ship is frozen, the shot is held until the freeze ends.
        while (isFreez)
        {
            yield return new WaitUntil(()=>!isFreez);
        }

        AnimateShoot(() =>
        {
            shootComplite = true;
        });
        
        // Waits for AnimateShoot's callback, then puts the sprite back on its move loop before
        // handing control back to ChangeState.
        yield return new WaitUntil(() => shootComplite);
        AliveTk2DAnimator.Play("Move");
        OnComplete();
    }

    

    protected void AnimateShoot(System.Action OnComplite = null)
    {
        if (Health <= 0)
        {
            OnComplite();
            return;
        }

        // If an attack is needed, the laser fires on the Fire clip's animation event and the
        // callback runs when the clip ends; each handler clears itself so it runs only once per
        // shot. Otherwise the callback runs at once with no shot.
        if (isNeedToAtackGoopalo)
        {
            AliveTk2DAnimator.Play("Fire");
            AliveTk2DAnimator.AnimationEventTriggered = delegate
            {
                AliveTk2DAnimator.AnimationEventTriggered = null;

                LanchLazer();
                SoundManager.PlaySFX(SoundManager.LoadFromGroup("LazerShot"));
            };
            AliveTk2DAnimator.AnimationCompleted = delegate
            {
                AliveTk2DAnimator.AnimationCompleted = null;
                if (OnComplite != null)
                {
                    OnComplite();
                }
            };
        }
        else
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            OnComplite();
        }
    }

    private void LanchLazer()
    {
        // Reference direction pointing left, against which the firing angle is measured.
        var UFPPointDirection = new Vector2(-1, 0);

        var goopBodyPoint = (Vector2)_goopaloBody.position;
        var goopHeadPoint = (Vector2)_goopaloHead.position;

        // Equal weights, so body and head are each aimed at about half the time.
        var randomPoint = PlayerData.ReturnRandomByWeight(new[] { goopBodyPoint, goopHeadPoint }, new float[] { 5f, 5f });

        var direction = (randomPoint - (Vector2) transform.position).normalized;

        // Vector2.Angle is unsigned (0 to 180); it is negated when the target is above the ship.
        // For example, a target down and to the left at 45 degrees gives 45, and one up and to the
        // left gives -45.
        var angle = Vector2.Angle(UFPPointDirection, direction);

        if (randomPoint.y > transform.position.y)
        {
            angle = -angle;
        }

        // Slot 1 is used only while slot 0 is still active; otherwise slot 0 is used.
        var index = Ammo[0].isActiveAndEnabled ? 1 : Ammo[1].isActiveAndEnabled ? 0 : 0;

        Ammo[index].InitMove(GameController, UnitParent.transform.position, new Vector3(0, 0, angle), direction, 20, _spaceShipStats.damage);
    }

    private void OnDestroy()
    {
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;
        EnemyStateLife.SetActive(false);

        // The right-side ship is turned back to 0 degrees on Y, and the flipped dead visuals are
        // shown instead.
        if (SpawnFromLeft == false)
        {
            gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x, 0, gameObject.transform.localEulerAngles.z);
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;

            // Broken parts move to the NotAUnits container, out of the ship's hierarchy.
            foreach (var part in _brokenPartsFlipped)
            {
                part.transform.parent = GameController.NotAUnits;
            }
        }
        else
        {
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;

            foreach (var part in _brokenParts)
            {
                part.transform.parent = GameController.NotAUnits;
            }
        }

        Destroy(Ammo[0].gameObject, 2);
        Destroy(Ammo[1].gameObject, 2);

        base.start_death_sequence();
    }

    /// <summary>
    /// Matches the OnNuclearUse event signature; the damage value is ignored, so a nuke acts like
    /// one click.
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

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        // A click pushes the ship down with the click force and starts its fire animation, while
        // base.UnitClicked handles the rest.
        PushDown(ClickForceMultiplier);
        DeadFireAnim.Play("fire_01");
    }

    /// <summary>
    /// A swipe kills outright: health is set to zero, kill counters update, and the death sequence
    /// runs before UnitDies.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        Health = 0;

        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }

        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }

        DeadFireAnim.Play("fire_01");

        start_death_sequence();
        UnitDies();
    }

    private void DeadAnim()
    {
        SoundManager.PlaySFX("Bomb");
        DeadExplodeAnim.Play("explosion_02");
        // The explosion object destroys itself when its clip ends, and it is moved to the unit
        // parent's parent so it leaves the ship's hierarchy.
        DeadExplodeAnim.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
            Destroy(DeadExplodeAnim.gameObject);
        };
        DeadExplodeAnim.transform.parent = UnitParent.transform.parent;
    }

    public void Shake()
    {
        if (Health>0)
        {
            // An upward punch of 0.6 units over 0.3 seconds with 10 vibrations, applied only while
            // the ship is alive.
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, .6f, 0), .3f, 10);
            Debug.Log("Shaked");
        }
    }
}
