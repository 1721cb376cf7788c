/*
 * Drives a ground enemy that walks between shared waypoints, stops to throw a spear at the tagged
 * body, then walks again, and that takes damage from clicks, swipes, contact and the nuclear
 * event. One of two InitializeControl overloads sets it up. The public one places it at a given
 * waypoint and reports its death to a PygmyGod. The protected one picks a random spawn point and
 * may run a one-time tutorial. The loop runs Spawn, then StartMoveOnGround, then PhaseFinished,
 * then AnimateShoot, then back to StartMoveOnGround; each step is chained through tk2d animation
 * callbacks or the tween's OnComplete, and the loop stops once Health drops to zero or below.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class Pygmy : UnitControl
{
    /// <summary>
    /// Set to true only by the protected InitializeControl, and OnDestraction destroys the object
    /// only when it is true.
    /// </summary>
    bool isNotBoss = false;

    /// <summary>
    /// Both are indices into _waypoints. PhaseFinished copies nextAttackPoint into
    /// currentAttackPoint when a walk ends.
    /// </summary>
    int currentAttackPoint;
	int nextAttackPoint; 
    public Transform shootPoint;

    public GameObject spearPref;

    /// <summary>
    /// Set only by the public InitializeControl. It is told of the death once and then cleared, so
    /// a later damage call cannot report it again.
    /// </summary>
    PygmyGod papa;
	PygmyStats _pygmyStats;
    public tk2dSpriteAnimator spawnAnim;

    /// <summary>
    /// The protected InitializeControl picks from these indices, so the list from GetPygmyPoints
    /// must hold at least eight points or index 7 throws.
    /// </summary>
    int[] spawnPoints = new int[] { 0, 3, 5, 7 };

    [SerializeField]
    GameObject[] _brokenParts;

    [SerializeField]
    GameObject[] _brokenPartsFlipped;

    Transform _goopaloBody;

    /// <summary>
    /// The regular position is read from the scene during init. The inverted one is a fixed offset
    /// used while the bar is mirrored.
    /// </summary>
    Vector3 healsBarRegularPosition;
    Vector3 healsBarInvertedPosition = new Vector3(2.62f, 5.07f, 0);


    [SerializeField]
    HealsBar _healsBar;

    AudioSource _pygmySound;

    List<Vector3> _waypoints = new List<Vector3>();

    public HealsBar HealsBar { get { return _healsBar; } }

    /// <summary>
    /// Finds the UnitControl on the collider or on its parents. The result may be null and is
    /// passed to UnitHitedBy unchanged.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0) { return; }
        UnitControl unit = coll.GetComponent<UnitControl>();
        if (unit == null) { unit = coll.GetComponentInParent<UnitControl>(); }
        UnitHitedBy(unit);
    }

    /// <summary>
    /// Same as OnTriggerEnter2D, except contact is ignored while the other unit is in stone mode
    /// and checkSpeed returns true.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0) { return; }
        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null) { unit = coll.GetComponentInParent<UnitControl>(); }
        if (unit != null)
        {
            if ((unit.StoneModeActive) && checkSpeed()) { return; }
        }
        UnitHitedBy(unit);      
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("PigmeyAttack"), false);
    }

    /// <summary>
    /// Stats must be a PygmyStats, or the cast throws. The object needs a parent, and positionIndex
    /// must be a valid waypoint index. moveSpeed is multiplied in place, so a second call would
    /// compound it.
    /// </summary>
    public void InitializeControl(int positionIndex, PygmyGod _papa)
	{
        isNotBoss = false;
        // Gives each instance a slightly different depth.
        transform.Translate (Vector3.forward * UnityEngine.Random.Range (-0.01f, 0.01f));
		papa = _papa;

        UnitName = "Pygmy";
        ThisUnitType = UnitType.Pygmy;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce (UnitType.Pygmy);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce (UnitType.Pygmy);

		_pygmyStats = (PygmyStats)Stats;
        moveSpeedModifier = _pygmyStats.speed; 
        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _pygmyStats.damage;
        Health = _pygmyStats.Heals;
        _goopaloBody = GameObject.FindGameObjectWithTag("PiranhaHitZone").transform;
        HealsBar.Initialization ((int)Health);
        healsBarRegularPosition = HealsBar.transform.localPosition;
        GameController.OnNuclearUse += UnitClicked;
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.MiniBoss;
        _waypoints = waypoint.GetPygmyPoints();
        currentAttackPoint = positionIndex;
        UnitParent.transform.position = _waypoints[currentAttackPoint];
        // Unlike the protected overload, this skips PlaySpawnAnim.
        Spawn ();
        _pygmySound = SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("PigmeyIdle"));
    }

	protected override void InitializeControl()
	{
        isNotBoss = true;

        transform.Translate (Vector3.forward * UnityEngine.Random.Range (-0.01f, 0.01f));

        UnitName = "Pygmy";
        ThisUnitType = UnitType.Pygmy;
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce (UnitType.Pygmy);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce (UnitType.Pygmy);

		_pygmyStats = (PygmyStats)Stats;
		moveSpeedModifier = _pygmyStats.speed;
		UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _pygmyStats.damage;
		Health = _pygmyStats.Heals;
        _goopaloBody = GameObject.FindGameObjectWithTag("PiranhaHitZone").transform;
        HealsBar.Initialization ((int)Health);
        healsBarRegularPosition = HealsBar.transform.localPosition;
        GameController.OnNuclearUse += UnitClicked;
        moveSpeed *= moveSpeedModifier;
        EnemyType = EnemyType.Infantry;
        _waypoints = waypoint.GetPygmyPoints();
        Debug.Log("Pygmy way points = " + _waypoints.Count);

        // Random.Range with ints excludes its maximum, so this picks one of the four entries with
        // equal chance.
        currentAttackPoint = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
        UnitParent.transform.position = _waypoints[currentAttackPoint];
        PlaySpawnAnim();
        Spawn ();

        _pygmySound = SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("PigmeyIdle"));

        // The tutorial runs once, and the stored key stops it on later spawns.
        if (!ObscuredPrefs.HasKey("PygmyTutorial"))
        {
            CommandInvoker CmdInvoker = new CommandInvoker();
            TutorialReceiver Receiver = FindObjectOfType<TutorialReceiver>();
            ICommand Cmd = new PygmyTutorialCmd(Receiver);
            CmdInvoker.SetCommand(Cmd);
            CmdInvoker.Run();
            ObscuredPrefs.SetBool("PygmyTutorial", true);
        }
    }

    /// <summary>
    /// The spawn effect is optional and hides itself when its clip completes.
    /// </summary>
    void PlaySpawnAnim()
    {
        if (spawnAnim == null) { return; }

        spawnAnim.gameObject.SetActive (true);
        spawnAnim.Play ("tank_shot");
        spawnAnim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) => {
            spawnAnim.gameObject.SetActive(false);
        };
    }
		
	/// <summary>
	/// Collects up to three neighbours on each side that stay inside the list, gives them equal
	/// weight and picks one, so the current point itself is never chosen. For example, point 5 of 8
	/// gives candidates 4, 3, 2, 6 and 7.
	/// </summary>
	public int GetNewAttackPoint(int point){

		List<int> RandomAttackPoint = new List<int>();

		if (point > 0)						{ RandomAttackPoint.Add(point - 1);}
		if (point > 1)						{ RandomAttackPoint.Add(point - 2);}
		if (point > 2)						{ RandomAttackPoint.Add(point - 3);}
		if (point < _waypoints.Count - 1)	{ RandomAttackPoint.Add(point + 1);}
		if (point < _waypoints.Count - 2)	{ RandomAttackPoint.Add(point + 2);}
		if (point < _waypoints.Count - 3)	{ RandomAttackPoint.Add(point + 3);}



		int[] AttackPoint = RandomAttackPoint.ToArray();
		float[] chanceArray = new float [AttackPoint.Length];

		for (int i = 0; i < chanceArray.Length; i++){
			chanceArray [i] = 1;
		}
			
		return (PlayerData.ReturnRandomByWeight (AttackPoint, chanceArray));
	}
		
	/// <summary>
	/// flip reverses the current facing. When the result points left, the bar moves to the inverted
	/// position and turns 180 degrees on Y so it reads the right way.
	/// </summary>
	void RotateHealth(bool flip = false){

		bool NewDirection = (flip == true) ? !SpawnFromLeft : SpawnFromLeft;

		if (NewDirection == false){
			HealsBar.transform.localPosition = healsBarInvertedPosition;
			HealsBar.transform.localEulerAngles = new Vector3(0,180,0);
		} else {
			HealsBar.transform.localPosition = healsBarRegularPosition;
			HealsBar.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// The handler clears itself before walking starts, so later clips on this animator do not
	/// restart movement.
	/// </summary>
	void Spawn(){
		AliveTk2DAnimator.Play ("spawn");
		AliveTk2DAnimator.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>{
			AliveTk2DAnimator.AnimationCompleted = null;
			StartMoveOnGround ();
		};
	}

	/// <summary>
	/// SpawnFromLeft is reused here to mean the walk goes toward higher indices. The path includes
	/// both ends: from 2 to 5 gives 2, 3, 4, 5, and from 5 to 3 gives 5, 4, 3. The sprite scale is
	/// reset to positive first, undoing any mirroring from PhaseFinished.
	/// </summary>
	void StartMoveOnGround (){

		AliveTk2DAnimator.Play ("walk");

		nextAttackPoint = GetNewAttackPoint (currentAttackPoint);

        SpawnFromLeft = (currentAttackPoint < nextAttackPoint) ? true : false;
        transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        RotateHealth();

        List<Vector3> MoveArray = new List<Vector3>();

        if(SpawnFromLeft){
			for (int i = currentAttackPoint; i < nextAttackPoint + 1; i++){
				MoveArray.Add (_waypoints [i]);
			}
		} else 
		for (int i = currentAttackPoint; i > nextAttackPoint - 1; i--){
				MoveArray.Add (_waypoints [i]);
		}
        UnitParent.transform.localPosition = MoveArray[0];

        // SetSpeedBased makes moveSpeed a rate rather than a duration. Finishing the path hands
        // control to PhaseFinished.
        UnitParent.transform.DOLocalPath (MoveArray.ToArray (), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f)
            .OnComplete (PhaseFinished);
    }

	/// <summary>
	/// A dead unit stops the loop here. Otherwise, if the body lies behind the walking direction,
	/// for example after walking right and ending to the right of it, the sprite and bar are
	/// mirrored to face it.
	/// </summary>
	void PhaseFinished(){

		if (Health <= 0) { return; }
        currentAttackPoint = nextAttackPoint;
        if (UnitParent.transform.position.x < _goopaloBody.position.x != SpawnFromLeft) {
            transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            RotateHealth(true);
        }
        AnimateShoot ();
	}

    /// <summary>
    /// The null check covers teardown when the controller is already gone.
    /// </summary>
    void OnDestroy()
    {
        if(GameController != null)
        GameController.OnNuclearUse -= UnitClicked;
    }
    /// <summary>
    /// Unsubscribes before anything else so a nuclear use during death does nothing. Then it shows
    /// the dead visuals that match the facing and makes them the parent for the detail pieces.
    /// </summary>
    public override void start_death_sequence()
    {
        GameController.OnNuclearUse -= UnitClicked;
        if (!gameObject)
        {
            return;
        }
        base.start_death_sequence();

        UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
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

    #region specific
    public void DealDamage()
    {
        // The hit reaction side follows the current facing.
        GameController.GoopGetDamage(UnitDamage, SpawnFromLeft ? HitReactionType.Right : HitReactionType.Left, false);
    }

    /// <summary>
    /// isNeedToAtackGoopalo comes from the base class. When it is false, the unit goes straight
    /// back to walking.
    /// </summary>
    protected void AnimateShoot(){
        if (isNeedToAtackGoopalo)
        {
            _pygmySound.Stop();
            _pygmySound = SoundManager.PlaySFX(EnemyStateLife, SoundManager.LoadFromGroup("PigmeyAttack"), false);

            AliveTk2DAnimator.Play("attack");
            bool flip = SpawnFromLeft;
            // The handler clears itself on the first animation event, so each attack spawns one
            // spear.
            AliveTk2DAnimator.AnimationEventTriggered = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c) => {
                AliveTk2DAnimator.AnimationEventTriggered = null;

                GameObject newSpear = Instantiate(spearPref, shootPoint.position, spearPref.transform.rotation);
                newSpear.transform.parent = GameController.NotAUnits;
                SpearFlyLogic sfl = newSpear.GetComponent<SpearFlyLogic>();
                sfl.InitFlyLogic(_goopaloBody, 20, this);
            };

            // When the attack clip ends, the unit starts walking again and the idle sound loop
            // returns.
            AliveTk2DAnimator.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) => {
                AliveTk2DAnimator.AnimationCompleted = null;
                StartMoveOnGround();
                _pygmySound = SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("PigmeyIdle"));
            };
        }
        else
        {
            StartMoveOnGround();
        }
    }
    #endregion
    #region OnTouch

    /// <summary>
    /// This is the shared damage path for clicks and the nuclear event, which passes in its own
    /// damage. The death steps run only on the call that takes Health to zero or below.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if(Health <= 0) { return; }

        GetDamage(damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false);
        if (Health <= 0)
        {
            if (papa != null)
            {
                papa.PygmyDied();
                papa = null;
            }
            HealsBar.HideHeals(0);
            DeadAnim();
            // Calls the base parameterless method, not the override below, so this does not
            // recurse.
            base.UnitClicked();
            PushDown(ClickForceMultiplier);
        }
    }

    void DeadAnim()
    {
        if (SpawnFromLeft)
            Exploude(_brokenParts);
        else
            Exploude(_brokenPartsFlipped);
    }

    /// <summary>
    /// Disables the collider so no further contact registers. It then shows the parts' container
    /// through the first part's parent, makes each part physics-driven, moves it out from under
    /// this unit, sets it to destroy on a timer and puts it on the UnderGround layer. An empty
    /// array only disables the collider.
    /// </summary>
    void Exploude(GameObject[] Parts)
    {
        GetComponent<CircleCollider2D>().enabled = false;

        if (Parts.Length > 0)
            Parts[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < Parts.Length; i++)
        {
            Rigidbody2D brokenParam = Parts[i].GetComponent<Rigidbody2D>();
            brokenParam.isKinematic = false;
            Parts[i].transform.parent = GameController.NotAUnits;
            Parts[i].AddComponent<DestroyByTime>();
            Parts[i].layer = LayerMask.NameToLayer("UnderGround");
        }
    }

    /// <summary>
    /// A click deals one damage through the shared path.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }

    /// <summary>
    /// On death, this path counts the kill and any combo, then calls start_death_sequence and
    /// UnitDies directly instead of the base click handler.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        if(Health <= 0) { return; }

        int damage = (GameController.BoosterFuryActivated) ? 1 : 1; 
        GetDamage (damage, HealsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false);
        if (Health <= 0)
        {
            if(papa != null)
            {
                papa.PygmyDied();
                papa = null;
            }
            HealsBar.HideHeals(0);
            GameController.Killed ++;

            if(isSecondary) { GameController.KilledWithCombo ++; }

            DeadAnim ();
            start_death_sequence ();
            UnitDies ();
            PushDown(ClickForceMultiplier);
        }
    }

    public void Shake()
    {
        if(Health <= 0) { return; }

        // Punches the animator's transform, not UnitParent, so it does not collide with the path
        // tween.
        AliveTk2DAnimator.transform
              .DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1);
    }

    /// <summary>
    /// Only instances set up by the protected InitializeControl destroy themselves here.
    /// </summary>
    public override void OnDestraction()
    {
        if(isNotBoss)
            Destroy(gameObject);
    }

    #endregion


}
