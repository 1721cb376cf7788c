/*
 * A two-phase miniboss driven by DOTween paths and tk2d animation callbacks. In the first phase it
 * moves between waypoint points, firing pooled laser shots from its own side and crossing to the
 * other side once its shot count runs out. In the second phase, which starts immediately when
 * PlayerData.Instance.IsMonsterTesla is set, it wanders or roars while an idle timer counts down
 * in Update, then runs to a goop point and strikes. currShootsCount is shared by both phases:
 * animation-event callbacks decrement it, and it decides both the next path and when idling
 * resumes. Clicks, swipes and contacts reduce Health, and reaching zero runs start_death_sequence
 * and then DestroyUn.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Tesla : UnitControl
{
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnim;
    [SerializeField] private tk2dSpriteAnimator DeadExplodeAnimFlipped;
    /// <summary>
    /// Blocks re-entry into AnimateShoot until the Fire animation completes; EndFirstPhase also
    /// clears it.
    /// </summary>
    private bool isAttacking = false;
    /// <summary>
    /// Shots left on the current side. In the first phase GetPath reads it to choose a same-side or
    /// opposite-side target.
    /// </summary>
    private int currShootsCount;
    /// <summary>
    /// Starts at TeslaPoints.Length, which Random.Range(0, Length) never returns, so the first
    /// GetPath loop may accept any index.
    /// </summary>
    private int _lastPointIndex;
    private TeslaStats _teslaStats;
    [HideInInspector] public bool AlreadySwiped;
    /// <summary>
    /// Inclusive float range (x to y) that GenerateShootCount draws from; the second phase replaces
    /// it.
    /// </summary>
    private Vector2 shootsAtPosition;
    private Vector2 idleTime;
    /// <summary>
    /// Seconds of wandering left in the second phase. While positive, StartMovingMonster wanders;
    /// otherwise it attacks.
    /// </summary>
    private float currIdleTime;
    private bool secondPhase = false;

    public GameObject monsterCollider;
    [SerializeField] private HealsBar healsBar;
    Vector3 healsBarRegularPosition;
    [SerializeField] GameObject[] _brokenParts;
    [SerializeField] GameObject[] _brokenPartsFlipped;
    [SerializeField] Transform _shootPoint;
    private Transform _goopaloBody;
    [SerializeField] private Transform _shootsCountainer;
    /// <summary>
    /// Largest distance between the monster collider and the nearest point of the goop collider at
    /// which a second-phase strike still deals damage.
    /// </summary>
    private float _hitDistance = 1.8f;

    AudioSource _teslaSound;
    AudioSource _BlackMouthSound;
    /// <summary>
    /// Position used when the unit faces right to left, together with a 180° Y rotation.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(1.3f, 3.85f, 0);
    /// <summary>
    /// Chance per wander step of roaring instead of running, about 29%.
    /// </summary>
    float roarChance = .29f;
    float idleSpeed = 5;

    public string startClip = string.Empty;
    public string phaseClip = string.Empty;
    public string deathClip = string.Empty;

    private List<Vector3> _currentPath = new List<Vector3>();
    private Queue<LazerShot> _shootsPool = new Queue<LazerShot>();

    protected override void InitializeControl()
    {
        this.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "Tesla";
        ThisUnitType = UnitType.Tesla;
        UnitParent = gameObject.transform.parent.gameObject;
        // Stats must be a TeslaStats, or this cast throws InvalidCastException.
        _teslaStats = (TeslaStats)Stats;
        Health = _teslaStats.Heals;
        healsBar.Initialization((int)Health);
        healsBarRegularPosition = healsBar.transform.localPosition;
        moveSpeedModifier = _teslaStats.speed;
        UnitDamage = _teslaStats.damage;
        shootsAtPosition = _teslaStats.ShootsAtPosition;
        GenerateShootCount();
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Tesla);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Tesla);

        // Both speeds are scaled by first-phase factors here. InitializeSecondPhase divides these
        // factors back out before applying the second-phase ones.
        idleSpeed *= _teslaStats.idleSpeed;
        moveSpeed *= moveSpeedModifier;       
        EnemyType = EnemyType.MiniBoss;
        // Requires an object tagged PiranhaHitZone; without one, FindGameObjectWithTag returns
        // null and .transform throws.
        _goopaloBody = GameObject.FindGameObjectWithTag("PiranhaHitZone").transform;
        // The pool must be filled before any path starts, because the first TryShoot can dequeue
        // from it.
        InitLazers();
        _lastPointIndex = waypoint.TeslaPoints.Length;
        if (PlayerData.Instance.IsMonsterTesla)
            EndFirstPhase();
        else
        {
            FirstMoving();
            StartCoroutine(PlaySound());
            GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.Tesla);
        }
    }

    private IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.1f);
        _teslaSound = SoundManager.PlaySFXLoop(EnemyStateLife, "tesla_normal_idle", true);
        _BlackMouthSound = SoundManager.PlaySFXLoop(gameObject, "BM_song_05", true);
    }

    private void FirstMoving()
    {
        StartMoving(GetPath());
    }

    private void EndFirstPhase()
    {
        // Kills the first-phase tweens and clears pending animator callbacks so that a queued Fire
        // event cannot shoot or decrement counts after the switch. It also undoes the −30° tilt
        // used on crossing paths.
        UnitParent.transform.DOKill();
        AliveTk2DAnimator.AnimationEventTriggered = null;
        AliveTk2DAnimator.AnimationCompleted = null;
        UnitParent.transform.rotation = Quaternion.identity;
        transform.localEulerAngles = new Vector3(0, 0, 0);
        isAttacking = false;
        GetComponent<Collider2D>().enabled = false;
        currShootsCount = 0;
        StopCoroutine(GameController.Freez());
        GameController.FreezEnd(true);
        GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.TeslaSecondPhase);
        InitializeSecondPhase();
    }

    private void InitializeSecondPhase()
    {
        secondPhase = true;
        UnitDamage = _teslaStats.DamageSecond;
        // Replaces the first-phase factor: base 2 with speed 1.5 gives 3, and 3 / 1.5 ×
        // SpeedSecond 2 gives 4. A zero speed factor here divides by zero.
        moveSpeed = moveSpeed / _teslaStats.speed * _teslaStats.SpeedSecond;
        idleSpeed = idleSpeed / _teslaStats.idleSpeed * _teslaStats.idleSpeedSecond;
        shootsAtPosition = _teslaStats.ShootsAtPositionSecond;
        idleTime = _teslaStats.monsterIdleTime;
        Health = _teslaStats.HealsSecond;
        healsBar.Initialization((int)Health);
        // Drawn before StartMovingMonster, so a positive idle range makes the monster wander
        // before its first attack.
        GenerateIdleTime();
        StartMovingMonster();
        StartCoroutine(PlaySoundSecondPhase());
    }


    /// <summary>
    /// Every part must share one parent, which is activated through Parts[0]; an empty array
    /// throws. Parts are reparented to NotAUnits so that destroying UnitParent leaves them in
    /// place. They become dynamic bodies, move to the UnderGround layer after 2 seconds, and are
    /// then removed by DestroyByTime.
    /// </summary>
    private void Exploude(GameObject[] Parts)
    {
        Debug.LogError("tesla lag");
        GetComponent<CircleCollider2D>().enabled = false;
        Parts[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < Parts.Length; i++)
        {
            Rigidbody2D part = Parts[i].GetComponent<Rigidbody2D>();
            part.isKinematic = false;
            part.velocity = Vector3.zero;
            part.angularVelocity = 0;
            Parts[i].transform.parent = GameController.NotAUnits;
            Parts[i].AddComponent<DestroyByTime>();
            Parts[i].AddComponent<ChangeLayerByTime>().
                ChangeLayerAfter(2f, LayerMask.NameToLayer("UnderGround"));
        }
    }

    private IEnumerator PlaySoundSecondPhase()
    {
        yield return new WaitForSeconds(0.1f);
        _teslaSound = SoundManager.PlaySFXLoop(EnemyStateLife, "tesla_normal_idle", true);
        _BlackMouthSound = SoundManager.PlaySFXLoop(gameObject, "tesla_crazy_idle", true);
    }

    private void RotateHealth()
    {
        // Mirrors the health bar when the unit faces left, so it stays readable above the flipped
        // sprite.
        if (!SpawnFromLeft)
        {
            healsBar.transform.localPosition = healsBarInvertedPosition;
            healsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            healsBar.transform.localPosition = healsBarRegularPosition;
            healsBar.transform.localEulerAngles = Vector3.zero;
        }
    }

    private void GenerateShootCount()
    {
        // The float overload of Random.Range includes both ends, and the cast truncates. For a
        // range of (2, 4) this gives 2 or 3, and 4 only when exactly 4.0 is drawn.
        currShootsCount = (int)UnityEngine.Random.Range(shootsAtPosition.x, shootsAtPosition.y);
    }

    private void GenerateIdleTime()
    {
        currIdleTime = UnityEngine.Random.Range(idleTime.x, idleTime.y);
    }

    private void InitLazers()
    {
        // Iterating a Transform visits its direct children. Each child is expected to carry a
        // LazerShot.
        foreach (Transform shoot in _shootsCountainer)
        {
            LazerShot shootScript = shoot.GetComponent<LazerShot>();
            _shootsPool.Enqueue(shootScript);
        }
        // Detaching the container lets fired shots move independently of the Tesla's transform and
        // survive its destruction.
        _shootsCountainer.parent = GameController.NotAUnits;
    }

    public void ColliderEnter(Collider2D coll)
    {
        // Also called by TeslaTongue, so contacts with the tongue collider are handled the same
        // way.
        if (Health > 0)
        {
            UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
            if (unit == null)
            {
                unit = coll.GetComponentInParent<UnitControl>();
            }
            UnitHitedBy(unit, 4);
        }
    }
    /// <summary>
    /// Returns true when it has set AlreadySwiped, meaning the caller must clear the flag after its
    /// cooldown. It returns false when nothing was set. A stone-mode unit is ignored while
    /// checkSpeed() is true. The flag is set even when no UnitControl was found.
    /// </summary>
    public bool ColliderStay(Collider2D coll)
    {
        if (Health <= 0 || AlreadySwiped) return false;

        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }
        if (unit != null)
        {
            if (unit.StoneModeActive && checkSpeed()) return false;
            UnitHitedBy(unit);
        }
        AlreadySwiped = true;
        return true;
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        ColliderEnter(coll);
    }
    /// <summary>
    /// Unity runs OnTriggerStay2D as a coroutine here. This gives one hit per 0.1 s per contact
    /// instead of one per physics step.
    /// </summary>
    IEnumerator OnTriggerStay2D(Collider2D coll)
    {
        if (!ColliderStay(coll)) yield break;

        yield return new WaitForSeconds(0.1f);
        AlreadySwiped = false;
    }


    /// <summary>
    /// Same hit-and-cooldown logic as ColliderStay, for solid collisions; it shares the
    /// AlreadySwiped flag with the trigger path.
    /// </summary>
    IEnumerator OnCollisionStay2D(Collision2D collision)
    {
        if (Health <= 0 || AlreadySwiped) yield break;

        UnitControl enemy = collision.gameObject.GetComponent<UnitControl>();
        if (enemy == null)
        {
            enemy = collision.gameObject.GetComponentInParent<UnitControl>();
        }
        if (enemy != null)
        {
            if (enemy.StoneModeActive && checkSpeed()) yield break;
            UnitHitedBy(enemy);
        }
        AlreadySwiped = true;
        yield return new WaitForSeconds(0.1f);
        AlreadySwiped = false;
    }

    private void DestroyUn()
    {
        stop_kinematics();
        // In monster mode the death clip plays first and UnitDies runs when it ends. Otherwise the
        // boss wave ends at once. Exploude still works after UnitDies because Unity's Destroy
        // takes effect only at the end of the frame.
        if (PlayerData.Instance.IsMonsterTesla)
            GameController.PlayClip(deathClip, UnitDies, 0.5f);
        else
        {
            GameController.IsBossWave = false;
            GameController.EndLevel();
            UnitDies();
            if (SpawnFromLeft)
                Exploude(_brokenParts);
            else
                Exploude(_brokenPartsFlipped);
        }
    }
    protected override void UnitDies()
    {
        base.UnitDies();
        _BlackMouthSound.Stop();
        // Outside monster mode the boss narrative follows. In monster mode the game is flagged as
        // ended and spawning stops.
        if (!PlayerData.Instance.IsMonsterTesla)
            GameController.StartBossNarrative(Boss.Tesla, 2 );
        else
        {
            GameController.isGameEnd = true;
            GameController.roundFinished = true;
            GameController.spawn = false;
            GameController.EndLevel();
        }         
        Destroy(UnitParent);
    }

    public override void PlayHitSound()
    {
        // With the monster collider inactive the hit is voiced as BlackMouth; with it active, as
        // metal.
        if (!monsterCollider.activeSelf)
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("BlackMouthDie"), false);
        else
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"), false);
    }

    private void StartMoving(List<Vector3> path)
    {
        // The path needs at least two points. Mathf.Sign(0) is 1, so x = 0 counts as the right
        // side.
        UnitParent.transform.position = path[0];

        // A sign change in x marks a crossing leg, for example from −3 to 4. That leg uses
        // idleSpeed, a −30° tilt and look-ahead, fires no shots, and ends in
        // PhaseFinishedOpposite.
        if (Mathf.Sign(path[0].x) != Mathf.Sign(path[1].x))
        {
            StartCoroutine(DoNextFrame(() => transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z)));
            transform.localEulerAngles = new Vector3(0, 0, -30);

            UnitParent.transform.DOPath(path.ToArray(), idleSpeed, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.InOutSine).SetLookAt(.1f)
                .OnComplete(PhaseFinishedOpposite);

        }
        else
        {
            // A same-side leg sets facing from the start x, moves at moveSpeed, and attempts one
            // shot a frame after the tween starts.
            SpawnFromLeft = path[0].x < 0f;
            RotateHealth();

            if (SpawnFromLeft)
                transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            else
                transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);

            UnitParent.transform.DOPath(path.ToArray(), moveSpeed, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.InOutSine)
            .OnComplete(PhaseFinished);
            StartCoroutine(DoNextFrame(TryShoot));
        }
    }

    private void Update()
    {
        // The countdown pauses while frozen and can end slightly below zero after the last frame's
        // deltaTime.
        if (secondPhase && currIdleTime > 0 && !isFreez)
        {
            currIdleTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// The second-phase loop continues only through tween OnComplete, Roar completion or
    /// AnimateShootMonster completion; nothing else re-enters it.
    /// </summary>
    private void StartMovingMonster()
    {
        if (currIdleTime > 0)
        {
            // Wandering faces by the sign of the unit's own x and runs to a random TeslaPoint on
            // that side.
            SpawnFromLeft = UnitParent.transform.position.x < 0f;
            RotateHealth();
            if (SpawnFromLeft)
                transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            else
                transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            if (UnityEngine.Random.value <= roarChance)
            {
                Roar();
            }
            else
            {
                AliveTk2DAnimator.Play("MonsterRun");
                List<Vector3> path = new List<Vector3>();
                path.Add(UnitParent.transform.position);
                path.Add(waypoint.GetTeslaPoint(UnityEngine.Random.Range(0, waypoint.TeslaPoints.Length), SpawnFromLeft));
                UnitParent.transform.position = path[0];
                UnitParent.transform.DOPath(path.ToArray(), idleSpeed, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.InOutSine)
                    .OnComplete(StartMovingMonster);
            }
        }
        else
        {
            // Refills shots only when they have run out, so an interrupted volley resumes with its
            // remaining count.
            if (currShootsCount <= 0)
            {
                GenerateShootCount();
            }

            AliveTk2DAnimator.Play("MonsterRun");
            List<Vector3> path = new List<Vector3>();
            path.Add(UnitParent.transform.position);
            path.Add(waypoint.GetTeslaGoopaloPoint(UnityEngine.Random.Range(0, waypoint.TeslaGoopaloPoints.Length)));
            // Facing comes from the start x, and AnimateShootMonster re-evaluates it against the
            // goop body on arrival.
            SpawnFromLeft = path[0].x < 0f;
            RotateHealth();

            if (SpawnFromLeft)
                transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            else
                transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            UnitParent.transform.position = path[0];
            UnitParent.transform.DOPath(path.ToArray(), moveSpeed, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased(true).SetEase(Ease.InOutSine)
            .OnComplete(AnimateShootMonster);
        }
    }

    private void Roar()
    {
        AliveTk2DAnimator.Play("Roar");
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("DemonGrrr"), false);
        // The callback clears itself first so it fires once; the roar then resumes the
        // StartMovingMonster loop.
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            StartMovingMonster();
        };
    }

    private IEnumerator DoNextFrame(Action act)
    {
        yield return null;
        act?.Invoke();
    }

    private void TryShoot()
    {
        // Shoots only while still on the approach side of the goop body. For example, coming from
        // the left at x = −5 with the body at 0, it fires; at x = 1 it does not.
        if ((SpawnFromLeft && UnitParent.transform.position.x < _goopaloBody.position.x)
            || (!SpawnFromLeft && UnitParent.transform.position.x > _goopaloBody.position.x))
        {
            AnimateShoot();
        }
    }

    private void PhaseFinished()
    {
        // Stops the path loop once dead, because the tween's OnComplete can still fire.
        if (Health <= 0)
            return;
        StartMoving(GetPath());
    }

    private void PhaseFinishedOpposite()
    {
        if (Health <= 0) return;
        // Each crossing ends with a fresh shot count, and the tilt set for the crossing is
        // cleared.
        GenerateShootCount();
        transform.localEulerAngles = new Vector3(0, 0, 0);
        UnitParent.transform.rotation = Quaternion.identity;
        StartMoving(GetPath());
    }

    /// <summary>
    /// The leg starts at the previous target. The loop draws a new index, different from the last,
    /// whose side matches the rule: with shots left the target must share the start's x sign,
    /// otherwise it must be on the opposite side. For example, with 2 shots and a start at x = −4,
    /// only negative-x points are accepted. The loop exits only if such a point exists.
    /// </summary>
    private List<Vector3> GetPath()
    {
        List<Vector3> path = new List<Vector3>();

        int rand = _lastPointIndex;
        path.Add(waypoint.GetTeslaPoint(_lastPointIndex, SpawnFromLeft));
        bool confirm = false;
        while (rand == _lastPointIndex || !confirm)
        {
            rand = UnityEngine.Random.Range(0, waypoint.TeslaPoints.Length);
            Vector3 getNewPosition = waypoint.GetTeslaPoint(rand, SpawnFromLeft);
            confirm = (currShootsCount > 0) == (Mathf.Sign(path[0].x) == Mathf.Sign(getNewPosition.x));
        }
        _lastPointIndex = rand;

        path.Add(waypoint.GetTeslaPoint(_lastPointIndex, SpawnFromLeft));
        return path;
    }

    private void AnimateShootMonster()
    {
        if (Health <= 0) return;
        AliveTk2DAnimator.Play("MonsterFire");
        // Faces the goop body by relative x rather than by the sign of the unit's own position.
        SpawnFromLeft = UnitParent.transform.position.x < _goopaloBody.position.x;
        RotateHealth();
        if (SpawnFromLeft)
            transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        else
            transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        // On the strike frame, damage applies only within _hitDistance. The reaction side is the
        // nearer bottom corner: leftDist 1.2 against rightDist 3 gives BottomLeftSmall. A shot is
        // spent even on a miss.
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            AliveTk2DAnimator.AnimationEventTriggered = null;
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("TeslaAttack"), false);
            Vector3 hitPoint = monsterCollider.transform.position;

            float leftDist = Math.Abs(hitPoint.x - GameController.goopController.BottomLeftPoint.position.x);
            float rightPoint = Math.Abs(monsterCollider.transform.position.x - GameController.goopController.BottomRightPoint.position.x);

            Vector2 closest = Utility.ClosestPoint(GameController.goopController.hitReactionAnimation.GetComponent<Collider2D>(), monsterCollider.transform.position);
            float dist = Vector2.Distance(closest, monsterCollider.transform.position);

            if (dist < _hitDistance)
            {
                if (leftDist < rightPoint)
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall);
                }
                else
                {
                    GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall);
                }
            }
            currShootsCount--;
        };
        // An empty count draws a new idle time so that the next loop step wanders; otherwise the
        // monster attacks again right away.
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            AliveTk2DAnimator.Play("MonsterRun");
            if (currShootsCount <= 0)
            {
                GenerateIdleTime();
            }
            StartMovingMonster();
        };
    }

    // Shoot must never be called outside!
    protected void AnimateShoot(Action OnComplite = null)
    {
        // When dead, the callback is still invoked so that a caller waiting on it is not left
        // hanging.
        if (isAttacking) return;
        if (Health <= 0)
        {
            OnComplite?.Invoke();
            return;
        }

        isAttacking = true;

        AliveTk2DAnimator.Play("Fire");
        AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
        {
            AliveTk2DAnimator.AnimationEventTriggered = null;
            // The shot is counted before the range check, so an out-of-range Fire still uses one
            // up.
            currShootsCount--;

            if (GameController.ShootRangeIn(SpawnFromLeft, gameObject.transform.position.x))
            {
                SoundManager.PlaySFX(SoundManager.LoadFromGroup("LazerShot"), false);
                LanchLazerSheaf();
            }
        };
        AliveTk2DAnimator.AnimationCompleted = (a, b) =>
        {
            AliveTk2DAnimator.AnimationCompleted = null;
            isAttacking = false;
            AliveTk2DAnimator.Play("Run");
            if (OnComplite != null)
                OnComplite();
        };
    }

    private void LanchLazerSheaf()
    {
        Vector2 moveDrection = SpawnFromLeft ? new Vector2(1, 0) : new Vector2(-1, 0);
        // Dequeue plus immediate Enqueue cycles the pool round-robin. When more shots are fired
        // than the pool holds, the oldest one is re-initialised mid-flight.
        LazerShot shoot = _shootsPool.Dequeue();
        _shootsPool.Enqueue(shoot);
        shoot.InitMove(GameController, _shootPoint.position, new Vector3(0, 0, 0),
                 moveDrection, 20, UnitDamage);
    }

    private void OnDestroy()
    {
    }


    public override void start_death_sequence()
    {
        stop_movement();
        StopAllDoTweens();

        // In the first phase, index 0 is skipped because GetComponentsInChildren includes
        // EnemyStateDead's own Transform. The remaining pieces are detached, sink to UnderGround
        // after 2 s, and are destroyed by time. The collider becomes a trigger so it no longer
        // blocks.
        StartCoroutine(DestroyUnit());

        if (!PlayerData.Instance.IsMonsterTesla)
        {
            Transform[] childs = EnemyStateDead.GetComponentsInChildren<Transform>();

            for (int i = 1; i < childs.Length; i++)
            {
                childs[i].transform.parent = GameController.NotAUnits;
                childs[i].gameObject.AddComponent<DestroyByTime>();
                childs[i].gameObject.AddComponent<ChangeLayerByTime>().
                    ChangeLayerAfter(2f, LayerMask.NameToLayer("UnderGround"));
            }
            GetComponent<CircleCollider2D>().isTrigger = true;
        }
    }

    public void UnitClicked(int damage)
    {
        if (Health <= 0) return;

        // In the second phase, clicks hurt only while the monster collider is active.
        if (secondPhase && !monsterCollider.activeSelf) return;

        GetDamage(damage, healsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"), false);

        if (Health > 0)
        {
            return;
        }

        // Death order matters: counters are updated, then start_death_sequence stops all tweens
        // before DestroyUn ends the level or plays the clip.
        healsBar.HideHeals(0f);

        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }

        start_death_sequence();

        DestroyUn();
    }

    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0) return;

        // As with clicks, in the second phase swipes hurt only while the monster collider is active.
        if (secondPhase && !monsterCollider.activeSelf) return;

        int dmg = (GameController.BoosterFuryActivated) ? 1 : 1;
        GetDamage(dmg, healsBar);

        if (Health > 0)
        {
            return;
        }

        healsBar.HideHeals(0f);

        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }
        if (isSecondary)
        {
            // Counted only for secondary (combo) swipes that kill.
            GameController.KilledWithCombo++;
        }

        start_death_sequence();

        DestroyUn();
    }

    public void Shake()
    {
        if (Health > 0)
        {
            // Punches only the animator's transform 0.6 units up over 0.3 s, so the tween path on
            // UnitParent is not disturbed.
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.6f, 0), 0.3f);
            Debug.Log("Shaked");
        }
    }
}
