/*
 * A civilian unit walks a noisy waypoint path, takes damage from taps, swipes and thrown dead
 * units, and on a timer attacks other enemies in a way set by a booster level. InitializeControl
 * reads the stats, sets up the shared health UI and starts the path tween. Every source of damage
 * goes through TrindunGetDamage, which either spends a teleport booster (TrindunTeleport) or
 * lowers the shared GameController.trindunHealth, then plays a fall or runs the death sequence.
 * Start begins a coroutine chain in TrindunAttack that restarts itself. The _isHited flag blocks
 * damage and attacks until the current fall or teleport animation ends. Any interruption kills the
 * DOTween path, and ResumePathFromPoint rebuilds it from the nearest waypoint.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpaceTrindun : UnitControl, ITrindun
{
    #region Fields
    /// <summary>
    /// Turned on by the Melee branch of TrindunAttack.
    /// </summary>
    public GameObject AttackCollider;
    /// <summary>
    /// Prefab created for Shooter attacks and flown at the target by FlyingLogic.
    /// </summary>
    public GameObject Arrow;
    /// <summary>
    /// Prefab created for HeavyShooter attacks; it is pushed 2 units toward the target before it
    /// flies.
    /// </summary>
    public GameObject Roket;
    
    /// <summary>
    /// Set by the first PassWayByPoints call, so the path is built only once there.
    /// </summary>
    private bool _startMovment;
    
    /// <summary>
    /// True from the moment damage lands until the fall or teleport animation completes. While set,
    /// further damage is ignored and TrindunAttack waits instead of attacking.
    /// </summary>
    private bool _isHited;
    /// <summary>
    /// Set on death or destruction; TrindunAttack checks it to end its chain of coroutines.
    /// </summary>
    private bool _finallyDead;
    private bool _isRotated;

    /// <summary>
    /// Target chosen by ReturnClousestEnemy. It is read again later inside an animation-event
    /// callback, by which time it may be destroyed, so the callbacks check it for null.
    /// </summary>
    private UnitControl _currentEnemy;
    private GameObject _currentBullet;
    /// <summary>
    /// Animation on the health UI, restarted on every loss of health.
    /// </summary>
    private Animation _healsAnim;

    /// <summary>
    /// Cleared to false when a PunchAttack animation completes.
    /// </summary>
    private bool _alreadyPunched;

    [SerializeField]
    private SpaceTrindunStats _spaceTrindunStats;

    public bool IsPunched
    {
        get => _alreadyPunched; 
        set { _alreadyPunched = value; }
    }
    #endregion

    #region Unit

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }

    /// <summary>
    /// Order matters: Stats must be cast into _spaceTrindunStats before the speed is read here and
    /// before DelayBeforFirstAttack reads the attack delay range.
    /// </summary>
    protected override void InitializeControl()
    {
        UnitName = "SpaceTrindun";
        ThisUnitType = UnitType.SpaceTrindun;
        EnemyType = EnemyType.Civilian;
        
        SoundManager.PlaySFXLoop(EnemyStateLife,
            SoundManager.LoadFromGroup("TrindunIdle"), true);
        
        _spaceTrindunStats = (SpaceTrindunStats) Stats;
        moveSpeedModifier = _spaceTrindunStats.speed;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceTrindun);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceTrindun);

        AliveTk2DAnimator.Play("trindun_walk");
        // Because the tween uses SetSpeedBased, this scaled moveSpeed becomes units per second
        // along the path.
        moveSpeed *= moveSpeedModifier;

        _healsAnim = GameController.TrindunHealth.GetComponent<Animation>();

        // When teleports remain, the UI shows the teleport count. Otherwise it shows the heart
        // with the shared health value.
        if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount > 0)
        {
            SetTrindumTeleportsIcon();
        }
        else
        {
            SetTrindumHealsIcon();
        }

        // In TimeMode the health UI stays hidden, and TrindunGetDamage ignores all damage.
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            ChangeOpacity();
        }

        if (PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
        {
            GameController.TrindunUi.SetActive(true);
            // Brief bounce of the UI: 0.3 extra scale over 0.25 s, one vibration, no elasticity.
            GameController.TrindunUi.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 1), .25f, 1, 0);
        }

        PassWayByPoints();
        
        // The tutorial runs once per install: both commands run in order, and then the flag is
        // stored in obscured prefs.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("TrindunTutorial"))
        {
            CommandInvoker invoker = new CommandInvoker();

            TutorialReceiver tutorialReceiver =
                FindObjectOfType<TutorialReceiver>();
            
                ICommand trindoTutoCommand=new TrindunTutorailCmd(tutorialReceiver);
                invoker.SetCommand(trindoTutoCommand);
                invoker.Run();
                
                trindoTutoCommand=new TrindunTutorail2Cmd(tutorialReceiver);
                invoker.SetCommand(trindoTutoCommand);
                invoker.Run();

                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("TrindunTutorial", true);
        }

    }
    
    private void SetTrindumTeleportsIcon()
    {
        GameController.TrindunSpriteUi.SetSprite("trindun_help");
        GameController.TrindunSpriteUi.scale = new Vector3(0.5f, 0.5f, 1);
        // Shows the teleport count, cast to int, in the shared health text field.
        GameController.TrindunHealthTextValue = (int)BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount;
        GameController.TrindunHeart.gameObject.SetActive(false);
    }

    private void SetTrindumHealsIcon()
    {
        GameController.TrindunHeart.gameObject.SetActive(true);
        GameController.TrindunSpriteUi.SetSprite("head");
        GameController.TrindunSpriteUi.scale = new Vector3(0.85f, 0.85f, 1);
        // Shows the shared trindunHealth in the same text field.
        GameController.TrindunHealthTextValue = GameController.trindunHealth;
    }

    /// <summary>
    /// A new list is built and noise is added on every call, so callers get a fresh path rather
    /// than a stored one.
    /// </summary>
    private List<Vector3> GetWaypointsLine()
    {
        List<Vector3> forcePointList = waypoint.GetSpaceSwordsManPath(SpawnFromLeft, SpawnUper);
        forcePointList = CustomWaypoints.AddPathNoise(forcePointList);
        return forcePointList;
    }

    private void PassWayByPoints()
    {
        List<Vector3> pointList = new List<Vector3>();
        if (!_startMovment)
        {
            _startMovment = true;
            pointList = GetWaypointsLine();
        }
        
        AliveTk2DAnimator.Play("trindun_walk");
        
        // Snaps to the first point so the tween starts exactly on the path.
        UnitParent.transform.position = pointList[0];
        if (!SpawnFromLeft)
        {
            // Spawns from the right are mirrored with a negative x scale. Using Abs keeps the
            // result the same however many times it is applied.
            UnitParent.transform.localScale = new Vector3(-Mathf.Abs( UnitParent.transform.localScale.x) , UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }
        
        // CatmullRom path in Full3D at resolution 10, with a red gizmo. Linear ease keeps the
        // speed constant, and reaching the end removes the unit through WayIsPassed.
        UnitParent.transform.DOPath(pointList.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Full3D, 10, Color.red)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(WayIsPassed);
    }

    ///<sumary>
    /// Вызывается когда пол было пройдено без препятствий
    /// Удаляем информацию о юните
    ///</sumary>
    private void WayIsPassed()
    {
        GameController.TrindunUi.SetActive(false);
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }
    
    /// <summary>
    /// Restarts walking from the waypoint nearest to startWaypoint. Example: the path has 20 points
    /// and the nearest is index 15, so GetRange(15, 5) gives points 15 to 19. If the nearest point
    /// is the last one, fewer than 2 points remain, no tween can be built, and the unit leaves
    /// through WayIsPassed.
    /// </summary>
    private void ResumePathFromPoint(List<Vector3> allPath, Vector3 startWaypoint)
    {
        var currentWaypointIndex = ReturnNearestWaypointIndexInListToPosition(allPath, startWaypoint);
        
        var pathBalance = allPath.Count - currentWaypointIndex;
        var trindunRemainingPath = allPath.GetRange(currentWaypointIndex, pathBalance);
        
        // Attacks may have turned the unit around, so it faces along the path again before moving
        // on.
        SetTrindunLookForward(true);
        
        UnitParent.transform.position = trindunRemainingPath[0];
        
        if (trindunRemainingPath.Count < 2)
        {
            WayIsPassed();
            return;
        }
        
        UnitParent.transform.DOPath(trindunRemainingPath.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Full3D, 10, Color.red)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(WayIsPassed);
    }
    
    /// <summary>
    /// Compares 2D distances, ignoring z. Strict greater-than keeps the earlier index on ties.
    /// Points 999 or more away are never chosen, so index 0 is the fallback.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        var index = 0;
        var vecDistance = 999f;

        for (var i = 0; i < waypoints.Count; i++)
        {
            var distance = Vector2.Distance(position, waypoints[i]);
            if (vecDistance > distance)
            {
                vecDistance = distance;
                index = i;
            }
        }
        
        
        return index; 
    }
    
    /// <summary>
    /// "Forward" means along the path. Left spawns face forward with a positive x scale, right
    /// spawns with a negative one. Example: SpawnFromLeft true and forward false gives a negative x
    /// scale.
    /// </summary>
    private void SetTrindunLookForward(bool forward)
    {
        if (forward && SpawnFromLeft || !forward && !SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(Mathf.Abs(UnitParent.transform.localScale.x) , 
                UnitParent.transform.localScale.y, 
                UnitParent.transform.localScale.z);
        }
        if (forward && !SpawnFromLeft || !forward && SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(-Mathf.Abs( UnitParent.transform.localScale.x) , 
                UnitParent.transform.localScale.y, 
                UnitParent.transform.localScale.z);
        }
    }

    /// <summary>
    /// Finds the colliding unit on the object itself or on its parent. Checks stop once shared
    /// health reaches zero.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (GameController.trindunHealth <= 0)
            return;
        var unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.gameObject.GetComponentInParent<UnitControl>();
        }
        UnitHitedBy(unit);
    }

    /// <summary>
    /// Repeats the check for as long as a body stays in the trigger, so a thrown unit that speeds
    /// up while inside can still hit. _isHited stops this from dealing damage every frame.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (GameController.trindunHealth <= 0)
            return;
        
        var unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.gameObject.GetComponentInParent<UnitControl>();
        }
        UnitHitedBy(unit);
    }

    /// <summary>
    /// Only thrown dead units hurt the trindun: health at or below 0, stone charge left, speed at
    /// least 40% of SwipeVelocity, and CanDamageOther set. Example: with SwipeVelocity 10 the speed
    /// must be 4 or more.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (unit == null)
            return;

        if (unit.Health > 0)
            return;

        if (_isHited)
            return;

        if (unit.StoneModeCharge <= 0)
            return;
        
        if (unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocity * 0.4f)
            return;

        if (!unit.CanDamageOther)
            return;

        int damage = 0;

        // Each valid hit takes 2 stone charge from the thrower. Exploding units are triggered
        // through UnitClicked instead. SmallUnits deal nothing. Unlisted types log an error and
        // still pass through TrindunGetDamage with 0 damage.
        int stoneDamage = 2;
        switch (unit.EnemyType)
        {
            case EnemyType.Infantry:
                unit.StoneModeCharge -= stoneDamage;
                damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.Infantry);
                break;
            case EnemyType.LightTechnique:
                unit.StoneModeCharge -= stoneDamage;
                damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.LightTechnique);
                break;
            case EnemyType.ExplodingUnits:
                unit.UnitClicked();
                damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.ExplodingUnits);
                break;
            case EnemyType.HardTechnique:
                unit.StoneModeCharge -= stoneDamage;
                damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.HardTechnique);
                break;
            case EnemyType.SmallUnits:
                return;
            default:
                Debug.LogError("Dont Set reaction for this type ->" + unit.EnemyType);
                break;
        }


        TrindunGetDamage(damage);
    }

    /// <summary>
    /// Taps and swipes both deal the same TrindunTapDamage.
    /// </summary>
    public override void UnitClicked()
    {
        int damage = EnemyStats.Instance.TrindunTapDamage;
        TrindunGetDamage(damage);
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        int damage = EnemyStats.Instance.TrindunTapDamage;
        Debug.Log("Trindun Swiped");
        TrindunGetDamage(damage);
    }
    #endregion
    
    /// <summary>
    /// Stops the path tween and jumps to a random point of a freshly built path. Random.Range on
    /// ints excludes its maximum, so with 20 points the index is 2 to 16. The sprite scale is
    /// forced to one during the animation and restored when it ends. Both callbacks replace any
    /// handlers set earlier on the animator.
    /// </summary>
    private void TrindunTeleport()
    {
        var unitAnimator = AliveTk2DAnimator.gameObject;
        var sprite = unitAnimator.GetComponent<tk2dSprite>();
        var trindunSpriteScale = sprite.scale;
        
        UnitParent.transform.DOKill();

        var path = GetWaypointsLine();
        var randomPositionInPath = Random.Range(2, path.Count - 3);

        sprite.scale = Vector3.one;

        AliveTk2DAnimator.Play("trindun_teleport");
        SoundManager.PlaySFX("TeleportActivate");

        // Drops the sprite 1 unit at the start of the animation. The completion handler raises it
        // 0.5 units after the move.
        UnitParent.transform.position += new Vector3(0, -1, 0);

        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            // The move happens on the animation's event frame, using the same list and index that
            // the completion handler resumes from.
            UnitParent.transform.position = path[randomPositionInPath];
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            UnitParent.transform.position += new Vector3(0, 0.5f, 0);
            // Clearing _isHited here ends the protection that started with the teleporting hit.
            _isHited = false;
            sprite.scale = trindunSpriteScale;

            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(path, path[randomPositionInPath]);
        };
    }
    
    /// <summary>
    /// Sets _isHited before any effect, so a second hit in the same frame is ignored. A teleport
    /// booster absorbs the whole hit whatever its size, and the UI shows -1.
    /// </summary>
    private void TrindunGetDamage(int gotedDamage)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            return;
        }
        
        if (_isHited ||GameController.isGameEnd || GameController.cutscene)
            return;

        _isHited = true;

        Vibration.Vibrate(250);
        TouchAnim();
        
        GoopaloEmotions.SetScaryFace();
        GameController.GoopGotDamageAnimation();
        
        if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount > 0)
        {
           
            // Spends one teleport and counts its use in PlayerData.
            BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount--;
            PlayerData.Instance.TrindunTeleports++;
            TrindunTeleport();
            GameController.GetDamageUiAnim(GameController.TrindunHealth.transform.position, "-" + 1);
            // Once the last teleport is used, the UI switches to the heart and health value.
            if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount <= 0)
            {
                SetTrindumHealsIcon();
            }
            else
            {
                GameController.TrindunHealthTextValue = (int)BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount;
            }
        }
        else
        {
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("TrindunHit"));
            // Example: health 5 and damage 2 leaves 3, so the fall plays and the text tweens to 3.
            // Health 2 and damage 2 leaves 0, so the unit dies and the return skips the face
            // reset.
            GameController.trindunHealth -= gotedDamage;

            if (GameController.trindunHealth <= 0)
            {
                TrindunDie();
                return;
            }
            else
            {
                TrindunGetDamageAnim();
                GameController.GetDamageUiAnim(GameController.TrindunHealth.transform.position, "-" + gotedDamage);
                _healsAnim.Play(PlayMode.StopAll);
                // DOTween.To tweens the displayed number from its current value to the new health
                // over 1 second, through the getter and setter.
                DOTween.To(() => GameController.TrindunHealthTextValue,
                    x => GameController.TrindunHealthTextValue = x, GameController.trindunHealth, 1);
            }
        }

        // After a non-fatal hit the scary face is reset after a delay.
        StartCoroutine(EmoutionChangeDelay());
    }

    /// <summary>
    /// Waits 0.5 s, then shows the fury face if that booster is active. Otherwise it shows the
    /// normal face, but only while Goopalo health is not 0, so a fatal state keeps the scary face.
    /// </summary>
    IEnumerator EmoutionChangeDelay()
    {
        float delayBeforEmotionChange = 0.5f;
        yield return new WaitForSeconds(delayBeforEmotionChange);
        if (GameController.BoosterFuryActivated)
        {
            GoopaloEmotions.SetFuryFace();
        }
        else if (GameController.GoopaloCurrentHealth != 0)
        {
            GoopaloEmotions.SetNormalFace();
        }
    }

    /// <summary>
    /// Removes the unit from the collection, hides the UI and shows the death visuals. Setting
    /// TrindunAngry to 0 makes TrindunAttackType return None. GameController is then told that
    /// Goopalo dies from this unit.
    /// </summary>
    private void TrindunDie()
    {
        GoopaloEmotions.SetScaryFace();
        _finallyDead = true;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);

        GameController.TrindunUi.SetActive(false);

        start_death_sequence();
        GameController.TrindunDead = true;
        BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount = 0;
        GameController.GoopaloDieFromTrindun(UnitParent);
    }

    /// <summary>
    /// Right-spawned units get a positive x scale and use the flipped dead object, so the mirroring
    /// comes from that object and not from the scale.
    /// </summary>
    public override void start_death_sequence()
    {
        base.start_death_sequence();
        if (!SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
            EnemyStateDeadFlipped.SetActive( true); 
        }
        else
        {
            EnemyStateDead.SetActive(true);
        }
        EnemyStateLife.SetActive(false);
    }


    #region Атаки

    /// <summary>
    /// Maps the TrindunAngry booster count to an attack: 0 is None, 1 to 2 Melee, 3 to 4 Shooter,
    /// and any other value, 5 and above included, HeavyShooter.
    /// </summary>
    public TrindunAttackType TrindunAttackType
    {
        get
        {
            switch (BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount)
            {
                case 0:
                    return TrindunAttackType.None;
                case 1:
                case 2:
                    return TrindunAttackType.Melee;
                case 3:
                case 4:
                    return TrindunAttackType.Shooter;
                default:
                    return TrindunAttackType.HeavyShooter;
            }
        }
    }

    void Start()
    {
        // The first attack comes 2 seconds after Start; later attacks use the random delay.
        StartCoroutine(DelayBeforFirstAttack(2f));
    }

    public IEnumerator DelayBeforFirstAttack(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_spaceTrindunStats.GetTrindumAttackDelayByTrindumAttack)));
    }

    /// <summary>
    /// Draws the delay uniformly between the x and y of the stats vector.
    /// </summary>
    private float GetCurrentTrindumAttackDelay(Vector2 trindumAttackDelayByTrindumAttack)
    {
        float currentTrindumAttackDelay =
            Random.Range(trindumAttackDelayByTrindumAttack.x, trindumAttackDelayByTrindumAttack.y);
        return currentTrindumAttackDelay;
    }
    
    /// <summary>
    /// Each run ends by waiting and then starting a new run, so the loop continues until health
    /// reaches 0 or _finallyDead is set. While _isHited, a run skips its attack and only waits.
    /// </summary>
    IEnumerator TrindunAttack(float currentTrindumAttackDelay)
    {
        if (GameController.trindunHealth <= 0 || _finallyDead)
            yield break;
        if (_isHited)
        {
            yield return new WaitForSeconds(currentTrindumAttackDelay);
            StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_spaceTrindunStats.GetTrindumAttackDelayByTrindumAttack)));
            yield break;
        }
        switch (TrindunAttackType)
        {
            case TrindunAttackType.None:
                break;
            case TrindunAttackType.Melee:
                // Melee only turns on the collider; contact handling is left to that object.
                AttackCollider.SetActive(true);
                break;
            case TrindunAttackType.Shooter:
                ReturnClousestEnemy(ref _currentEnemy);
                if (!_currentEnemy)
                {
                    // With no target, the next attempt comes after 1 second.
                    currentTrindumAttackDelay = 1f;
                }
                else
                {
                    // needUnfold is true when the target lies behind the unit's walking direction.
                    bool needUnfold = NeedUnfold(transform.position.x, _currentEnemy.transform.position.x);

                    var distance = Vector2.Distance(_currentEnemy.transform.position, transform.position);
                    // Targets closer than 1.5 units are punched; farther ones are shot.
                    if (distance < 1.5f)
                    {
                        PunchAttack(_currentEnemy, needUnfold);
                    }
                    else
                    {
                        AttackAnimate(needUnfold);
                        // The projectile is created on the shot animation's event frame, not when
                        // the animation starts.
                        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
                        {
                            if (_currentEnemy == null)
                            {
                                currentTrindumAttackDelay = 1f;
                            }
                            else
                            {
                                _currentBullet = CreateBullet(Arrow);
                                // FlyingLogic is added at runtime. The last argument is false for
                                // the arrow and true for the rocket.
                                _currentBullet.AddComponent<FlyingLogic>();
                                var flyLogic = _currentBullet.GetComponent<FlyingLogic>();
                                flyLogic.FlyToTarget(this, _currentEnemy.transform, false);
                            }
                        };
                    
                        if (_currentBullet)
                            Destroy(_currentBullet.gameObject, 2f);
                    }
                }

                
                break;
            case TrindunAttackType.HeavyShooter:
                
                ReturnClousestEnemy(ref _currentEnemy);
                if (_currentEnemy == null)
                    currentTrindumAttackDelay = 1f;
                else
                {
                    bool needUnfold = NeedUnfold(transform.position.x, _currentEnemy.transform.position.x);

                    var distance = Vector2.Distance(_currentEnemy.transform.position, transform.position);
                    if (distance < 1.5f)
                    {
                        PunchAttack(_currentEnemy, needUnfold);
                    }
                    else
                    {
                        AttackAnimate(needUnfold);

                        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
                        {
                            if (_currentEnemy == null)
                            {
                                currentTrindumAttackDelay = 1f;
                            }
                            else
                            {
                                _currentBullet = CreateBullet(Roket);
                                // Moves the rocket 2 units along the normalized direction to the
                                // target before it starts flying.
                                Vector3 dir = _currentEnemy.transform.position - _currentBullet.transform.position;
                                dir.Normalize();
                                _currentBullet.transform.position += dir * 2f;
                                _currentBullet.AddComponent<FlyingLogic>();
                                var flyLogic = _currentBullet.GetComponent<FlyingLogic>();
                                flyLogic.FlyToTarget(this, _currentEnemy.transform, true);
                            }
                        };

                        if (_currentBullet)
                            Destroy(_currentBullet, 2f);
                    }
                }

                break;
        }

        yield return new WaitForSeconds(currentTrindumAttackDelay);
        StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_spaceTrindunStats.GetTrindumAttackDelayByTrindumAttack)));
    }

    /// <summary>
    /// Picks one of two punch animations by turning a random 0 or 1 into a bool. The push force is
    /// an int from 30 to 69. The event handler clears itself so later events in the same clip don't
    /// push again.
    /// </summary>
    public void PunchAttack(UnitControl unit, bool needRotate)
    {
        bool punchAnimationIndex = System.Convert.ToBoolean(Random.Range(0, 2));

        if (GameController.trindunHealth < 0)
            return;

        if (needRotate)
        {
            SetTrindunLookForward(false);
        }
        
        UnitParent.transform.DOKill();

        AliveTk2DAnimator.Play(punchAnimationIndex ? "trindun_attack_1" : "trindun_attack_2");
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            var force = Random.Range(30, 70);
            unit.GetComponent<phy2d>().TrindunAttack(force);
            
            AliveTk2DAnimator.AnimationEventTriggered = null;
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            // After the punch the unit faces along the path again and resumes from the nearest
            // waypoint of a new path.
            SetTrindunLookForward(true);
            AliveTk2DAnimator.Play("trindun_walk");

            ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
            IsPunched = false;
            AliveTk2DAnimator.AnimationCompleted = null;
        };
    }

    private GameObject CreateBullet(GameObject bulletPrefab)
    {
        // Spawns at this unit's position with the prefab's own rotation.
        var bullet = Instantiate(bulletPrefab, transform.position, bulletPrefab.transform.rotation);

        return bullet;
    }

    /// <summary>
    /// Example: SpawnFromLeft true, unit x 3 and enemy x 1 gives true, since the enemy is behind.
    /// Equal x, or an enemy ahead, gives false.
    /// </summary>
    private bool NeedUnfold(float unitPositionX, float enemyPositionX)
    {
        bool needUnfold = unitPositionX > enemyPositionX && SpawnFromLeft || unitPositionX < enemyPositionX && !SpawnFromLeft;

        if (unitPositionX > enemyPositionX && !SpawnFromLeft || unitPositionX < enemyPositionX && SpawnFromLeft)
        {
            needUnfold = false;
        }
        
        return needUnfold;
    }

    /// <summary>
    /// Shooter targets only Infantry or TntMan units. HeavyShooter targets any living non-civilian.
    /// Every other case, and finding no candidates, sets enemy to null.
    /// </summary>
    void ReturnClousestEnemy(ref UnitControl enemy)
    {
        switch (TrindunAttackType)
        {
            case TrindunAttackType.None:
                break;
            case TrindunAttackType.Melee:
                break;
            case TrindunAttackType.Shooter:

                List<UnitControl> soldierList = new List<UnitControl>();
                List<UnitControl> aliveEnemyList = ReturnAliveEnemyList();
                if (aliveEnemyList.Count > 0)
                {
                    foreach (var aliveEnemy in aliveEnemyList)
                    {
                        if (aliveEnemy.EnemyType == EnemyType.Infantry || aliveEnemy is TntMan)
                        {
                            soldierList.Add(aliveEnemy);
                        }
                    }

                    if (soldierList.Count > 0)
                    {
                        enemy = ReturnNearestEnemyInList(soldierList);
                        return;
                    }
                }

                break;
            case TrindunAttackType.HeavyShooter:


                List<UnitControl> spawnedList = ReturnAliveEnemyList();
                if (spawnedList.Count > 0)
                {
                    enemy = ReturnNearestEnemyInList(spawnedList);
                    return;
                }

                break;
        }

        enemy = null;
    }
    
    /// <summary>
    /// Skips destroyed entries and Civilian or None types, which leaves this Civilian unit out of
    /// its own target list.
    /// </summary>
    List<UnitControl> ReturnAliveEnemyList()
    {
        var alivesUnitsList = new List<UnitControl>();
        if (GameController.SpawnedUnits.Count < 1)
            return alivesUnitsList;
        foreach (var unit in GameController.SpawnedUnits.Values)
        {
            if (!unit)
                continue;

            if (unit.EnemyType.Equals(EnemyType.Civilian) || unit.EnemyType.Equals(EnemyType.None))
                continue;

            if (unit.IsAlive)
            {
                alivesUnitsList.Add(unit);
            }
        }
        return alivesUnitsList;
    }
    
    /// <summary>
    /// Strict comparison keeps the first unit on ties. Units 9999 or more away are never chosen,
    /// and the result is null.
    /// </summary>
    UnitControl ReturnNearestEnemyInList(List<UnitControl> units)
    {
        UnitControl enemyUnit = null;
        float maxDistance = 9999f;
        foreach (var unit in units)
        {
            var distance = Vector2.Distance(transform.position, unit.transform.position);
            
            if (maxDistance <= distance)
                continue;
            
            maxDistance = distance;
            enemyUnit = unit;
        }
        return enemyUnit;
    }
     
    /// <summary>
    /// Stops walking and plays the bow or bazooka clip for the current attack type. The event
    /// handler that fires the projectile is set by the caller right after this returns. The
    /// completion handler resumes the path and clears itself.
    /// </summary>
    void AttackAnimate(bool needRotate)
    {
        if (GameController.trindunHealth < 0)
            return;

        if (needRotate)
        {
            SetTrindunLookForward(false);
        }
        
        UnitParent.transform.DOKill();
     
        if (TrindunAttackType.Equals(TrindunAttackType.Shooter))
        {
            AliveTk2DAnimator.Play("TrindunBowShoot");
        }
        else if (TrindunAttackType.Equals(TrindunAttackType.HeavyShooter))
        {
            AliveTk2DAnimator.Play("TrindunBazukaShoot");
        }
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            SetTrindunLookForward(true);
            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
            AliveTk2DAnimator.AnimationCompleted = null;
        };
    }
    #endregion

    #region Травма и Смерть

    /// <summary>
    /// Stops walking and plays the fall. _isHited is cleared only when the fall completes, so the
    /// unit cannot be hit again or attack until then.
    /// </summary>
    private void TrindunGetDamageAnim()
    {
        UnitParent.transform.DOKill();

        AliveTk2DAnimator.Play("trindun_fall");

        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            _isHited = false;
            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
        };
    }

    #endregion

    #region Движко

    /// <summary>
    /// Punches the animator's own transform, not UnitParent, so the path tween is not touched. It
    /// runs only while health is above 0.
    /// </summary>
    public void Shake()
    {
        if (GameController.trindunHealth > 0)
        {
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1, false);
        }
    }

    /// <summary>
    /// Stops the legacy Animation, kills the path tween and pauses the sprite animator.
    /// </summary>
    public override void Freez()
    {
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Stop();
        }

        UnitParent.transform.DOKill();
        AliveTk2DAnimator.Pause();

        if (AliveTk2DAnimator != null)
        {
            AliveTk2DAnimator.Pause();
        }

        isFreez = true;
    }

    /// <summary>
    /// The tween was killed by Freez, so the path is rebuilt from the nearest waypoint before the
    /// animator resumes.
    /// </summary>
    public override void UnFreez()
    {
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play();
        }

        ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
        AliveTk2DAnimator.Resume();

        if (AliveTk2DAnimator != null)
        {
            AliveTk2DAnimator.Resume();
        }

        isFreez = false;
    }
    
    #endregion

    /// <summary>
    /// Marks the unit dead so the attack chain stops at its next run, and removes it from the unit
    /// collection.
    /// </summary>
    public override void OnDestraction()
    {
        _finallyDead = true;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }
}
