/*
 * Drives a wolf enemy that runs along waypoint paths with DOTween and, on touching the Goopalo
 * body, leaves the path to chase and repeatedly bite it. InitializeControl reads stats and starts
 * the first path; the end of each path tween calls PhaseFinished, which either asks WolfPathFollow
 * for another path or removes and destroys the unit. CheckGoopaloHit stops the path and starts
 * three coroutines for moving, facing and attacking, each restarting itself and sharing
 * _goopaloBodyCenter, _isAttacking and SpawnFromLeft. Clicks, nuclear events and swipes reach the
 * base class's damage and death handling through UnitClicked and UnitSwiped.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class Wolf : UnitControl
{
    private Vector3 local_scale;
    /// <summary>
    /// Set on any trigger entry; AttackGoopaloWithDelay exits at once while it is false.
    /// </summary>
    private bool _canAttack = false;
    /// <summary>
    /// True from the start of a bite animation until it completes; the move coroutine waits on it,
    /// so the wolf stands still while biting.
    /// </summary>
    private bool _isAttacking = false;
    
    /// <summary>
    /// Compared with attacksCount in WolfPathFollow to choose between the line path, an idle pause
    /// and the melee path.
    /// </summary>
    int attacks = 0;

    private int attacksCount = 1;

    private bool wasInAir = false;
         private Tween tween;
    
    public tk2dSpriteAnimator add_dead_anim;
    
    public bool inAir = false;
    
    private bool unitSwiped = false;

    private bool firstTimeSpawn = true;

    private bool isFalling = false;

    /// <summary>
    /// PhaseFinished destroys the unit when this is true and asks for another path when it is
    /// false.
    /// </summary>
    private bool phase1 = true;

    private bool isFirst = true;
    
    private bool _firstTimeAttack = true;

    private float _hitDistance = 2.5f;
    
    /// <summary>
    /// x and y are the minimum and maximum, in seconds, of the random pause used before bites and
    /// in CD.
    /// </summary>
    private Vector2 _attackDelayRange;
    
    private  GameObject _goopaloBodyCenter;

    private WolfStats _wolfStats;

    /// <summary>
    /// Element 0 is where the parent is placed before each tween, so every path the getters return
    /// must be non-empty.
    /// </summary>
    private List<Vector3> _waypoints = new List<Vector3>();

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0)
        {
            return;
        }
        // The collider may belong to a child object, so the parents are searched next; enterObject
        // can still be null when passed to UnitHitedBy.
        var enterObject = coll.GetComponent<UnitControl>();
        if (enterObject == null)
        {
            enterObject = coll.GetComponentInParent<UnitControl>();
        }
        _canAttack = true;
        _canAttack = true;
        // Only when this flag is set can touching the Goopalo body switch the wolf into chase
        // mode.
        if (isNeedToAtackGoopalo)
        {
            CheckGoopaloHit(coll);
        }
        UnitHitedBy(enterObject);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
        {
            return;
        }
        var enterObject = (coll.gameObject).GetComponent<UnitControl>();
        if (enterObject == null)
        {
            enterObject = coll.GetComponentInParent<UnitControl>();
        }
        if (enterObject != null)
        {
            // A unit in stone mode is ignored while checkSpeed() returns true; otherwise the hit
            // is repeated on every physics step of the overlap.
            if (enterObject.StoneModeActive && checkSpeed())
            {
                return;	
            }
        }
        UnitHitedBy(enterObject);
    }

    public override void PlayHitSound()
    {
        base.PlayHitSound();
    }
    
 

    protected override void InitializeControl()
    {
        // Random offsets of up to 0.01 along z and up to 1 along x, so wolves spawned together do
        // not start at identical positions.
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
        transform.Translate(Vector3.right * Random.Range(-1f, 1f));
        UnitName = "Wolf";
        ThisUnitType = UnitType.Wolf;
        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("WolfIdle"));

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Wolf);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Wolf);
        
        local_scale = new Vector3(transform.localScale.x, transform.localScale.y,transform.localScale.z);
        
        // The cast throws InvalidCastException if Stats holds any other stats type.
        _wolfStats = (WolfStats) Stats;
        moveSpeedModifier = _wolfStats.speed;
        UnitParent = transform.parent.gameObject;
        UnitDamage = _wolfStats.damage;
        _attackDelayRange = _wolfStats.AttackDelayRange;
        // The modifier multiplies the existing moveSpeed, e.g. a base of 2 and a stat speed of 1.5
        // give 3 units per second on the paths.
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;
        // Removed again in start_death_sequence and OnDestroy, so only a living wolf treats a
        // nuclear event as a click.
        GameController.OnNuclearUse += UnitClicked;
        WolfPathFollow();
        AliveTk2DAnimator.Play(@"wolf_run");
        _goopaloBodyCenter = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
        // The key is written right after the tutorial command runs, so the tutorial appears once
        // per saved preferences.
        if (!ObscuredPrefs.HasKey("WolfTutorial"))
        {
            var commandInvoker = new CommandInvoker();
            TutorialReceiver tr = FindObjectOfType(typeof (TutorialReceiver)) as TutorialReceiver;
            ICommand command = new WolfTutorialCmd(tr);
            commandInvoker.SetCommand (command);
            commandInvoker.Run ();
            ObscuredPrefs.SetBool("WolfTutorial",true);
        }
    }

    /// <summary>
    /// First or second path segment for the left side, on the upper or middle ground depending on
    /// SpawnUper.
    /// </summary>
    private List<Vector3> NextWayPointsGroupLeft(bool isfirstTimeSpawn)
    {
        if (isfirstTimeSpawn)
        {
            return SpawnUper ? waypoint.GetLeftUpGroundLeftFirstToEnd() :  waypoint.GetLeftMiddleGroundLeftFirstToEnd();    
        }
        return SpawnUper ? waypoint.GetLeftUpGroundLeftSecondToEnd() : waypoint.GetLeftMiddleGroundLeftSecondToEnd();
    }

    private List<Vector3> NextWayPointsGroupRight(bool isfirstTimeSpawn)
    {
        if (isfirstTimeSpawn)
        {
            return SpawnUper ? waypoint.GetRightUpGroundRightFirstToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();    
        }
        return SpawnUper ? waypoint.GetRightUpGroundRightSecondToEnd() : waypoint.GetRightMiddleGroundRightSecondToEnd();
    }

    private void WolfPathFollow()
    {
        if (Health <= 0)
        {
            return;
        }
        if (!firstTimeSpawn)
        {
            UnitParent.transform.localPosition = _waypoints[0];
            // The tween is kept in a field so WaypointPassed can change its timeScale; this path
            // runs at twice moveSpeed.
            tween  =  UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed*2, PathType.CatmullRom, PathMode.Sidescroller2D, 10, gizmoColor: Color.green)
                .SetEase(Ease.Linear)
                .SetSpeedBased()
                .SetLookAt(0.1f, null, Vector3.left)
                .OnComplete(PhaseFinished)
                .OnWaypointChange(WaypointPassed);
        }
        else
        {
            if (!phase1)
            {
                // Setting phase1 here makes PhaseFinished destroy the unit when this path ends.
                phase1 = true;
                _waypoints = SpawnFromLeft ? NextWayPointsGroupLeft(isFirst) : NextWayPointsGroupRight(isFirst);
                AliveTk2DAnimator.Play(@"wolf_run");
                UnitParent.transform.localPosition = _waypoints[0];
                // SetSpeedBased makes moveSpeed a speed in units per second instead of a duration,
                // so longer paths take longer to run.
                UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, gizmoColor: Color.green)
                    .SetEase(Ease.Linear)
                    .SetSpeedBased()
                    .SetLookAt(0.1f)
                    .OnComplete(PhaseFinished);
            }else
            if (attacks == 0)
            {
                if (SpawnFromLeft)
                {
                    _waypoints = SpawnUper ? waypoint.GetLeftUpGroundLineRespToEnd() : waypoint.GetLeftMiddleGroundLineRespToEnd(); 
                }
                else
                {
                    _waypoints = SpawnUper ? waypoint.GetRightUpGroundLineRespToEnd() : waypoint.GetRightMiddleGroundLineRespToEnd();
                }
                AliveTk2DAnimator.Play(@"wolf_run");
                UnitParent.transform.localPosition = _waypoints[0];
                UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, gizmoColor: Color.green)
                    .SetEase(Ease.Linear)
                    .SetSpeedBased()
                    .SetLookAt(0.1f)
                    .OnComplete(PhaseFinished);
            }else
            if (attacks < attacksCount)
            {
                AliveTk2DAnimator.Play(@"wolf_idle");
                StartCoroutine(CD());
            }else
            if (attacks >= attacksCount)
            {
                // Once attacks reaches attacksCount, the wolf takes the melee path for its side
                // and ground level.
                if (SpawnFromLeft)
                {
                    _waypoints = SpawnUper ? waypoint.GetLeftUpGroundLeftMeleeToEnd() : waypoint.GetLeftMiddleGroundLeftMeleeToEnd();    
                }
                else
                {
                    _waypoints = SpawnUper ? waypoint.GetRightUpGroundRightMeleeToEnd() : waypoint.GetRightMiddleGroundRightMeleeToEnd();
                }
                UnitParent.transform.localPosition = _waypoints[0];
                UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, gizmoColor: Color.green)
                    .SetEase(Ease.Linear)
                    .SetSpeedBased()
                    .SetLookAt(0.1f)
                    .OnComplete(PhaseFinished);
            }
        }

    }
    
    private void  CheckGoopaloHit(Collider2D coll)
    {
        if (!coll.gameObject.CompareTag("GoopaloBody") || !_firstTimeAttack)
        {
            return;
        }
        // Killing the tween without completing it keeps OnComplete from firing, so PhaseFinished
        // does not destroy the wolf when it switches to chasing.
        UnitParent.transform.DOKill(false);
        StartCoroutine(WolfeMoveToGoopaloBody());
        StartCoroutine(LookAtGoopalo());
        StartCoroutine(AttackGoopaloWithDelay());
        // The coroutines started above run up to their first yield before this line, so the first
        // AttackGoopaloWithDelay call still sees true and skips its random delay.
        _firstTimeAttack = false;
    }
  
    private  IEnumerator WolfeMoveToGoopaloBody()
    {
        // Each run takes one step and then starts a fresh copy, so every wait below ends by
        // restarting the coroutine rather than by looping.
        if (Health <= 0)
        {
            yield break;
        }
        if (!_goopaloBodyCenter)
        {
            yield return new WaitForSeconds(1f);
            _goopaloBodyCenter = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
            StartCoroutine(WolfeMoveToGoopaloBody());
            yield break;
        }
        if (GameController.roundFinished)
        {
            yield return new WaitUntil(()=>!GameController.roundFinished);
            StartCoroutine(WolfeMoveToGoopaloBody());
            yield break;
        }
        if (isFreez)
        {
            yield return new WaitUntil(()=>!isFreez);
            StartCoroutine(WolfeMoveToGoopaloBody());
            yield break;
        }
        if (_isAttacking)
        {
            yield return new WaitUntil(()=>!_isAttacking);
            StartCoroutine(WolfeMoveToGoopaloBody());
            yield break;
        }
        var upFollowPosition = 1.5f;
        var flyingObjV2 = new Vector2(transform.position.x, transform.position.y);
        // The target is 1.5 units above the body centre; with the centre at (0,0) and the wolf at
        // (2,1), the target is (0,1.5) and the distance is about 2.06, so the wolf idles.
        var objectToFlyV2 = new Vector2(_goopaloBodyCenter.transform.position.x, _goopaloBodyCenter.transform.position.y + upFollowPosition);
        var distance = Vector2.Distance(objectToFlyV2, flyingObjV2);
        if (distance < 3f)
        {
            AliveTk2DAnimator.Play(@"wolf_idle");
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(WolfeMoveToGoopaloBody());
            yield break;
        }
       
        AliveTk2DAnimator.Play(@"wolf_run");
        var directionNormalizaited = (objectToFlyV2 - flyingObjV2).normalized;
        // With a moveSpeed of 3 and a deltaTime of 0.02, the wolf moves 0.06 units toward the
        // target in that step.
        transform.position += new Vector3(directionNormalizaited.x, directionNormalizaited.y, 0f) * moveSpeed * Time.deltaTime;
        yield return new WaitForFixedUpdate();
        StartCoroutine(WolfeMoveToGoopaloBody());
    }

    private void WaypointPassed(int waypointIndex)
    {
        tween.timeScale -= tween.timeScale * 0.2f;
        tween.timeScale = 1f;
      
    }

    private  IEnumerator LookAtGoopalo()
    {
        // On every fixed step, turns the wolf toward the body with a 0 or 180 degree y rotation;
        // SpawnFromLeft then selects the damage side and the dead sprite.
        if (!IsAlive)
        {
            yield break;
        }

        if (isFreez)
        {
            // After a freeze ends, this run continues instead of restarting.
            yield return new WaitUntil(()=>!isFreez);
        }
        if (!_goopaloBodyCenter)
        {
            yield return new WaitForSeconds(1f);
            _goopaloBodyCenter = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
            StartCoroutine(LookAtGoopalo());
            yield break;
        }

        if (_goopaloBodyCenter.transform.position.x > transform.position.x)
        {
            transform.eulerAngles = Vector3.zero;
            SpawnFromLeft = true;
        }else
        {
            transform.eulerAngles = new Vector3(0,180,0);
            SpawnFromLeft = false;
        }
        yield return new WaitForFixedUpdate();
        StartCoroutine(LookAtGoopalo());
    }

    IEnumerator AttackGoopaloWithDelay()
    {
        // The loop stops while another bite is in progress, before trigger contact, or after
        // death.
        if (!_canAttack || _isAttacking || !IsAlive)
        {
            yield break;
        }

        if (!_firstTimeAttack)
        {
            AliveTk2DAnimator.Stop();
            AliveTk2DAnimator.Play(@"wolf_idle");
            float delayAttack = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
            yield return new WaitForSeconds(delayAttack);    
        }
        var upFollowPosition = 1.5f;
        var flyingObjV2 = new Vector2(transform.position.x, transform.position.y);
        var objectToFlyV2 = new Vector2(_goopaloBodyCenter.transform.position.x, _goopaloBodyCenter.transform.position.y + upFollowPosition);
        var distance = Vector2.Distance(objectToFlyV2, flyingObjV2);
        // Beyond 3 units, the wolf retries every 0.5 s, and each retry also waits a fresh random
        // delay because _firstTimeAttack is now false.
        if (distance > 3f)
        {
            yield return new WaitForSeconds(0.5f);   
            StartCoroutine(AttackGoopaloWithDelay());
            yield break;
        }
        _isAttacking = true;
        AliveTk2DAnimator.Stop();
        AliveTk2DAnimator.Play(@"wolf_attack");
        AliveTk2DAnimator.AnimationEventTriggered = (
            (a, b, index) =>
            
            {
                // Clearing the handler on its first call means a bite animation with several
                // events deals damage only once.
                AliveTk2DAnimator.AnimationEventTriggered = null;
                SoundManager.PlaySFX(SoundManager.LoadFromGroup("WolfAttack"));
                GameController.GoopGetDamage(UnitDamage, SpawnFromLeft? HitReactionType.TakenDamageLeft : HitReactionType.TakenDamageRight);
                
                      
            });
        // When the bite finishes, the wolf returns to idle, clears _isAttacking so movement
        // resumes, and starts the next attack cycle.
        AliveTk2DAnimator.AnimationCompleted = (a,b) => {
            AliveTk2DAnimator.AnimationCompleted = null;
            AliveTk2DAnimator.Stop();
            AliveTk2DAnimator.Play(@"wolf_idle");
            _isAttacking = false;
            StartCoroutine(AttackGoopaloWithDelay());
       };
    }

    IEnumerator CD()
    {
        // Chooses a random delay within _attackDelayRange, then ends the phase as if a path had
        // completed.
        var delay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
        yield return new WaitForSeconds(delay);
        PhaseFinished();
    }

    private void PhaseFinished()
    {
        if (Health <= 0)
        {
            return;
        }
        if (!phase1)
        {
            inAir = false;
            WolfPathFollow();
            return;
        }
        // The unit is taken out of the controller's collection before its parent, and the wolf
        // with it, is destroyed.
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        Destroy(UnitParent);
    }

    private void OnDestroy()
    {
        // The controller can already be gone when the scene unloads, so it is checked before
        // unsubscribing.
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    public override void start_death_sequence()
    {
        // Unsubscribing first stops a nuclear event from clicking a wolf that is already dying.
        GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
        // The y rotation from facing the body is reset, so that mirroring comes only from the
        // choice between the normal and flipped dead objects.
        transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x,0 ,transform.rotation.eulerAngles.z);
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
    }

    /// <summary>
    /// Matches the int signature of OnNuclearUse; the damage value is not used.
    /// </summary>
    public void UnitClicked(int damage)
    {
        UnitClicked();
    }

    public override void UnitClicked()
    {
        // A dead wolf ignores clicks; a living one plays the hit sound, takes base click handling,
        // then is pushed down with its click force.
        if (Health <= 0)
        {
            return;
        }
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("WolfHit"));
        base.UnitClicked();
        PushDown(ClickForceMultiplier);
    }

    public override void UnitSwiped(bool isSecondary = false)
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("WolfHit"));
        // Records whether the swipe hit the wolf while it was airborne.
        if (!isGrounded)
        {
            unitSwiped = true;
        }
        // A swipe kills outright regardless of remaining health and adds to the kill and combo
        // counters before the death sequence.
        Health = 0;
        GameController.Killed++;
        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }
        start_death_sequence();
        UnitDies();
    }

    public void Shake()
    {
        // Punches only the animator's transform 0.3 units upward for 0.3 s, so the parent's path
        // position is not affected.
        if (Health > 0) AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0,0.3f,0), 0.3f, 10, 1,false);
    }
}
