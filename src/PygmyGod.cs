/*
 * Drives a large ground enemy, used either as the PygmyGod boss or, through the bool overload, as
 * a PygmyDemon. It walks a waypoint line toward the goop body and attacks when its attack point
 * touches the body. When its health reaches zero it breaks apart. The boss then spawns one Pygmy
 * per pygmy point and starts the boss narrative once all of them report death; the demon removes
 * itself straight away. Initialization places the unit, then StartMoveOnGround builds the path.
 * From there the _isAttacking and isInGoopalo flags steer the loop between walking
 * (CheckDirection), attacking (AnimateShoot) and pausing (Idle).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class PygmyGod : UnitControl {
    
    /// <summary>
    /// Set by CheckGoopaloHit while the attack point overlaps an object tagged "GoopaloBody" and
    /// cleared on leave. It stops CheckDirection from re-pathing and makes Idle go straight back to
    /// attacking.
    /// </summary>
    bool isInGoopalo;
    /// <summary>
    /// True from the start of AnimateShoot until Idle's completion handler finds the unit out of
    /// the body. It blocks a second attack from starting and pauses direction checks.
    /// </summary>
    bool _isAttacking;
    GameObject _goopaloBodyCenter;
    public Transform AttackPoint;
    /// <summary>
    /// Set to the number of pygmy points when the pygmies spawn and decremented by PygmyDied;
    /// reaching zero ends the encounter.
    /// </summary>
    private int pygmyCount;

    /// <summary>
    /// Set only by the bool overload of InitializeControl. When true, no pygmies or death particle
    /// appear and the unit destroys its parent as soon as it dies.
    /// </summary>
    private bool IsNotABoss = false;

    /// <summary>
    /// Waits 0.1 s, stops whatever sound _pygmyGodSound holds, then starts the "Demon_run" loop on
    /// the live-state object.
    /// </summary>
    IEnumerator PlaySound() {
        yield return new WaitForSeconds(0.1f);
        if (_pygmyGodSound != null) {
            _pygmyGodSound.Stop();
        }
        _pygmyGodSound = SoundManager.PlaySFXLoop(this.EnemyStateLife, "Demon_run", true, float.MaxValue, float.MaxValue, 0, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
    }

    [SerializeField]
    GameObject[] _brokenParts;
    [SerializeField]
    GameObject[] _brokenPartsFlipped;
    public GameObject deathParticle;
    protected override void InitializeControl() {
        this.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "PygmyGod";
        ThisUnitType = UnitType.PygmyGod;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.PygmyGod);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.PygmyGod);
        // Stats must be a PygmyGodStats here, or the cast throws.
        this._pygmyGodStats = (PygmyGodStats)this.Stats;
        this.moveSpeedModifier = _pygmyGodStats.speed;
        // All positioning and path tweens act on this parent, not on this object, so the unit
        // needs a parent transform.
        this.UnitParent = this.gameObject.transform.parent.gameObject;
        this.UnitDamage = _pygmyGodStats.damage;
        this.Health = _pygmyGodStats.Heals;
        this.HealsBar.Initialization((int)(Health));
        healsBarRegularPosition = HealsBar.transform.localPosition;
        _goopaloBodyCenter = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
        // moveSpeed is scaled in place. For example, a base of 2 and a stats speed of 1.5 give 3,
        // which the path tween then uses as a speed.
        moveSpeed *= moveSpeedModifier;
        this.EnemyType = global::EnemyType.MiniBoss;
        // MovePath reads SpawnFromLeft and SpawnUper as they are before initialization. The parent
        // starts at the first waypoint when spawning from the left and at the last one otherwise.
        _waypoints = MovePath();
        if (this.SpawnFromLeft) {
            UnitParent.transform.localPosition = _waypoints[0];
        } else {
            UnitParent.transform.localPosition = _waypoints[_waypoints.Count-1];
        }
        this.GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.PygmyGod);
        AliveTk2DAnimator.Play("walk");
        // Polls every checkDelay seconds for as long as the coroutine runs.
        StartCoroutine(CheckDirection());
        StartCoroutine(PlaySound());
        StartMoveOnGround();
        
    }
    /// <summary>
    /// Second variant of Unit initialization, to use for PygmyDemon
    /// </summary>
    protected override void InitializeControl(bool isNotABoss) {
        this.IsNotABoss = isNotABoss;

        this.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "PygmyDemon";
        ThisUnitType = UnitType.PygmyDemon;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.PygmyDemon);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.PygmyDemon);
        this.moveSpeedModifier = ((PygmyDemonStats)this.Stats).speed;
        this.UnitParent = this.gameObject.transform.parent.gameObject;
        this.UnitDamage = ((PygmyDemonStats)this.Stats).damage;
        this.Health = ((PygmyDemonStats)this.Stats).Heals;
        this.HealsBar.Initialization((int)(Health));
        healsBarRegularPosition = HealsBar.transform.localPosition;
        _goopaloBodyCenter = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
        moveSpeed *= moveSpeedModifier;
        this.EnemyType = global::EnemyType.SmallUnits;
        _waypoints = MovePath();
        if (this.SpawnFromLeft) {
            UnitParent.transform.localPosition = _waypoints[0];
        } else {
            UnitParent.transform.localPosition = _waypoints[_waypoints.Count-1];
        }
        AliveTk2DAnimator.Play("walk");
        StartCoroutine(CheckDirection());
        StartCoroutine(PlaySound());
        StartMoveOnGround();
        // The tutorial command runs only while the "PygmyDemonTutorial" key is absent. The key is
        // then stored, so later demons skip it.
        if (!ObscuredPrefs.HasKey("PygmyDemonTutorial"))
        {
            CommandInvoker invoker = new CommandInvoker();
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
            ICommand command = new PygmyDemonTutorialCmd(receiver);
            invoker.SetCommand(command);
            invoker.Run();
            ObscuredPrefs.SetBool("PygmyDemonTutorial", true);
        }
    }

    [SerializeField]
    HealsBar _healsBar;
    public HealsBar HealsBar { get { return this._healsBar; } }
    /// <summary>
    /// Ignored once dead. The hitting UnitControl is looked up on the collider, then on its
    /// parents, and passed to UnitHitedBy even when neither lookup finds one.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll) {
        if (Health <= 0) {
            return;
        }
        UnitControl unitControl = coll.GetComponent<UnitControl>();
        if (unitControl == null) {
            unitControl = coll.GetComponentInParent<UnitControl>();
        }
        UnitHitedBy(unitControl);
    }

    /// <summary>
    /// Contacts after death are dropped; otherwise CheckGoopaloHit decides whether to attack.
    /// </summary>
    public void OnAttackPointEnter(Collider2D collision) {
        if (Health <= 0) {
            return;
        }
        CheckGoopaloHit(collision);
    }

    /// <summary>
    /// Clears contact even after death, so Idle's completion handler can tell that the body was
    /// left.
    /// </summary>
    public void OnAttackPointLeave(Collider2D collision) {
        if (collision.gameObject.CompareTag("GoopaloBody"))
        {
            this.isInGoopalo = false;
        }
    }

    /// <summary>
    /// Repeats the hit each physics step while overlapping. It skips other units that are in stone
    /// mode when checkSpeed() returns true.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll) {
        if (Health <= 0) {
            return;
        }
        UnitControl unitControl = coll.gameObject.GetComponent<UnitControl>();
        if (unitControl == null) {
            unitControl = coll.gameObject.GetComponentInParent<UnitControl>();
        }
        if (unitControl != null && unitControl.StoneModeActive && checkSpeed()) {
            return;
        }
        UnitHitedBy(unitControl);
    }

    private AudioSource _pygmyGodSound;
    private AudioSource _BlackMouthSound;
    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("BlackMouthDie"), false, 0, float.MaxValue, float.MaxValue, Vector3.zero);
    }

    PygmyGodStats _pygmyGodStats;

    private List<Vector3> _waypoints = new List<Vector3>();
    /// <summary>
    /// Compares the side SpawnFromLeft records with the parent's actual side of the body centre.
    /// For example, with SpawnFromLeft true, the parent at x=5 and the centre at x=0, the test
    /// 5&lt;0 is false, which differs from true, so StartMoveOnGround re-paths along the right-hand
    /// line.
    /// </summary>
    private IEnumerator CheckDirection() {
        while (true) {
            yield return new WaitForSeconds(checkDelay);
            if (_isAttacking == false && isInGoopalo == false && Health > 0) {
                if (SpawnFromLeft != (UnitParent.transform.position.x < _goopaloBodyCenter.transform.position.x)) {
                    StartMoveOnGround();
                }
            }
        }

    }

    /// <summary>
    /// SpawnFromLeft must be recomputed first, because both MovePath and the nearest-waypoint
    /// search read it.
    /// </summary>
    private void StartMoveOnGround() {
        SpawnFromLeft = UnitParent.transform.position.x < _goopaloBodyCenter.transform.position.x;
        _waypoints = MovePath();
        int startIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, UnitParent.transform.position);
        int len = _waypoints.Count - startIndex;
        // Takes the path from the nearest waypoint to the end. For example, with 10 waypoints and
        // a start index of 3, it takes the 7 points at indices 3 to 9.
        List<Vector3> path = _waypoints.GetRange(startIndex, len);
        RotateHealth();
        _pygmyGodSound = SoundManager.PlaySFXLoop(this.EnemyStateLife, "Demon_run", true, float.MaxValue, float.MaxValue, 0, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
        // Kills the running tween so only one path drives the parent.
        UnitParent.transform.DOKill();
        // SetSpeedBased makes moveSpeed a speed rather than a duration. The 10 is the path
        // resolution and green the gizmo colour; SetLookAt(0.1f) faces a point slightly ahead on
        // the path.
        UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f);
    }

    /// <summary>
    /// Chooses one of four ground lines: left or right by SpawnFromLeft, then the upper or middle
    /// line by SpawnUper.
    /// </summary>
    private List<Vector3> MovePath() //exctract proper path based on from what side goopalo is spawned
    {
        if (this.SpawnFromLeft){
            if (SpawnUper){return this.waypoint.GetLeftUpGroundLineRespToEnd();}
            return this.waypoint.GetLeftMiddleGroundLineRespToEnd();
        }
        if (SpawnUper){return this.waypoint.GetRightUpGroundLineRespToEnd();}
        return this.waypoint.GetRightMiddleGroundLineRespToEnd();
    }
    private float _hitDistance = 2.5f;
    
    /// <summary>
    /// Counts only waypoints ahead in the walking direction: x at or beyond the position when
    /// coming from the left, x below it otherwise. Distance ignores z. For example, from the left
    /// at x=2 with waypoint x values 0, 1, 3 and 5, the candidates are 3 and 5, so index 2 is
    /// returned. When no waypoint qualifies, the result is 0.
    /// </summary>
    private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position) {
        int wayPointIndex = 0;
        float dist = Mathf.Infinity;
        for (int i = 0; i < waypoints.Count; i++) {
            if ((waypoints[i].x >= position.x) == this.SpawnFromLeft) {
                float dist2 = Vector2.Distance(position, waypoints[i]);
                if (dist > dist2) {
                    dist = dist2;
                    wayPointIndex = i;
                }
            }
        }
        return wayPointIndex;
    }

    private Vector3 healsBarInvertedPosition = new Vector3(3.83f, 8.13f, 0);
    private Vector3 healsBarRegularPosition;
    /// <summary>
    /// Coming from the right, the bar moves to a fixed position and turns 180° about Y to mirror
    /// the facing.
    /// </summary>
    private void RotateHealth() {
        if (this.SpawnFromLeft)
        {
            this.HealsBar.transform.localPosition = this.healsBarRegularPosition;
            this.HealsBar.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            this.HealsBar.transform.localPosition = this.healsBarInvertedPosition;
            this.HealsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    private void PhaseFinished() {
        if (Health <= 0) {
            return;
        }
        StartMoveOnGround();
    }

    DG.Tweening.Tween _tween;
    const float checkDelay = 1f;

    
    /// <summary>
    /// Only contact with the body matters. The contact flag is set even during an attack, but a new
    /// attack starts only when none is running.
    /// </summary>
    public void CheckGoopaloHit(Collider2D coll) {
        if (coll.gameObject.CompareTag("GoopaloBody") == false) {
            return;
        }
        isInGoopalo = true;
        if (_isAttacking) {
            return;
        }
        AnimateShoot();
    }

    /// <summary>
    /// Unsubscribes from OnNuclearUse so the event no longer calls into a destroyed unit.
    /// </summary>
    void OnDestroy() {
        if (this.GameController != null) {
            this.GameController.OnNuclearUse -= UnitClicked;
        }


    }
    public override void start_death_sequence ()
    {
        // Unity's overloaded check for a destroyed GameObject.
        if(!this.gameObject)
            return;
        this.stop_movement ();
        this.StopAllDoTweens ();
        this.stop_kinematics ();
        this.GetComponent<Rigidbody2D> ().isKinematic = true;
        this.GetComponent<Collider2D> ().enabled = false;
        Animation anim = this.GetComponent<Animation> ();
        if (anim)
        {
            anim.Stop ();
        }
        
        // Resets the parent's Y rotation; the flipped dead-state object supplies any mirroring.
        UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.eulerAngles.x, 0f, UnitParent.transform.eulerAngles.z);
        Debug.Log("PygmyGod spawn from left: " + SpawnFromLeft);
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


        // Only the demon is removed here. The boss stays until PygmyDied sees the last pygmy.
        if (IsNotABoss)
        {
            UnitDies();
            this.GameController.RemoveFromCreatedUnitsCollection(this.UnitName, this.UnitId);
            Destroy(UnitParent);
        }
    }
    
    
    public void Shake()
    {
        if (Health <= 0) {
            return;
        }
        // Vertical punch of 0.3 lasting 0.3 s, with vibrato 10 and elasticity 1.
        AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1, false);
    }

    public override void OnDestraction()
    {
        Destroy(this.gameObject);
    }

    protected void AnimateShoot()
    {
        // When isNeedToAtackGoopalo is false, the unit re-paths instead of attacking.
        if (isNeedToAtackGoopalo)
        {
            this.UnitParent.transform.DOKill(false);
            AliveTk2DAnimator.Play("attack");
            // _pygmyGodSound was already set by StartMoveOnGround during initialization.
            _pygmyGodSound.Stop();
            _pygmyGodSound = SoundManager.PlaySFX(SoundManager.LoadFromGroup("DemonAttack"), false, 0, float.MaxValue, float.MaxValue, Vector3.zero);
            _isAttacking = true;
            // Runs on each event in the attack clip and damages the nearer bottom corner. For
            // example, an attack point at x=4 with corners at 3 and 10 gives distances 1 and 6.
            // Since 1 < 2.5, it hits BottomLeftSmall. If neither the range test nor the contact
            // test passes, no damage is applied.
            AliveTk2DAnimator.AnimationEventTriggered = (a, b, c)=>{
                float leftDistance = Math.Abs(this.AttackPoint.position.x - this.GameController.goopController.BottomLeftPoint.position.x);
                float rightDistance = Math.Abs(this.AttackPoint.position.x - this.GameController.goopController.BottomRightPoint.position.x);
                if (leftDistance < rightDistance)
                {
                    if (leftDistance < _hitDistance || this.isInGoopalo)
                    {
                        this.GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall);
                        return;
                    }
                }

                if (rightDistance < _hitDistance || this.isInGoopalo)
                {
                    this.GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall);
                }
            };
            // Clears both handlers so they can't fire during later clips, then pauses in Idle.
            AliveTk2DAnimator.AnimationCompleted = (a, b)=>{
                AliveTk2DAnimator.AnimationEventTriggered = null;
                AliveTk2DAnimator.AnimationCompleted = null;
                Idle();
            };

        }
        else
        {
            StartMoveOnGround();
        }
    }

    /// <summary>
    /// The growl replaces _pygmyGodSound, so the next AnimateShoot stops it. When idle finishes,
    /// the unit attacks again if it is still in the body; otherwise it clears _isAttacking and
    /// walks on.
    /// </summary>
    void Idle() {
        AliveTk2DAnimator.Play("idle");
        _pygmyGodSound = SoundManager.PlaySFX(SoundManager.LoadFromGroup("DemonGrrr"), false, 0, float.MaxValue, float.MaxValue, Vector3.zero);
        AliveTk2DAnimator.AnimationCompleted = (a, b) => {
            AliveTk2DAnimator.AnimationCompleted = null;
            if (isInGoopalo) {
                AnimateShoot();
            } else {
                AliveTk2DAnimator.Play("walk");
                _isAttacking = false;
                StartMoveOnGround();
            }
        };
    }

    /// <summary>
    /// The kill path runs only on the hit that brings health to zero. Destroy is deferred to the
    /// end of the frame, so DeadAnim still runs after start_death_sequence destroys the demon's
    /// parent.
    /// </summary>
    public void UnitClicked(int damage) {
        if (Health <= 0) {
            return;
        }

        this.GetDamage(damage, this.HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0, float.MaxValue, float.MaxValue, Vector3.zero);
        
        if (Health > 0) {
            return;
        }
        this.HealsBar.HideHeals();
        if (!IsNotABoss)
        {
            Invoke("SpawnPygmis", 3f);
        }
        
        this.GameController.Killed++;
        start_death_sequence();
        DeadAnim();
    }

    /// <summary>
    /// Spawns one airborne Pygmy per pygmy point at this unit's enemy level. Each pygmy gets its
    /// index and this unit so it can call PygmyDied.
    /// </summary>
    private void SpawnPygmis()
    {
        pygmyCount = waypoint.GetPygmyPoints().Count;
        for (int i = 0; i < pygmyCount; i++) {
            ((Pygmy)GameController.Spawn_phys_Airborne ("Pygmy",EnemyStats.Instance.GetStats(UnitType.Pygmy, Stats.EnemyLevel))).InitializeControl(i, this);
        }
        
    }

    /// <summary>
    /// At zero or below, the demon removes itself, while the boss starts its narrative with a 2
    /// delay.
    /// </summary>
    public void PygmyDied()
    {
        pygmyCount--;
        Debug.Log("Pygmy count: " + pygmyCount);
        if (pygmyCount <= 0)
        {
            if (IsNotABoss)
            {
                UnitDies();
                this.GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
                Destroy(UnitParent);
            }
            else
            {
                GameController.StartBossNarrative(Boss.PygmyGod, 2f);
            }
            
        }
    }

    /// <summary>
    /// The broken-part set matches the dead state that start_death_sequence chose.
    /// </summary>
    private void DeadAnim()
    {
        if (SpawnFromLeft)
        {
            Exploude(_brokenParts);
        }
        else
        {
            Exploude(_brokenPartsFlipped);
        }

        if (!IsNotABoss)
        {
            deathParticle.SetActive(true);
        }
    }

    /// <summary>
    /// Needs at least one part, each with a Rigidbody2D. The parts are made dynamic from rest and
    /// moved under NotAUnits so they outlive the unit. They switch to the "UnderGround" layer after
    /// 2 s.
    /// </summary>
    private void Exploude(GameObject[] Parts)
    {
        this.GetComponent<CircleCollider2D>().enabled = false;
        Parts[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < Parts.Length; i++){
            Rigidbody2D rigidBody = Parts[i].GetComponent<Rigidbody2D>();
            rigidBody.isKinematic = false;
            rigidBody.velocity = Vector3.zero;
            rigidBody.angularVelocity = 0;
            Parts[i].transform.parent = this.GameController.NotAUnits;
            Parts[i].AddComponent<DestroyByTime> ();
            Parts[i].AddComponent<ChangeLayerByTime>().ChangeLayerAfter(2f, LayerMask.NameToLayer ("UnderGround"));
        }
    }

    /// <summary>
    /// A plain click deals 1 damage.
    /// </summary>
    public override void UnitClicked() {
        UnitClicked(1);
    }
    /// <summary>
    /// Follows the same kill path as a click, and also counts a combo kill when isSecondary is set.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false) {
        if (Health <= 0) {
            return;
        }
        
        int damage = 1;
        
        if (this.GameController.BoosterFuryActivated) {
            damage = 1;
        }
        
        this.GetDamage(damage, this.HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0, float.MaxValue, float.MaxValue, Vector3.zero);

        if (Health > 0) {
            return;
        }
        this.HealsBar.HideHeals();
        if (!IsNotABoss)
        {
            Invoke("SpawnPygmis", 3f);
        }
        
        this.GameController.Killed++;
        if (isSecondary) {
            this.GameController.KilledWithCombo++;
        }

        start_death_sequence();
        DeadAnim();
    }
}
