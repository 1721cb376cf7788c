/*
 * Runs a friendly walker that crosses the scene on a waypoint path, loses a shared health pool or
 * spends teleport boosters when the player taps or swipes it or throws a fast dead enemy into it,
 * and attacks nearby enemies in a way set by an anger booster count. InitializeControl sets stats,
 * HUD and the first path tween, while Start begins a self-restarting attack coroutine. Hits flow
 * from the triggers through UnitHitedBy into TrindunGetDamage, which teleports, knocks down or
 * kills the unit. The _isHited flag links these paths: it blocks new damage and pauses attacks
 * until a fall or teleport animation clears it. Each action reassigns the animator's
 * AnimationEventTriggered and AnimationCompleted callbacks, so the most recent action decides what
 * happens when a clip ends.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using System;

public class WaterTrindun : WaterUnitControl, ITrindun 
{

    /// <summary>
    /// Enabled by the Melee branch of the attack loop.
    /// </summary>
    public GameObject AttackCollider;
    /// <summary>
    /// Prefab instantiated for each Shooter ranged attack.
    /// </summary>
    public GameObject Arrow;
    /// <summary>
    /// Prefab instantiated for each HeavyShooter ranged attack.
    /// </summary>
    public GameObject Roket;

    /// <summary>
    /// Set on the first PassWayByPoints call so the path is loaded only then.
    /// </summary>
    private bool _startMovment;

    /// <summary>
    /// Wraps _alreadyPunched; a finished punch animation resets it to false.
    /// </summary>
    public bool IsPunched
    {
        get
        {
            return _alreadyPunched;
        }

        set
        {
            _alreadyPunched = value;
        }
    }

    /// <summary>
    /// True from an accepted hit until the fall or teleport animation completes; while set,
    /// TrindunGetDamage ignores damage and the attack loop skips turns.
    /// </summary>
    private bool _isHited;
    /// <summary>
    /// Once true, the attack loop ends at its next turn.
    /// </summary>
    private bool _finallyDead;
    private bool _isRotated;
    /// <summary>
    /// Target picked each attack turn; the animation event reads it again later, so it may be null
    /// by the time the clip reaches its event.
    /// </summary>
    private UnitControl _currentEnemy;
    private GameObject _currentBullet;
    /// <summary>
    /// Animation on the health HUD, replayed on each health loss.
    /// </summary>
    private Animation _healsAnim;
    private bool _alreadyPunched;

    /// <summary>
    /// Stats cast to the Trindun type; supplies walk speed and the attack delay range.
    /// </summary>
    private TrindunStats _trindunStats;

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }
    /// <summary>
    /// Sets unit identity and the idle sound loop, applies speed, reparents the moving parent,
    /// reads force multipliers, draws a random water current, picks the HUD icon, starts walking
    /// and runs the tutorial once.
    /// </summary>
    protected override void InitializeControl()
    {
        UnitName = "WaterTrindun";
        ThisUnitType = UnitType.WaterTrindun;
        EnemyType = EnemyType.Civilian;

        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("TrindunIdle"));
        
        // The cast throws InvalidCastException if Stats is not a TrindunStats.
        _trindunStats = (TrindunStats)Stats;

        moveSpeedModifier = _trindunStats.speed;

        // The parent object carries the path tween, so it is moved under GameController.ToShake
        // and follows that object's transform.
        UnitParent = gameObject.transform.parent.gameObject;
        UnitParent.transform.SetParent(GameController.ToShake.transform);
        
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.WaterTrindun);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.WaterTrindun);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.WaterTrindun);

        // Integer Random.Range(0, 2) returns 0 or 1, so the sign is a coin flip; e.g. a draw of
        // 2.0 and 0 gives -2.0.
        waterCurrent = UnityEngine.Random.Range(1.2f, 3.6f) * ((UnityEngine.Random.Range(0, 2) == 1) ? 1 : -1);

        AliveTk2DAnimator.Play("trindun_walk");

        // Because the path tween is speed based, this is units per second; e.g. moveSpeed 2 and
        // speed 1.5 walk at 3.
        moveSpeed *= moveSpeedModifier;

        _healsAnim = GameController.TrindunHealth.GetComponent<Animation>();

        // The HUD counter shows teleports left while any remain, otherwise the shared health.
        if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount > 0)
        {
            SetTrindumTeleportsIcon();
        }
        else
        {
            SetTrindumHealsIcon();
        }
        
        // In TimeMode the unit only changes opacity and the HUD stays hidden; TrindunGetDamage
        // also ignores all damage there.
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            ChangeOpacity();
        }

        if (PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
        {
            GameController.TrindunUi.SetActive(true);
            GameController.TrindunUi.transform.DOPunchScale(new Vector3(0.3f,0.3f,1), 0.25f, 1, 0);
        }

        PassWayByPoints();
        // Both tutorial commands run in order through one invoker, then the key is stored so later
        // spawns skip them.
        if (!ObscuredPrefs.HasKey("TrindunTutorial"))
        {
            var invoker = new CommandInvoker();
            var receiver = FindObjectOfType<TutorialReceiver>();

            ICommand command = new TrindunTutorailCmd(receiver);
            invoker.SetCommand(command);
            invoker.Run();
            command = new TrindunTutorail2Cmd(receiver);
            invoker.SetCommand(command);
            invoker.Run();
            ObscuredPrefs.SetBool("TrindunTutorial", true);
        }
    }

    /// <summary>
    /// Shows the teleport icon at half scale, puts the booster count (cast to int) in the counter
    /// and hides the heart.
    /// </summary>
    private void SetTrindumTeleportsIcon()
    {
        GameController.TrindunSpriteUi.SetSprite("trindun_help");
        GameController.TrindunSpriteUi.scale = new Vector3(.5f, .5f, 1);
        GameController.TrindunHealthTextValue = (int)BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount;
        GameController.TrindunHeart.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the heart and head icon and puts the shared health in the counter.
    /// </summary>
    private void SetTrindumHealsIcon()
    {

        GameController.TrindunHeart.gameObject.SetActive(true);
        GameController.TrindunSpriteUi.SetSprite("head");
        GameController.TrindunSpriteUi.scale = new Vector3(.85f, .85f, 1);
        GameController.TrindunHealthTextValue = GameController.trindunHealth;
    }

    /// <summary>
    /// Every resume refetches the full path for this side and trims it, so no trimmed path is kept
    /// between tweens.
    /// </summary>
    private List<Vector3> GetWaypointsLine()
    {
        List<Vector3> points = waypoint.GetWaterSwordsmanPath(SpawnFromLeft, true);
        return points;
    }

    /// <summary>
    /// Places the parent at the first waypoint, mirrors it when spawned from the right, then tweens
    /// it along a Catmull-Rom curve through all points at moveSpeed units per second, calling
    /// WayIsPassed at the end.
    /// </summary>
    void PassWayByPoints()
    {
        List<Vector3> points = new List<Vector3>();

        if (!_startMovment)
        {
            _startMovment = true;
            points = GetWaypointsLine();
        }

        AliveTk2DAnimator.Play("trindun_walk");

        UnitParent.transform.position = points[0];
        if (!SpawnFromLeft)
        {
            // Negating the absolute x scale faces left while keeping the size.
            UnitParent.transform.localScale = new Vector3(-Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y,UnitParent.transform.localScale.z);
        }
        UnitParent.transform.DOPath(points.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.red)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(WayIsPassed);
    }
    /// <summary>
    /// Reaching the end hides the HUD, unregisters the unit and destroys the whole parent
    /// hierarchy.
    /// </summary>
    void WayIsPassed()
    {
        GameController.TrindunUi.SetActive(false);
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    /// <summary>
    /// Cuts the path at the waypoint nearest startWaypoint and walks the rest; e.g. 10 points with
    /// nearest index 7 gives GetRange(7, 3), points 7 to 9. The unit snaps to that waypoint first.
    /// </summary>
    private void ResumePathFromPoint(List<Vector3> allPath, Vector3 startWaypoint)
    {
        int indexInPath = ReturnNearestWaypointIndexInListToPosition(allPath, startWaypoint);

        int rangeFromIndex = allPath.Count - indexInPath;

        List<Vector3> points = allPath.GetRange(indexInPath, rangeFromIndex);

        SetTrindunLookForward(true);
        UnitParent.transform.position = points[0];
        
        // A single remaining point means the nearest waypoint was the last one, so the walk counts
        // as done.
        if (points.Count < 2)
        {
            WayIsPassed();
            return;
        }
        UnitParent.transform.DOPath(points.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.red)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .OnComplete(WayIsPassed);        
    }

    /// <summary>
    /// Linear scan by 2D distance (z ignored); strict comparison keeps the earlier index on ties,
    /// and the 999 start means that if no point lies closer than 999, index 0 is returned.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
    {
        int retIndex = 0;
        float distToNearestWaypoint = 999;
        for(int i = 0; i < waypoints.Count; i++)
        {
            float dist = Vector2.Distance(position, waypoints[i]);
            if(distToNearestWaypoint > dist)
            {
                distToNearestWaypoint = dist;
                retIndex = i;
            }
        }
        return retIndex;
    }
    
    /// <summary>
    /// Forward means toward the path's end: positive x scale for left spawns, negative for right
    /// spawns. The two conditions exclude each other, so exactly one branch runs.
    /// </summary>
    private void SetTrindunLookForward(bool forward)
    {
        if (forward && SpawnFromLeft || !forward && !SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }
        if (forward && !SpawnFromLeft || !forward && SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(-Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
        }
    }

    /// <summary>
    /// Contacts are ignored once shared health is zero or below; the unit is sought on the
    /// collider's object, then its parents, and may still be null.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (GameController.trindunHealth <= 0)
        {
            return;
        }
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null) { 
            unit = coll.GetComponentInParent<UnitControl>(); }
        UnitHitedBy(unit);
    }

    /// <summary>
    /// Fires every physics step while overlapping; the _isHited check in TrindunGetDamage keeps one
    /// overlap from stacking hits during the fall.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (GameController.trindunHealth <= 0)
        {
            return;
        }
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null) { unit = coll.GetComponentInParent<UnitControl>(); }
        UnitHitedBy(unit);
    }
    
    /// <summary>
    /// Only a dead enemy (Health &lt;= 0) that still has stone charge, may damage others and moves
    /// at least 40% of SwipeVelocity hurts the unit; e.g. with SwipeVelocity 10 it needs speed 4 or
    /// more.
    /// </summary>
    protected override void UnitHitedBy(UnitControl unit)
    {
        if (unit == null || unit.Health > 0 || _isHited)
        {
            return;
        }

        if (unit.StoneModeCharge <= 0 || unit.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude < (SwipeVelocity * .4f) || !unit.CanDamageOther)
        {
            return;
        }

        // Infantry, light and hard technique lose 2 stone charge per hit, exploding units are set
        // off through UnitClicked, and small units cause nothing.
        var enemyDamage = 0;
        var swipeChargeDamage = 2;
        switch (unit.EnemyType)
        {
            case EnemyType.Infantry:
                unit.StoneModeCharge -= swipeChargeDamage;
                enemyDamage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.Infantry);
                break;
            case EnemyType.LightTechnique:
                unit.StoneModeCharge -= swipeChargeDamage;
                enemyDamage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.LightTechnique);
                break;
            case EnemyType.ExplodingUnits:
                unit.UnitClicked();
                enemyDamage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.ExplodingUnits);
                break;
            case EnemyType.HardTechnique:
                unit.StoneModeCharge -= swipeChargeDamage;
                enemyDamage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.HardTechnique);
                break;
            case EnemyType.SmallUnits:
                return;
            default:
                Debug.LogError("Dont Set reaction for this type ->" + unit.EnemyType);
                break;
        }
        TrindunGetDamage(enemyDamage);
    }

    /// <summary>
    /// Player taps cost TrindunTapDamage through the same damage path as enemy hits.
    /// </summary>
    public override void UnitClicked()
    {
        var pixieDamage = EnemyStats.Instance.TrindunTapDamage;
        TrindunGetDamage(pixieDamage);
    }

    /// <summary>
    /// Swipes cost the same as taps.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        var pixieDamage = EnemyStats.Instance.TrindunTapDamage;
        Debug.Log("Trindun Swiped");
        TrindunGetDamage(pixieDamage);
    }

    /// <summary>
    /// Stops walking, plays the teleport clip at unit sprite scale, jumps to a random waypoint on
    /// the clip's event, and on completion lifts the unit, clears _isHited and resumes the path
    /// from there. Integer Random.Range excludes the max, so 12 waypoints give indices 2 to 8.
    /// </summary>
    private void TrindunTeleport()
    {
        tk2dSprite sprite = AliveTk2DAnimator.gameObject.GetComponent<tk2dSprite>();

        // Kept so the sprite's own scale returns after the clip forces it to one.
        Vector3 trindunSpriteScale = sprite.scale;

        UnitParent.transform.DOKill();

        List<Vector3> path = GetWaypointsLine();
        
        int randomPositionInPath = UnityEngine.Random.Range(2, path.Count - 3);


        sprite.scale = Vector3.one;
        AliveTk2DAnimator.Play("trindun_teleport");
        
        SoundManager.PlaySFX("TeleportActivate");
        UnitParent.transform.position += new Vector3(0, -1f, 0);

        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            UnitParent.transform.position = path[randomPositionInPath];
        };

        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            UnitParent.transform.position += new Vector3(0, .5f, 0);
            _isHited = false;
            sprite.scale = trindunSpriteScale;
            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(path, path[randomPositionInPath]);
        };
        
    }

    /// <summary>
    /// Ignored in TimeMode, while _isHited, at game end or in a cutscene. Otherwise one teleport is
    /// spent if any remain; with none, shared health drops by the damage and at zero or below the
    /// unit dies.
    /// </summary>
    private void TrindunGetDamage(int gotedDamage)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
            return;

        if (_isHited || GameController.isGameEnd || GameController.cutscene)
        {
            return;
        }
        _isHited = true;
        Vibration.Vibrate(250);
        TouchAnim();
        GoopaloEmotions.SetScaryFace();
        GameController.GoopGotDamageAnimation();
        if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount > 0)
        {
            // Spending a teleport also counts it in PlayerData; health is untouched on this
            // branch.
            BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount--;
            PlayerData.Instance.TrindunTeleports++;
            TrindunTeleport();
            GameController.GetDamageUiAnim(GameController.TrindunHealth.transform.position, "-" + 1);
            // When the last teleport is spent, the HUD returns to the health icon.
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
            GameController.trindunHealth -= gotedDamage;
            if (GameController.trindunHealth <= 0)
            {
                // The return skips the face-reset coroutine, so the scared face stays on death.
                TrindunDie();
                return;
            }
            else
            {
                TrindunGetDamageAnim();
                GameController.GetDamageUiAnim(GameController.TrindunHealth.transform.position, "-" + gotedDamage);
                _healsAnim.Play(PlayMode.StopAll);
                // Counts the HUD number from its shown value to the new health over one second;
                // e.g. health 5 hit for 2 rolls from 5 to 3.
                DOTween.To(() => GameController.TrindunHealthTextValue, x => GameController.TrindunHealthTextValue = x, GameController.trindunHealth, 1f);
            }
        }
        StartCoroutine(EmoutionChangeDelay());
    }

    /// <summary>
    /// After half a second shows the fury face while the fury booster is active, else the normal
    /// face unless Goopalo's health is exactly zero.
    /// </summary>
    IEnumerator EmoutionChangeDelay()
    {
        float delayBeforEmotionChange = 0.5f;
        yield return new WaitForSeconds(delayBeforEmotionChange);
        if (GameController.BoosterFuryActivated)
        {
            GoopaloEmotions.SetFuryFace();
        }
        else if(GameController.GoopaloCurrentHealth != 0)
        {
           GoopaloEmotions.SetNormalFace();
        }
    }
    /// <summary>
    /// Marks the unit dead so the attack loop ends, unregisters it, hides the HUD, shows the
    /// corpse, zeroes the anger booster so later attack types read None, and hands the parent to
    /// GoopaloDieFromTrindun.
    /// </summary>
    void TrindunDie()
    {
        GoopaloEmotions.SetScaryFace();
        _finallyDead = true;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        GameController.TrindunUi.SetActive(false);

        start_death_sequence();

        GameController.TrindunDead = true;
        BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount = 0;

        GameController.GoopaloDieFromTrindun(this.UnitParent);
    }

    /// <summary>
    /// A right-spawned corpse gets positive x scale and the flipped dead object; a left-spawned one
    /// uses the plain dead object.
    /// </summary>
    public override void start_death_sequence()
    {
        base.start_death_sequence();
        if (!SpawnFromLeft)
        {
            UnitParent.transform.localScale = new Vector3(Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y,UnitParent.transform.localScale.z);
            EnemyStateDeadFlipped.SetActive(true);
            
        }
        else
        {
            EnemyStateDead.SetActive(true);
        }
        EnemyStateLife.SetActive(false);
    }

    //Attacking section
    public TrindunAttackType TrindunAttackType
    {
        // Anger booster count to attack mode: 0 None, 1 to 2 Melee, 3 to 4 Shooter, any other
        // value such as 5 or more HeavyShooter.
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

    /// <summary>
    /// The first attack waits two seconds after Start.
    /// </summary>
    void Start()
    {
        StartCoroutine(DelayBeforFirstAttack(2f));
    }

    public IEnumerator DelayBeforFirstAttack(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_trindunStats.GetTrindumAttackDelayByTrindumAttack)));
    }

    /// <summary>
    /// Float Random.Range includes both ends; x is the minimum and y the maximum, e.g. (2, 5) gives
    /// 2 to 5 seconds.
    /// </summary>
    private float GetCurrentTrindumAttackDelay(Vector2 trindumAttackDelayByTrindumAttack)
    {
        float retDelay = UnityEngine.Random.Range(trindumAttackDelayByTrindumAttack.x, trindumAttackDelayByTrindumAttack.y);
        return retDelay;
    }

    /// <summary>
    /// Each call plays one attack turn, waits, then starts a fresh coroutine for the next turn with
    /// a new random delay, looping until health is zero or below or the unit is dead. A hit in
    /// progress skips the attack but keeps the loop going.
    /// </summary>
    private IEnumerator TrindunAttack(float currentTrindumAttackDelay)
    {

        if (GameController.trindunHealth <= 0 || _finallyDead)
        {
            yield break;
        }

        if (_isHited)
        {
            yield return new WaitForSeconds(currentTrindumAttackDelay);
            StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_trindunStats.GetTrindumAttackDelayByTrindumAttack)));
            yield break;
        }

        switch (TrindunAttackType)
        {
            case TrindunAttackType.None:
                {
                    break;
                }
            case TrindunAttackType.Melee:
                {
                    AttackCollider.SetActive(true);

                    break;
                }
            case TrindunAttackType.Shooter:
                {
                    ReturnClousestEnemy(ref _currentEnemy);
                    // With no target the next turn comes after only 1 second.
                    if (!_currentEnemy)
                    {
                        currentTrindumAttackDelay = 1;
                    }
                    else
                    {
                        // True when the target is behind the walking direction.
                        bool needUnfold = NeedUnfold(transform.position.x, _currentEnemy.transform.position.x);
                        float distanceToEnemy = Vector2.Distance(_currentEnemy.transform.position, transform.position);
                        // Targets closer than 1.5 units get a punch instead of a shot.
                        if (distanceToEnemy < 1.5f)
                        {
                            PunchAttack(_currentEnemy, needUnfold);
                        }
                        else
                        {
                            AttackAnimate(needUnfold);
                            // The arrow spawns at the clip's event, at the unit's position, and
                            // FlyingLogic steers it to the target's transform.
                            AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
                            {
                                if (_currentEnemy == null)
                                {
                                    currentTrindumAttackDelay = 1;
                                }
                                else
                                {
                                    _currentBullet = CreateBullet(Arrow);
                                    _currentBullet.AddComponent<FlyingLogic>();
                                    FlyingLogic flyLogic = _currentBullet.GetComponent<FlyingLogic>();
                                    flyLogic.FlyToTarget(this, _currentEnemy.transform, false);
                                }
                            };
                            
                            if (_currentBullet)
                            {
                                Destroy(_currentBullet.gameObject, 2f);
                            }
                        }
                    } 
                    break;
                }
            case TrindunAttackType.HeavyShooter:
                {
                    // Unlike Shooter, this mode targets the nearest living enemy of any
                    // non-civilian type.
                    ReturnClousestEnemy(ref _currentEnemy);
                    if (_currentEnemy == null)
                    {
                        currentTrindumAttackDelay = 1;
                    }
                    else
                    {
                        bool needUnfold = NeedUnfold(transform.position.x, _currentEnemy.transform.position.x);
                        float distanceToEnemy = Vector2.Distance(_currentEnemy.transform.position, transform.position);
                        if (distanceToEnemy < 1.5f)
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
                                    currentTrindumAttackDelay = 1;
                                }
                                else
                                {
                                    _currentBullet = CreateBullet(Roket);
                                    // Pushes the rocket 2 units toward the target; e.g. bullet at
                                    // (0,0) and enemy at (5,0) moves it to (2,0).
                                    Vector3 attackDir = _currentEnemy.transform.position - _currentBullet.transform.position;
                                    attackDir.Normalize();
                                    _currentBullet.transform.position = _currentBullet.transform.position + attackDir * 2f;

                                    _currentBullet.AddComponent<FlyingLogic>();
                                    FlyingLogic flyLogic = _currentBullet.GetComponent<FlyingLogic>();

                                    flyLogic.FlyToTarget(this, _currentEnemy.transform, true);
                                }
                            };

                            if (_currentBullet)
                            {
                                Destroy(_currentBullet, 2f);
                            }
                        }
                    }
                    break;
                }
        }

        // The delay may have been forced to 1 when no target was found.
        yield return new WaitForSeconds(currentTrindumAttackDelay);

        StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_trindunStats.GetTrindumAttackDelayByTrindumAttack)));
    }

    /// <summary>
    /// Picks one of two punch clips by coin flip, turns toward the target if needed and stops
    /// walking. The event deals damage once, then clears itself; completion faces forward, resumes
    /// the path from the nearest waypoint, resets IsPunched and clears itself.
    /// </summary>
    public void PunchAttack(UnitControl unit, bool needRotate)
    {
        bool randomAttackTypeIndex = Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
        if (GameController.trindunHealth < 0)
        {
            return;
        }
        if (needRotate)
        {
            SetTrindunLookForward(false);
        }
        UnitParent.transform.DOKill();
        AliveTk2DAnimator.Play(randomAttackTypeIndex ? "trindun_attack_1" : "trindun_attack_2");
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            // Integer Random.Range excludes the max, so damage is 30 to 69, stored as float.
            float attackDamage = UnityEngine.Random.Range(30, 70);
            // The target must carry a phy2d component, or GetComponent returns null and the call
            // throws.
            unit.GetComponent<phy2d>().TrindunAttack(attackDamage);
            AliveTk2DAnimator.AnimationEventTriggered = null;
        };

        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            SetTrindunLookForward(true);
            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
            IsPunched = false;

            AliveTk2DAnimator.AnimationCompleted = null;
        };
        
    }
    private GameObject CreateBullet(GameObject bulletPrefab)
    {
        // Spawns at the unit's position with the prefab's own rotation.
        GameObject retObj = Instantiate(bulletPrefab, transform.position, bulletPrefab.transform.rotation);
        return retObj;
    }
    /// <summary>
    /// Returns true only when the enemy lies against the travel direction, e.g. a left spawn at x 3
    /// with an enemy at x 1; equal x gives false.
    /// </summary>
    private bool NeedUnfold(float unitPositionX, float enemyPositionX)
    {
        bool retValue = (unitPositionX > enemyPositionX && SpawnFromLeft) || (unitPositionX < enemyPositionX && !SpawnFromLeft);
        if ((unitPositionX > enemyPositionX && !SpawnFromLeft) || (unitPositionX < enemyPositionX && SpawnFromLeft))
        {
            retValue = false;
        }
        return retValue;
    }
    /// <summary>
    /// Writes the target through ref, and writes null when the mode has no ranged target or none
    /// qualifies.
    /// </summary>
    private void ReturnClousestEnemy(ref UnitControl enemy)
    {
        switch (TrindunAttackType)
        {
            case TrindunAttackType.None:
            case TrindunAttackType.Melee:
                {
                    break;
                }
            case TrindunAttackType.Shooter:
                {
                    List<UnitControl> pureansAndtnt = new List<UnitControl>();

                    List<UnitControl> aliveEnemies = ReturnAliveEnemyList();

                    if (aliveEnemies.Count > 0)
                    {
                        foreach (var item in aliveEnemies)
                        {
                            // Shooter mode only aims at infantry and TntMan units.
                            if (item.EnemyType == EnemyType.Infantry || item is TntMan)
                            {
                                pureansAndtnt.Add(item);
                            }
                        }
                        if (pureansAndtnt.Count > 0)
                        {
                            enemy = ReturnNearestEnemyInList(pureansAndtnt);
                            return;
                        }
                    }
                    break;
                }
            case TrindunAttackType.HeavyShooter:
                {
                    List<UnitControl> aliveEnemies = ReturnAliveEnemyList();
                    if (aliveEnemies.Count > 0)
                    {
                        enemy = ReturnNearestEnemyInList(aliveEnemies);
                        return;
                    }
                    break;
                }
        }

        enemy = null;
    }
    /// <summary>
    /// Copies SpawnedUnits values into a new list before scanning, then keeps units that still
    /// exist, are neither Civilian nor None (which leaves this Civilian unit out) and are alive.
    /// </summary>
    private List<UnitControl> ReturnAliveEnemyList()
    {
        List<UnitControl> retList = new List<UnitControl>();
        if (GameController.SpawnedUnits.Count < 1)
        {
            return retList;
        }

        List<UnitControl> unitsList = new List<UnitControl>(GameController.SpawnedUnits.Values);

        foreach (UnitControl unit in unitsList)
        {
            if (unit)
            {
                if (unit.EnemyType.Equals(EnemyType.Civilian) || unit.EnemyType.Equals(EnemyType.None)) { continue; }
                if (unit.IsAlive)
                {
                    retList.Add(unit);
                }
            }
        }
        return retList;
    }
    /// <summary>
    /// Nearest by 2D distance from this unit; ties keep the first, and units 999 or more away are
    /// never returned, giving null.
    /// </summary>
    private UnitControl ReturnNearestEnemyInList(List<UnitControl> units)
    {
        UnitControl retUnitControl = null;
        float distToNearestUnit = 999;
        foreach (UnitControl unit in units)
        {
            float distanceToUnit = Vector2.Distance(transform.position, unit.transform.position);
            if (distToNearestUnit > distanceToUnit)
            {
                distToNearestUnit = distanceToUnit;
                retUnitControl = unit;
            }
        }
        return retUnitControl;
    }
    /// <summary>
    /// Skipped when health is below zero. Turns if needed, stops walking, plays the bow or bazooka
    /// clip by mode, and on completion faces forward, resumes the path from the nearest waypoint
    /// and clears the handler.
    /// </summary>
    private void AttackAnimate(bool needRotate)
    {
        if (GameController.trindunHealth < 0)
        {
            return;
        }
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
        AliveTk2DAnimator.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
        {
            SetTrindunLookForward(true);
            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
            AliveTk2DAnimator.AnimationCompleted = null;
        };
    }
    /// <summary>
    /// Stops walking for the fall clip; its completion clears _isHited, which allows new damage and
    /// attacks again, then resumes the path from the nearest waypoint.
    /// </summary>
    private void TrindunGetDamageAnim()
    {
        UnitParent.transform.DOKill();
        AliveTk2DAnimator.Play("trindun_fall");
        AliveTk2DAnimator.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
        {
            _isHited = false;
            AliveTk2DAnimator.Play("trindun_walk");
            ResumePathFromPoint(GetWaypointsLine(), UnitParent.transform.position);
        };
    }
    /// <summary>
    /// Jolts the sprite object, not the moving parent, 0.3 up over 0.3 s with 10 vibrations, so the
    /// path tween is untouched; only while health is above zero.
    /// </summary>
    public void Shake()
    {
        if (GameController.trindunHealth > 0)
        {
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1f, false);
        }
    }
    /// <summary>
    /// Stops the Animation, kills the path tween and pauses the sprite animator, then sets isFreez.
    /// </summary>
    public override void Freez()
    {
        var anim = GetComponent<Animation>();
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
    /// The path tween was killed on freeze, so walking restarts from the waypoint nearest the
    /// current position before the animator resumes.
    /// </summary>
    public override void UnFreez()
    {
        var anim = GetComponent<Animation>();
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

    /// <summary>
    /// Marking the unit dead ends the attack loop at its next turn.
    /// </summary>
    public override void OnDestraction()
    {
        _finallyDead = true;
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }
}
