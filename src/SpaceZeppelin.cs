/*
 * Drives a mini-boss enemy that flies a looping spline path, fires fans of pooled laser shots at
 * the player's body, and breaks apart when its health runs out. InitializeControl fills a
 * four-slot rolling window of path point indices and starts a DOTween path built from it. Each
 * time the tween reaches waypoint 2, WaypointChanged starts a shooting coroutine, pushes a new
 * random point and restarts the path from the shifted window. Clicks, the nuclear event, swipes
 * and physics contacts all lower health through the health bar. At zero health DestroyZeppelin
 * swaps in the dead visuals and scatters the broken parts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class SpaceZeppelin : UnitControl {
	private enum ShootPoint {
		First,
		Second,
		Third,
		Fourth,
		Start,
	}

	[SerializeField]
	private tk2dSpriteAnimator DeadFireAnim;

	[SerializeField]
	private tk2dSpriteAnimator DeadExplodeAnim;

	[SerializeField]
	private tk2dSpriteAnimator DeadFireAnimFlipped;

	[SerializeField]
	private tk2dSpriteAnimator DeadExplodeAnimFlipped;

	/// <summary>
	/// Seeded from movementDelta in start_death_sequence, then eased toward straight down by
	/// FallingMovement.
	/// </summary>
	private Vector2 fallingMovementDirection;
	/// <summary>
	/// Scale captured at initialisation; start_death_sequence restores it.
	/// </summary>
	private Vector3 local_scale;
	private Vector2 _attackDelayRange;
	private SpaceZeppelinStats _spaceZeppelinStats;
	/// <summary>
	/// Lockout flag shared by both contact handlers, so a contact deals damage at most once per 0.1
	/// s.
	/// </summary>
	private bool AlreadySwiped;

	[SerializeField]
	private HealsBar healsBar;

	private int _currentShoots;

	public GameObject fallingFire;

	private bool isFalling;
	private bool isTouchable;

	[SerializeField]
	private GameObject[] _brokenParts;

	[SerializeField]
	private GameObject[] _brokenPartsFlipped;

	[SerializeField]
	private Transform _shootPoint;

	/// <summary>
	/// Aim target for the lasers: the transform three levels above goopController.
	/// </summary>
	private Transform _goopaloBody;

	/// <summary>
	/// Its children seed the shot pool; after reparenting to NotAUnits the shots no longer move
	/// with the zeppelin.
	/// </summary>
	[SerializeField]
	private Transform _shootsCountainer;

	private AudioSource _pygmyGodSound;

	private List<Vector3> _currentPath = new List<Vector3>();

	/// <summary>
	/// Rolling window of path point indices, oldest first; -1 marks a slot not yet filled.
	/// </summary>
	private int[] pathPoints = new int[4];

	/// <summary>
	/// Used round-robin: each shot is dequeued and re-enqueued at once, so a shot still in flight
	/// can be relaunched.
	/// </summary>
	private Queue<LazerShot> _shootsPool = new Queue<LazerShot>();

	/// <summary>
	/// Kept so that starting a new burst cycle can stop the previous one.
	/// </summary>
	private Coroutine _shootingRoutine;


	/// <summary>
	/// Initialises the Unit
	/// </summary>
	protected override void InitializeControl()
	{
		for (int i = 0; i < pathPoints.Length; i++)
		{
			pathPoints[i] = -1;
		}
		// Small random depth offset, plus up to one unit of horizontal jitter.
		transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
		transform.Translate(Vector3.right * UnityEngine.Random.Range(-1f, 1f));
		UnitName = "SpaceZeppelin";
		ThisUnitType = UnitType.SpaceZeppelin;
		local_scale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
		UnitParent = gameObject.transform.parent.gameObject;
		_spaceZeppelinStats = Stats as SpaceZeppelinStats;
		Health = _spaceZeppelinStats.Heals;
		healsBar.Initialization((int)Health);
		// Unsubscribed again in start_death_sequence and OnDestroy.
		GameController.OnNuclearUse += UnitClicked;
		// Right-side spawns mirror the parent with a 180° Y rotation, and the bar, fire and dead
		// animations are counter-adjusted.
		if (!SpawnFromLeft)
		{
			healsBar.transform.localPosition = new Vector3(-3f, 3f, 0f);
			healsBar.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			UnitParent.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			fallingFire.transform.localScale = new Vector3(1f, 1f, -1f);
			DeadClickAnim.transform.localPosition += Vector3.forward * 0.02f;
			DeadExplodeAnim.transform.localPosition -= Vector3.forward * 0.02f;
		}
		moveSpeedModifier = _spaceZeppelinStats.speed;
		UnitDamage = _spaceZeppelinStats.damage;
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceZeppelin);
		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceZeppelin);
		_attackDelayRange = _spaceZeppelinStats.AttackDelayRange;
		// Multiplies moveSpeed in place, so it must run only once per unit.
		moveSpeed *= moveSpeedModifier;
		EnemyType = global::EnemyType.MiniBoss;
		InitLazers();
		// Trace: two pushes of 4 give [-1,-1,4,4]. The random pushes then give, for example,
		// [-1,4,4,2] and then [4,4,2,0].
		PushNewPathPoint(4);
		PushNewPathPoint(4);
		PushNewRandomPoint();
		PushNewRandomPoint();
		StartMoving(GetPath());
		// One-time tutorial, flagged in ObscuredPrefs so later zeppelins skip it.
		if (!ObscuredPrefs.HasKey("SpaceZeppelinTutorial"))
		{
			CommandInvoker commandInvoker = new CommandInvoker();
			TutorialReceiver tutorialReceiver = FindObjectOfType<TutorialReceiver>();
			ICommand command = new SpaceZeppelinTutorialCmd(tutorialReceiver);
			commandInvoker.SetCommand(command);
			commandInvoker.Run();
			ObscuredPrefs.SetBool("SpaceZeppelinTutorial", value: true);
		}
		AliveTk2DAnimator.Play("Idle");
		StartCoroutine(PlaySound());
	}

	/// <summary>
	/// Waits 0.1 s, then starts the looping idle sound on EnemyStateLife and keeps its source.
	/// </summary>
	private IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(0.1f);
		_pygmyGodSound = SoundManager.PlaySFXLoop(EnemyStateLife, "MKS_idle");
	}

	private void InitLazers()
	{
		_goopaloBody = GameController.goopController.transform.parent.parent.parent;
		foreach (Transform shot in _shootsCountainer)
		{
			LazerShot lazerShot = shot.GetComponent<LazerShot>();
			_shootsPool.Enqueue(lazerShot);
		}
		_shootsCountainer.parent = GameController.NotAUnits;
	}

	private void PushNewRandomPoint()
	{
		int pointIndex = pathPoints[pathPoints.Length - 1];
		// Starting pointIndex at the last slot forces at least one draw, and the loop rejects the last
		// two points, so a new point never repeats either of them.
		while (pointIndex == pathPoints[pathPoints.Length - 1] || pointIndex == pathPoints[pathPoints.Length - 2])
		{
			// The integer Range excludes its upper bound, so random draws are 0–3; index 4 is only
			// pushed explicitly at start.
			pointIndex = UnityEngine.Random.Range(0, 4);
		}
		PushNewPathPoint(pointIndex);
	}

	/// <summary>
	/// Shifts the window left, dropping the oldest index. For example, [4,4,2,0] plus 3 becomes
	/// [4,2,0,3].
	/// </summary>
	private void PushNewPathPoint(int pointIndex)
	{
		for (int i = 0; i < pathPoints.Length - 1; i++)
		{
			pathPoints[i] = pathPoints[i + 1];
		}
		pathPoints[pathPoints.Length - 1] = pointIndex;
	}

	

	/// <summary>
	/// While isFalling, the unit becomes touchable after one second. Each frame its direction eases
	/// toward (0,-1), and it moves by that vector scaled by timeScale rather than deltaTime.
	/// </summary>
	private IEnumerator FallingMovement()
	{
		float timeUntilTouchable = 1f;
		while (isFalling)
		{
			yield return null;
			if (timeUntilTouchable > 0f)
			{
				timeUntilTouchable -= UnityEngine.Time.deltaTime;
				if (timeUntilTouchable <= 0f)
				{
					isTouchable = true;
				}
			}
			fallingMovementDirection = new Vector2(UnityEngine.Mathf.Lerp(fallingMovementDirection.x, 0f, 0.02f * UnityEngine.Time.deltaTime), UnityEngine.Mathf.Lerp(fallingMovementDirection.y, -1f, 0.02f * UnityEngine.Time.deltaTime));
			UnitParent.transform.Translate(new Vector3(fallingMovementDirection.x * UnityEngine.Time.timeScale, fallingMovementDirection.y * UnityEngine.Time.timeScale, 0f));
		}
	}

	/// <summary>
	/// While alive, any trigger entry reports a hit with argument 4, using the parent's UnitControl
	/// if the collider has none.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (Health > 0f)
		{
			UnitControl unitControl = coll.gameObject.GetComponent<UnitControl>();
			if (unitControl == null)
			{
				unitControl = coll.GetComponentInParent<UnitControl>();
			}
			UnitHitedBy(unitControl, 4);
		}
	}

	/// <summary>
	/// Unity runs this as a coroutine. Fast-moving stone-mode units are ignored, and the 0.1 s
	/// lockout is set even when no unit was found.
	/// </summary>
	private IEnumerator OnTriggerStay2D(Collider2D coll)
	{
		if (Health <= 0f || AlreadySwiped)
		{
			yield break;
		}
		UnitControl enemy = coll.gameObject.GetComponent<UnitControl>();
		if (enemy == null)
		{
			enemy = coll.GetComponentInParent<UnitControl>();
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
	/// Same hit and lockout logic as OnTriggerStay2D, for solid collisions.
	/// </summary>
	private IEnumerator OnCollisionStay2D(Collision2D collision)
	{
		if (Health <= 0f || AlreadySwiped)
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

	/// <summary>
	/// Stops falling, disables the collider, shows the dead state matching the facing and plays the
	/// explosion, then hides the living visuals.
	/// </summary>
	private void DestroyZeppelin()
	{
		isFalling = false;
		isTouchable = false;
		fallingFire.SetActive(false);
		GetComponent<PolygonCollider2D>().enabled = false;
		if (!SpawnFromLeft)
		{
			EnemyStateDeadFlipped.SetActive(value: true);
		}
		else
		{
			EnemyStateDead.SetActive(value: true);
		}
		DeadAnim();
		stop_kinematics();
		EnemyStateLife.SetActive(value: false);
	}

	public override void PlayHitSound()
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
	}

	private List<Vector3> GetPath()
	{
		return SpawnFromLeft ? waypoint.GetSpaceZeppelinLeftPath(pathPoints) : waypoint.GetSpaceZeppelinRightPath(pathPoints);
	}

	/// <summary>
	/// Called by DOTween on each waypoint; only index 2 triggers a burst and a new path. Shot count
	/// truncates a float draw, so ShootsAtPosition (2,5) gives 2–4, with 5 only on an exact
	/// maximum.
	/// </summary>
	private void WaypointChanged(int waypointIndex)
	{
		if (waypointIndex == 2)
		{
			_currentShoots = (int)UnityEngine.Random.Range(_spaceZeppelinStats.ShootsAtPosition.x, _spaceZeppelinStats.ShootsAtPosition.y);
			if (_shootingRoutine != null)
			{
				StopCoroutine(_shootingRoutine);
			}
			_shootingRoutine = StartCoroutine(StartShotingByDellay());
			// Kills the running tween before the new one starts, so the two do not fight over the
			// position.
			UnitParent.transform.DOKill();
			PushNewRandomPoint();
			StartMoving(GetPath());
		}
	}

	/// <summary>
	/// Snaps to the first point, then builds a linear, speed-based Catmull-Rom path and jumps
	/// straight to waypoint 1.
	/// </summary>
	private void StartMoving(List<Vector3> path)
	{
		UnitParent.transform.localPosition = path[0];
		UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sideways2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.OnWaypointChange(WaypointChanged)
			.GotoWaypoint(1, true);
	}

	/// <summary>
	/// For each shot: stop if dead, wait a random delay, wait out any freeze, then wait for
	/// AnimateShoot's callback before returning to Idle.
	/// </summary>
	private IEnumerator StartShotingByDellay()
	{
		if (isNeedToAtackGoopalo)
		{
			int i = _currentShoots;
			while (i > 0)
			{
				if (Health <= 0f)
				{
					yield break;
				}
				bool shootComplite = false;
				float delay = UnityEngine.Random.Range(_attackDelayRange.x, _attackDelayRange.y);
				yield return new WaitForSeconds(delay);
				if (isFreez)
				{
					yield return new WaitWhile(() => isFreez);
				}
				AnimateShoot(delegate
				{
					shootComplite = true;
				});
				yield return new WaitUntil(() => shootComplite);
				AliveTk2DAnimator.Play("Idle");
				i--;
			}
		}
	}

	/// <summary>
	/// When dead, it calls the callback at once so the waiting coroutine can finish. Otherwise the
	/// completion handler clears itself so it runs once, fires only within shoot range, and always
	/// calls the callback.
	/// </summary>
	protected void AnimateShoot(System.Action OnComplite = null)
	{
		if (Health <= 0f)
		{
			if (OnComplite != null)
			{
				OnComplite();
			}
			return;
		}
		AliveTk2DAnimator.Play("Fire");
		AliveTk2DAnimator.AnimationCompleted = delegate
		{
			AliveTk2DAnimator.AnimationCompleted = null;
			if (GameController.ShootRangeIn(SpawnFromLeft, base.gameObject.transform.position.x))
			{
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("MKSAttack"), loop: false, 0f, float.MaxValue, float.MaxValue);
				LanchLazerSheaf();
			}
			if (OnComplite != null)
			{
				OnComplite();
			}
		};
	}

	/// <summary>
	/// Fans the shots vertically around a point 3 units above the body. For example, with 3 shots,
	/// 10 / 3 is integer division giving a step of 3, so the offsets are -5, -2 and 1.
	/// </summary>
	private void LanchLazerSheaf()
	{
		int shotCount = (int)UnityEngine.Random.Range(_spaceZeppelinStats.ShootsInBurst.x, _spaceZeppelinStats.ShootsInBurst.y);
		float offsetStep = 10 / shotCount;
		float offset = -5f;
		for (int i = 0; i < shotCount; i++)
		{
			Vector2 vector = new Vector2(-1f, 0f);
			Vector2 aimOffset = new Vector2(0f, 3f + offset);
			Vector2 target = (Vector2)_goopaloBody.position + aimOffset;
			Vector2 normalized = (target - (Vector2)_shootPoint.position).normalized;
			// Vector2.Angle is unsigned against (-1,0), so it is negated when the target is above
			// the shoot point. The fan offset is then added to the rotation.
			float z = Vector2.Angle(vector, normalized);
			if (target.y > _shootPoint.position.y)
			{
				z = 0f - z;
			}
			LazerShot lazerShot = _shootsPool.Dequeue();
			_shootsPool.Enqueue(lazerShot);
			lazerShot.InitMove(GameController, _shootPoint.position, new Vector3(0f, 0f, z + offset), normalized, 20f, _spaceZeppelinStats.damage);
			offset += offsetStep;
		}
	}

	

	/// <summary>
	/// Activates the parts' shared parent, frees each rigidbody with an impulse of 5, and detaches
	/// it to NotAUnits. Each part gets a timed destroy and moves to the UnderGround layer after 2
	/// s.
	/// </summary>
	private void ExploudeTank(GameObject[] Parts, Vector3 Direction)
	{
		GetComponent<PolygonCollider2D>().enabled = false;
		if (Parts.Length <= 0)
		{
			return;
		}
		Parts[0].transform.parent.gameObject.SetActive(value: true);
		float force = 5f;
		for (int i = 0; i < Parts.Length; i++)
		{
			Rigidbody2D rb = Parts[i].GetComponent<Rigidbody2D>();
			rb.isKinematic = false;
			rb.velocity = Vector3.zero;
			rb.angularVelocity = 0f;
			rb.AddForce(Direction * force, ForceMode2D.Impulse);
			Parts[i].transform.parent = GameController.NotAUnits;
			Parts[i].AddComponent<DestroyByTime>();
			Parts[i].AddComponent<ChangeLayerByTime>().ChangeLayerAfter(2f, LayerMask.NameToLayer("UnderGround"));
		}
	}

	private void OnDestroy()
	{
		if (GameController != null)
		{
			GameController.OnNuclearUse -= UnitClicked;
		}
	}

	/// <summary>
	/// Keeps the current movement for falling, stops movement and tweens, and detaches the
	/// dead-state children to NotAUnits. The collider becomes a trigger.
	/// </summary>
	public override void start_death_sequence()
	{
		GameController.OnNuclearUse -= UnitClicked;
		fallingMovementDirection = movementDelta;
		transform.localScale = local_scale;
		stop_movement();
		StopAllDoTweens();
		StartCoroutine(DestroyUnit());
		Transform[] componentsInChildren = EnemyStateDead.transform.GetComponentsInChildren<Transform>();
		// Starts at 1 because GetComponentsInChildren returns EnemyStateDead's own transform
		// first.
		for (int i = 1; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].transform.parent = GameController.NotAUnits;
			componentsInChildren[i].gameObject.AddComponent<DestroyByTime>();
			componentsInChildren[i].gameObject.AddComponent<ChangeLayerByTime>().ChangeLayerAfter(2f, LayerMask.NameToLayer("UnderGround"));
		}
		GetComponent<PolygonCollider2D>().isTrigger = true;
	}

	/// <summary>
	/// Click and nuclear damage entry point, ignored once dead. On the killing hit it hides the
	/// bar, runs base click handling, stops tweens and breaks the unit apart.
	/// </summary>
	public void UnitClicked(int damage)
	{
		if (Health <= 0f)
		{
			return;
		}
		GetDamage(damage, healsBar);
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		if (!(Health > 0f))
		{
			healsBar.HideHeals();
			base.UnitClicked();
			StopAllDoTweens();
			DestroyZeppelin();
		}
	}

	/// <summary>
	/// The explosion is reparented to UnitParent's parent and destroys itself when done. The parts
	/// fly left for left spawns and right otherwise.
	/// </summary>
	private void DeadAnim()
	{
		SoundManager.PlaySFX("Bomb");
		DeadExplodeAnim.Play("explosion_02");
		DeadExplodeAnim.AnimationCompleted = delegate
		{
			UnityEngine.Object.Destroy(DeadExplodeAnim.gameObject);
		};
		DeadExplodeAnim.transform.parent = UnitParent.transform.parent;
		ExploudeTank(_brokenParts, SpawnFromLeft ? Vector3.left : Vector3.right);
	}

	public override void UnitClicked()
	{
		UnitClicked(1);
	}

	/// <summary>
	/// On a killing swipe it updates the kill counters first, then runs start_death_sequence,
	/// UnitDies and DestroyZeppelin in that order.
	/// </summary>
	public override void UnitSwiped(bool isSecondary = false)
	{
		if (!(Health <= 0f))
		{
			int damage = ((!GameController.BoosterFuryActivated) ? 1 : 1);
			GetDamage(damage, healsBar);
			if (!(Health > 0f))
			{
				healsBar.HideHeals();
				GameController.Killed++;
				if (UnitIsMagic)
				{
					GameController.MagicUnitSpawned = false;
				}
				if (isSecondary)
				{
					GameController.KilledWithCombo++;
				}
				start_death_sequence();
				UnitDies();
				DestroyZeppelin();
			}
		}
	}

	public void Shake()
	{
		if (Health > 0f)
		{
			// Punches the alive sprite 0.6 units upward over 0.3 s.
			AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0f, 0.6f, 0f), 0.3f, 10, 1f);
			Debug.Log("Shaked");
		}
	}
}
