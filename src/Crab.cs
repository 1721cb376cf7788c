/*
 * Drives a crab enemy through a repeating cycle along the level's sniper waypoints, as either the
 * boss or a smaller non-boss variant depending on which InitializeControl overload runs.
 * StartMoveOnGround tweens the parent along a short stretch of waypoints, and PhaseFinished then
 * opens the shell through AnimateShoot. BurstFire plays one Fire animation per shot and may launch
 * pooled CrabRocked rockets through LunchRocked, after which CloseAnim shuts the shell and starts
 * the next leg. The collider, and with it damage from clicks, swipes and triggers, is switched on
 * only while the shell is open. Death hides the health bar, swaps to the dead state and throws
 * physics debris.
 */
#pragma warning disable 109

using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System;
using Object = UnityEngine.Object;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


	public class Crab : UnitControl
	{

		/// <summary>
		/// Set by the second InitializeControl overload. When true, the small crab's stats and
		/// hit-point offset are used, and the boss-only narrative, dead-state reparenting and
		/// self-destruction are skipped.
		/// </summary>
		private bool isNotABoss = false;
		private List<Vector3> _waypoints = new List<Vector3>();
		private int currentAttackPoint = 0;
		private int nextAttackPoint = 0;
		private int _currentShoots = 0;
		/// <summary>
		/// Target markers and rockets are used as rings: LunchRocked dequeues one of each and
		/// enqueues it straight back, so the children found under _hitPoints and _rockets are
		/// reused in turn.
		/// </summary>
		private Queue<Transform> _hitPointsQueue = new Queue<Transform> ();
		private Queue<CrabRocked> _crabRockedsQueue = new Queue<CrabRocked> ();
		private Collider2D _collider;
		private bool _damageble = false;
		/// <summary>
		/// Setting this also toggles the collider, so trigger hits and input reach the crab only
		/// while the shell is open. _collider must be fetched before the first set.
		/// </summary>
		private bool _canBeHited
		{
		get { return _damageble; }
			set {
				_damageble = value;
				_collider.enabled = _damageble;
			}
		}
		private CrabStats _crabStats;
		private CrabSmallStats _crabSmallStats;
		[SerializeField]
		private GameObject[] _brokenParts;
		[SerializeField]
		private GameObject[] _brokenPartsFlipped;
		[SerializeField] tk2dSpriteAnimator _explode;
		[SerializeField] private Transform _spawnPoint;
		[SerializeField] private Transform _hitPoints;
		[SerializeField] private Transform _rockets;
		private Transform _goopPosition;
		[SerializeField] private HealsBar _healsBar;
		public HealsBar HealsBar {
			get {
				return _healsBar; 
			}
		}
		/// <summary>
		/// Picks the clip by the direction of the current leg, which StartMoveOnGround stores in
		/// SpawnFromLeft.
		/// </summary>
		private string _runAnim 
		{
				get {
                if(SpawnFromLeft) 
                return "Run"; 
                else 
				return "RunLeft";
		}
		}

    /// <summary>
    /// Local position used when RotateHealth mirrors the bar; healsBarRegularPosition keeps the
    /// prefab position captured during initialization.
    /// </summary>
    private Vector3 healsBarInvertedPosition = new Vector3(2.62f, 5.07f, 0f);
    private Vector3 healsBarRegularPosition;
    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }
    /// <summary>
    /// Boss setup reads CrabStats, loads the waypoints, chooses the starting end from the spawn
    /// side, then starts the first leg and the run sound. The collider and the queues must be ready
    /// before StartMoveOnGround, because its tween leads into the shell cycle.
    /// </summary>
    protected override void InitializeControl()
    {
				transform.Translate(Vector3.forward * Random.Range(-0.01f,0.01f));

				UnitName = "Crab";
				ThisUnitType = UnitType.Crab;

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Crab);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Crab);

				_crabStats = (CrabStats)Stats;

				moveSpeedModifier = _crabStats.speed;

				UnitParent = gameObject.transform.parent.gameObject;
				UnitDamage = _crabStats.damage;

				Health = _crabStats.Heals;
				HealsBar.Initialization((int)Health);
				healsBarRegularPosition = HealsBar.transform.localPosition;

				moveSpeed *= moveSpeedModifier;
				EnemyType = global::EnemyType.MiniBoss;

				_waypoints  = waypoint.GetSniperPoints ();
				// A crab spawning on the left starts at the first sniper point, otherwise at the
				// last. GetNewAttackPoint never picks either end, so every later leg stays inside
				// them.
				if (SpawnFromLeft)
				{
					currentAttackPoint = 0;
				}
				else
				{
					currentAttackPoint = _waypoints.Count - 1;
				}

		GameController.NarrativeController.ChecktShowNarrativeForBoss(global::Boss.Crab);

        AliveTk2DAnimator.Play(_runAnim);

        _collider = GetComponent<Collider2D>();

				InitQueueries ();

				_goopPosition = GameObject.FindGameObjectWithTag ("GoopaloBodyCenter").transform;

        StartMoveOnGround();
        StartCoroutine(PlaySound());
    }

    /// <summary>
    /// Non-boss setup mirrors the boss one with CrabSmallStats and the SmallUnits type. It skips
    /// the boss narrative and shows the small crab tutorial.
    /// </summary>
    protected override void InitializeControl(bool isNotABoss)
    {
        this.isNotABoss = isNotABoss;
        transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));

        UnitName = "CrabSmall";
        ThisUnitType = UnitType.CrabSmall;

        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.CrabSmall);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.CrabSmall);

        _crabSmallStats = (CrabSmallStats)Stats;

        moveSpeedModifier = _crabSmallStats.speed;

        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _crabSmallStats.damage;

        Health = _crabSmallStats.Heals;
        HealsBar.Initialization((int)Health);
        healsBarRegularPosition = HealsBar.transform.localPosition;

        moveSpeed *= moveSpeedModifier;
        EnemyType = global::EnemyType.SmallUnits;

        _waypoints = waypoint.GetSniperPoints();
        if (SpawnFromLeft)
        {
            currentAttackPoint = 0;
        }
        else
        {
            currentAttackPoint = _waypoints.Count - 1;
        }

        AliveTk2DAnimator.Play(_runAnim);

        _collider = GetComponent<Collider2D>();

        InitQueueries();

        _goopPosition = GameObject.FindGameObjectWithTag("GoopaloBodyCenter").transform;

        StartMoveOnGround();
        StartCoroutine(PlaySound());

        // The flag written below keeps the tutorial from running again on later spawns.
        if (!ObscuredPrefs.HasKey("CrabSmallTutorial"))
        {
            CommandInvoker Invoker = new CommandInvoker();
            TutorialReceiver receiver = GameObject.FindObjectOfType<TutorialReceiver>();
            ICommand cmd = new CrabSmallTutorialCmd(receiver);
            Invoker.SetCommand(cmd);
            Invoker.Run();
            ObscuredPrefs.SetBool("CrabSmallTutorial", true);
        }
    }
    /// <summary>
    /// The run loop starts after a short delay, in place of the one StartMoveOnGround has already
    /// started during initialization.
    /// </summary>
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.1f);
        if (_crabSound != null)
        {
            _crabSound.Stop();
        }
        _crabSound = SoundManager.PlaySFXLoop(EnemyStateLife, "Natasha_run", true);
    }
    AudioSource _crabSound;
    /// <summary>
    /// Stops whatever sound _crabSound currently holds once the base death handling has run.
    /// </summary>
    protected override void UnitDies()
    {
        base.UnitDies();
        _crabSound.Stop();
    }
    /// <summary>
    /// Collects the children before moving both containers under GameController.NotAUnits, so
    /// markers and rockets stay in place while the crab's parent is tweened. The small crab's
    /// markers sit 1.5 units lower.
    /// </summary>
    void InitQueueries()
		{
			foreach (Transform item in _hitPoints) 
			{
				var child = item;
				_hitPointsQueue.Enqueue (child);
			}
			_hitPoints.parent = GameController.NotAUnits.transform;

            if (!isNotABoss)
            {
                _hitPoints.localPosition = Vector3.zero;
            }
            else
            {
                _hitPoints.localPosition = new Vector3(0f, -1.5f, 0f);
            }
			foreach (Transform rocketTransform in _rockets) 
			{
				var rocket = rocketTransform.GetComponent<CrabRocked> ();
				_crabRockedsQueue.Enqueue (rocket);
			}
			_rockets.transform.parent = GameController.NotAUnits.transform;
			_rockets.localPosition = Vector3.zero;
		}
		/// <summary>
		/// Returns a neighbouring waypoint one or two steps away, and never the first or last
		/// index. With 8 waypoints, point 3 gives {2, 1, 4, 5} and point 0 gives {1, 2}. Each
		/// candidate gets the same weight of 1 before PlayerData.ReturnRandomByWeight picks one.
		/// </summary>
		public int GetNewAttackPoint(int point)
		{
			var candidates = new List<int>();
			if (point > 1)
			{
				candidates.Add(point - 1);
			}

			if (point > 2)
			{
				candidates.Add(point - 2);
			}

			if (point < _waypoints.Count - 2)
			{
				candidates.Add(point + 1);
			}

			if (point < _waypoints.Count - 3)
			{
				candidates.Add(point + 2);
			}

			var next = candidates.ToArray();
			var nextWeights = new float[next.Length];

			for (var i = 0; i < nextWeights.Length; i++)
			{
				nextWeights[i] = 1;
			}

			return PlayerData.ReturnRandomByWeight(next, nextWeights);
		}
    /// <summary>
    /// When the facing, optionally inverted by flip, is not positive, the bar moves to the fixed
    /// inverted position and turns 180 degrees about Y. Otherwise it returns to the captured
    /// regular position with no rotation.
    /// </summary>
    private void RotateHealth(bool flip=false)
    {
        bool isPositiveRotation = SpawnFromLeft;
        if (flip)
        {
            isPositiveRotation = !isPositiveRotation;
        }
        if(!isPositiveRotation)
        {
            HealsBar.transform.localPosition = healsBarInvertedPosition;
            HealsBar.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            HealsBar.transform.localPosition = healsBarRegularPosition;
            HealsBar.transform.localEulerAngles = Vector3.zero;
        }
    }
		/// <summary>
		/// Starts one movement leg. SpawnFromLeft becomes the leg's direction, the X scale is
		/// forced positive, and waypoints from current to next inclusive are collected in travel
		/// order. Current 3 and next 5 give 3, 4, 5; current 5 and next 2 give 5, 4, 3, 2.
		/// </summary>
		private void StartMoveOnGround()
		{
			nextAttackPoint = GetNewAttackPoint(currentAttackPoint);

			SpawnFromLeft = currentAttackPoint < nextAttackPoint;
            _crabSound = SoundManager.PlaySFXLoop(EnemyStateLife, "Natasha_run", true);
            
            transform.localScale = new Vector3 (System.Math.Abs (transform.localScale.x),transform.localScale.y,transform.localScale.z);

			var points = new List<Vector3> ();
			if (SpawnFromLeft) {
				for (int i = currentAttackPoint; i < nextAttackPoint + 1; i++) {
					points.Add (_waypoints [i]);
				}
			} else {
				for (int i = currentAttackPoint; i > nextAttackPoint - 1; i--) {
					points.Add (_waypoints [i]);
				}
			}

        // The parent snaps to the first point, then follows a speed-based Catmull-Rom path at
        // moveSpeed. Completing the path calls PhaseFinished, which continues the cycle.
        UnitParent.transform.localPosition = points [0];
        UnitParent.transform.DOLocalPath (points.ToArray (), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D,10, Color.green).SetSpeedBased ().OnComplete (PhaseFinished);
    }
		/// <summary>
		/// The health check stops a crab killed during the leg from reopening its shell. The
		/// reached point becomes the origin of the next leg.
		/// </summary>
		private void PhaseFinished()
		{
			if (Health <= 0)
				return;
            currentAttackPoint = nextAttackPoint;
			AnimateShoot ();
		}
		/// <summary>
		/// Looks for a UnitControl on the collider, then on its parents, and hands the result to
		/// UnitHitedBy; nothing happens once health is gone.
		/// </summary>
		void OnTriggerEnter2D(Collider2D coll)
		{
		if (Health <= 0)
		{
			return;
		}
			var unit = coll.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = coll.GetComponentInParent<UnitControl>();
			}

			UnitHitedBy(unit);

		}

		/// <summary>
		/// Works like the enter handler, except a unit in stone mode is ignored while checkSpeed
		/// returns true.
		/// </summary>
		void OnTriggerStay2D(Collider2D coll)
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

			if(unit != null && unit.StoneModeActive && checkSpeed())
			{
				return;
			}

			UnitHitedBy(unit);

		}

		/// <summary>
		/// Hides the bar, clears the parent's Y rotation and swaps the live state for the dead one.
		/// For the boss the dead state is moved under NotAUnits, so it is not removed with the crab
		/// when OnDestraction destroys it. The explosion callback clears itself and hides the
		/// effect after one play.
		/// </summary>
		public override void start_death_sequence()
		{
			_healsBar.gameObject.SetActive(false);
			base.start_death_sequence ();
			UnitParent.transform.eulerAngles = new Vector3 (UnitParent.transform.rotation.eulerAngles.x, 0, UnitParent.transform.rotation.eulerAngles.z);
			EnemyStateDead.SetActive (true);
			ParentOfdetails = EnemyStateDead.transform;
			if(!isNotABoss)
			EnemyStateDead.transform.parent = GameController.NotAUnits;
			EnemyStateLife.SetActive (false);
			_explode.Play ("explosion_02");
			_explode.AnimationCompleted = (a, b) => 
			{
				_explode.AnimationCompleted = null;
				_explode.gameObject.SetActive(false);
			};
			Exploude (_brokenParts);
            if(!isNotABoss)
            GameController.StartBossNarrative(Boss.Crab, 3f);
		}
		void OnDestroy()
		{
			if (GameController != null)
			{
			}
		}



		/// <summary>
		/// Opens the shell; once Open finishes, the crab becomes hittable and rolls its shot count.
		/// Unity's integer Random.Range excludes the maximum, so ShootsAtPosition (2, 5) gives 2, 3
		/// or 4 shots. BurstFire then fires them and calls CloseAnim when done.
		/// </summary>
		protected void AnimateShoot()
		{
				AliveTk2DAnimator.Play("Open");
        _crabSound.Stop();
        _crabSound = SoundManager.PlaySFX(EnemyStateLife, "Natasha_open_close", false);
        AliveTk2DAnimator.AnimationCompleted = (a, b) => 
				{
					AliveTk2DAnimator.AnimationCompleted = null;
					_canBeHited = true;
            if (!isNotABoss)
            {
                _currentShoots = Random.Range((int)_crabStats.ShootsAtPosition.x, (int)_crabStats.ShootsAtPosition.y);
            }
            else
            {
                _currentShoots = Random.Range((int)_crabSmallStats.ShootsAtPosition.x, (int)_crabSmallStats.ShootsAtPosition.y);
            }
					StartCoroutine(BurstFire(CloseAnim));
				};
		}
		/// <summary>
		/// Fires one shot per pass and restarts itself when the Fire animation completes, until
		/// _currentShoots drops below 1. A freeze pauses the loop before the next shot. The
		/// animation event lowers the count whether or not a rocket is launched, so without
		/// isNeedToAtackGoopalo the shots only play the animation.
		/// </summary>
		IEnumerator BurstFire(Action OnComplete)
		{
			if (isFreez)
			{
				yield return new WaitWhile(() => isFreez);
			}

			if (_currentShoots < 1) 
			{
				OnComplete();
				yield break;
			}
			var inverse = SpawnFromLeft;
			AliveTk2DAnimator.Play ("Fire");
			// Both handlers clear themselves first, so each Fire play causes exactly one decrement
			// and one restart.
			AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) => 
			{
				AliveTk2DAnimator.AnimationEventTriggered = null;
				if (isNeedToAtackGoopalo)
				{
					LunchRocked();
                _currentShoots -= 1;
            }
				else
				{
					_currentShoots -= 1;
				}

			};

			AliveTk2DAnimator.AnimationCompleted = (a,b) =>
			{
				AliveTk2DAnimator.AnimationCompleted = null;
				StartCoroutine(BurstFire(OnComplete));
			};
		}
		/// <summary>
		/// Sends the next pooled rocket from _spawnPoint toward the next marker, which is placed
		/// one unit below the goop centre at depth 4.5. Damage and the fall delay come from the
		/// stats of the active variant.
		/// </summary>
		private void LunchRocked()
		{
			var rocked = _crabRockedsQueue.Dequeue ();
			var position = _hitPointsQueue.Dequeue ();
			rocked.gameObject.SetActive (true);
			position.gameObject.SetActive (true);
			rocked.transform.position = _spawnPoint.position;
			position.localPosition = new Vector3 (_goopPosition.position.x, _goopPosition.position.y - 1, 4.5f);
            if (!isNotABoss)
            {
                rocked.Init(GameController, _crabStats.damage, position, Random.Range(_crabStats.HitDelay.x, _crabStats.HitDelay.y));
            }
            else
            {
                rocked.Init(GameController, _crabSmallStats.damage, position, Random.Range(_crabSmallStats.HitDelay.x, _crabSmallStats.HitDelay.y));
            }
				_crabRockedsQueue.Enqueue (rocked);
				_hitPointsQueue.Enqueue (position);
		}
		/// <summary>
		/// Closes the shell; when the animation completes, the crab becomes unhittable again and
		/// the next leg begins.
		/// </summary>
		private void CloseAnim()
		{
        AliveTk2DAnimator.Play ("Close");
        _crabSound = SoundManager.PlaySFX(EnemyStateLife, "Natasha_open_close", false);
        AliveTk2DAnimator.AnimationCompleted = (a, b) => 
				{
					AliveTk2DAnimator.AnimationCompleted = null;
					_canBeHited = false;
					StartMoveOnGround();
					// The run animation follows the facing the new leg has just set.
					AliveTk2DAnimator.Play (_runAnim);
				};
		}
		/// <summary>
		/// Applies click damage only while the crab is alive and open. A killing click hides the
		/// bar, runs the base click handling and pushes the body down with the click force.
		/// </summary>
		public void UnitClicked(int damage)
		{
		   if (Health > 0 && _canBeHited)
        {
				    GetDamage (damage,_healsBar);
            SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
				if (Health <= 0) 
				{
					_healsBar.HideHeals();
					base.UnitClicked ();
					PushDown(ClickForceMultiplier);
				}

			}
		}
    /// <summary>
    /// Picks the debris set that matches the current facing.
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
        }
    /// <summary>
    /// Turns off the crab's collider. When parts exist, it activates the parent of the first part,
    /// then makes each part dynamic, kicks it up with an impulse of 200, moves it under NotAUnits
    /// on the UnderGround layer and adds DestroyByTime.
    /// </summary>
    private void Exploude(GameObject[] Parts)
    {
        GetComponent<Collider2D>().enabled = false;
        if (Parts.Length > 0)
        {
            Parts[0].transform.parent.gameObject.SetActive(true);
            for (int i = 0; i < Parts.Length; i++)
            {
                Rigidbody2D rb = Parts[i].GetComponent<Rigidbody2D>();
                rb.isKinematic = false;
                rb.AddForce(Vector2.up * 200, ForceMode2D.Impulse);
                Parts[i].transform.parent = GameController.NotAUnits;
                Parts[i].AddComponent<DestroyByTime>();
                Parts[i].layer = LayerMask.NameToLayer("UnderGround");
            }
        }
    }
		public override void UnitClicked()
		{
			UnitClicked (1);
		}
		/// <summary>
		/// Swipe damage is 1 in either booster state. A killing swipe counts toward Killed, and
		/// also toward KilledWithCombo when isSecondary, then runs the death sequence and UnitDies
		/// directly.
		/// </summary>
		public override void UnitSwiped(bool isSecondary=false)
		{
		if (Health <= 0 || !_canBeHited)
		{
			return;
		}
		int damage = GameController.BoosterFuryActivated ? 1 : 1;
			GetDamage (damage, _healsBar);
			SoundManager.PlaySFX (SoundManager.LoadFromGroup ("HumanHit"));
			if (Health <= 0) 
			{
			_healsBar.HideHeals();
			GameController.Killed++;
				if (isSecondary) 
				{
					GameController.KilledWithCombo++;
				}
				start_death_sequence ();
				UnitDies ();
				PushDown(ClickForceMultiplier);
			}
		}
		/// <summary>
		/// Punches the sprite 0.3 units up over 0.3 seconds; the call is ignored once the crab is
		/// dead.
		/// </summary>
		public void Shake()
		{
			if(Health <= 0)
			return;
		AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0,0.3f,0), 0.3f);
		}
    /// <summary>
    /// Only the boss destroys its own object here.
    /// </summary>
    public override void OnDestraction()
    {
        if(!isNotABoss)
        Destroy(gameObject);
        }
}
