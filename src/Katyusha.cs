/*
 * Runs a mini-boss ground unit through a repeating cycle: drive in along a waypoint path, fire a
 * volley of rockets, expose itself, then drive out. StartMoveIn tweens the parent object along the
 * path from MoveIn, and when the tween completes StartShooting begins the volley. AnimateShoot
 * chains itself through animator callbacks, firing one rocket per clip, until rocketsCount reaches
 * zero. Appear then enables the collider and calls StartMoveOut, and when that path ends Reload
 * refills the rockets and starts the cycle again. In parallel, the SpawnRockets coroutine launches
 * side rockets after random delays for as long as the unit lives.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Katyusha : UnitControl
{
	/// <summary>
	/// Volley size. Both InitializeControl and Reload reset rocketsCount to this value.
	/// </summary>
	private const int maxRocketsCount = 5;

	/// <summary>
	/// Rockets left in the current volley. Zero means the unit is exposed: only then do UnitClicked
	/// and UnitSwiped deal damage, and AnimateWalk plays "move" instead of "moveFull".
	/// </summary>
	private int rocketsCount;

	public Transform rocketSpawnPoint;

	private float torpedeStartSpeed;

	private float torpedeAcceleration;

	/// <summary>
	/// x and y are the minimum and maximum seconds between side rockets while the volley is
	/// running.
	/// </summary>
	private Vector2 spawnDelayOnAttack;

	/// <summary>
	/// Same range as spawnDelayOnAttack, used while the unit is not attacking.
	/// </summary>
	private Vector2 spawnDelayOnMove;

	private bool isAttacking;

	[SerializeField]
	private tk2dSpriteAnimator DeadExplodeAnim;

	[SerializeField]
	private tk2dSpriteAnimator DeadExplodeAnimFlipped;

	private KatyushaStats _katyushaStats;

	public Transform explodingPoint;

	[SerializeField]
	private GameObject[] _brokenParts;

	[SerializeField]
	private GameObject[] _brokenPartsFlipped;

	private Vector3 healsBarRegularPosition;

	private AudioSource _katyaSound;

	private AudioSource _BlackMouthSound;

	[SerializeField]
	private HealsBar _healsBar;

	private List<Vector3> _waypoints = new List<Vector3>();

	/// <summary>
	/// Chance that MoveOut continues to the far end rather than reversing back out through the
	/// entry path. Random.value &lt;= 0.7 picks the far end about 70% of the time.
	/// </summary>
	private float moveOppositeChance = 0.7f;

	/// <summary>
	/// Health bar position used when the unit comes from the right, together with a 180 degree Y
	/// rotation.
	/// </summary>
	private Vector3 healsBarInvertedPosition = new Vector3(2.62f, 5.07f, 0f);

	public HealsBar HealsBar
	{
		get
		{
			return _healsBar;
		}
	}

	/// <summary>
	/// Contacts are ignored once dead. The lookup falls back to the parent when the collider
	/// belongs to a child of the unit.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (!(Health <= 0f))
		{
			UnitControl unit = coll.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = coll.GetComponentInParent<UnitControl>();
			}
			UnitHitedBy(unit);
		}
	}

	/// <summary>
	/// Runs on every frame of overlap. A unit in stone mode for which checkSpeed() is true is
	/// skipped.
	/// </summary>
	private void OnTriggerStay2D(Collider2D coll)
	{
		if (!(Health <= 0f))
		{
			UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = coll.GetComponentInParent<UnitControl>();
			}
			if (!(unit == null) && unit.StoneModeActive && checkSpeed())
			{
				return;
			}
			UnitHitedBy(unit);
		}
	}

	public override void PlayHitSound()
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("BlackMouthDie"), false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}

	protected override void InitializeControl()
	{
		// Gives each instance a slightly different depth.
		base.transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
		UnitName = "Katyusha";
		ThisUnitType = UnitType.Katyusha;
		base.ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Katyusha);
		base.SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Katyusha);
		// Stats must be a KatyushaStats, or this cast throws.
		_katyushaStats = (KatyushaStats)Stats;
		moveSpeedModifier = _katyushaStats.speed;
		UnitParent = base.gameObject.transform.parent.gameObject;
		UnitDamage = _katyushaStats.damage;
		Health = _katyushaStats.Heals;
		torpedeStartSpeed = _katyushaStats.torpedeStartSpeed;
		torpedeAcceleration = _katyushaStats.torpedeAcceleration;
		spawnDelayOnMove = _katyushaStats.spawnDelayOnMove;
		spawnDelayOnAttack = _katyushaStats.spawnDelayOnAttack;
		HealsBar.Initialization((int)Health);
		// Captured before any RotateHealth call so the left-side position can be restored later.
		healsBarRegularPosition = HealsBar.transform.localPosition;
		// moveSpeed is scaled only here, so DOPath later uses the scaled speed.
		moveSpeed *= moveSpeedModifier;
		EnemyType = global::EnemyType.MiniBoss;
		GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.Katyusha);
		// Stays off through the move-in and the volley. Appear turns it back on.
		GetComponent<Collider2D>().enabled = false;
		rocketsCount = maxRocketsCount;
		StartCoroutine(SpawnRockets());
		StartCoroutine(PlaySound());
		StartMoveIn();
	}

	private IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(0.1f);
		_katyaSound = SoundManager.PlaySFXLoop(EnemyStateLife, "Katya_run", true, float.MaxValue, float.MaxValue, 0f, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}

	private IEnumerator SpawnRockets()
	{
		// The first side rocket waits a frame, so it takes its UnitId after the spawner has
		// registered the Katyusha under the current one.
		yield return null;
		// The loop never ends. After death it keeps waiting but skips firing.
		while (true)
		{
			if (Health > 0f)
			{
				if (isFreez)
				{
					// A frozen unit holds its next side rocket until the freeze ends.
					yield return new WaitUntil(() => !isFreez);
				}
				ShootRocketFromSide();
			}
			// The delay is drawn again on each pass, so the fire rate switches as soon as
			// isAttacking changes.
			if (isAttacking)
			{
				yield return new WaitForSeconds(Random.Range(spawnDelayOnAttack.x, spawnDelayOnAttack.y));
			}
			else
			{
				yield return new WaitForSeconds(Random.Range(spawnDelayOnMove.x, spawnDelayOnMove.y));
			}
		}
	}

	private void ShootRocketFromSide()
	{
		KatyushaRocket katyushaRocket = (KatyushaRocket)base.GameController.SpawnNonCountableUnit("KatyushaRocket");
		// The last argument is a random true or false, evenly split.
		katyushaRocket.InitializeTorpede(torpedeStartSpeed, torpedeAcceleration, UnitDamage, waypoint, Random.Range(0, 2) == 0);
	}

	private void AnimateWalk()
	{
		if (rocketsCount > 0)
		{
			AliveTk2DAnimator.Play("moveFull");
		}
		else
		{
			AliveTk2DAnimator.Play("move");
		}
	}

	/// <summary>
	/// The entry path is chosen by spawn side and height. The first point of the path is the spawn
	/// point.
	/// </summary>
	private List<Vector3> MoveIn()
	{
		if (SpawnFromLeft)
		{
			if (SpawnUper)
			{
				return waypoint.GetLeftUpGroundRespToLeftSecond();
			}
			return waypoint.GetLeftMiddleGroundRespToLeftSecond();
		}
		if (SpawnUper)
		{
			return waypoint.GetRightUpGroundRespToRightSecond();
		}
		return waypoint.GetRightMiddleGroundRespToRightSecond();
	}

	private List<Vector3> MoveOut()
	{
		if (SpawnFromLeft)
		{
			if (SpawnUper)
			{
				if (Random.value <= moveOppositeChance)
				{
					return waypoint.GetLeftUpGroundLeftSecondToEnd();
				}
				// Reverse works in place on the returned list, so this path runs back from the
				// second point to the spawn point.
				List<Vector3> leftUpGroundRespToLeftSecond = waypoint.GetLeftUpGroundRespToLeftSecond();
				leftUpGroundRespToLeftSecond.Reverse();
				return leftUpGroundRespToLeftSecond;
			}
			if (Random.value <= moveOppositeChance)
			{
				return waypoint.GetLeftMiddleGroundLeftSecondToEnd();
			}
			List<Vector3> leftMiddleGroundRespToLeftSecond = waypoint.GetLeftMiddleGroundRespToLeftSecond();
			leftMiddleGroundRespToLeftSecond.Reverse();
			return leftMiddleGroundRespToLeftSecond;
		}
		if (SpawnUper)
		{
			if (Random.value <= moveOppositeChance)
			{
				return waypoint.GetRightUpGroundRightSecondToEnd();
			}
			List<Vector3> rightUpGroundRespToRightSecond = waypoint.GetRightUpGroundRespToRightSecond();
			rightUpGroundRespToRightSecond.Reverse();
			return rightUpGroundRespToRightSecond;
		}
		if (Random.value <= moveOppositeChance)
		{
			return waypoint.GetRightMiddleGroundRightSecondToEnd();
		}
		List<Vector3> rightMiddleGroundRespToRightSecond = waypoint.GetRightMiddleGroundRespToRightSecond();
		rightMiddleGroundRespToRightSecond.Reverse();
		return rightMiddleGroundRespToRightSecond;
	}

	private void RotateHealth()
	{
		if (!SpawnFromLeft)
		{
			HealsBar.transform.localPosition = healsBarInvertedPosition;
			HealsBar.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		}
		else
		{
			HealsBar.transform.localPosition = healsBarRegularPosition;
			HealsBar.transform.localEulerAngles = Vector3.zero;
		}
	}

	private void StartMoveIn()
	{
		_waypoints = MoveIn();
		RotateHealth();
		AnimateWalk();
		// Snaps the parent to the path start so the tween begins there.
		UnitParent.transform.position = _waypoints[0];
		// SetSpeedBased makes moveSpeed units per second. When the path completes, StartShooting
		// begins the volley.
		UnitParent.transform.DOPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.SetLookAt(0.1f)
			.OnComplete(StartShooting);
	}

	private void StartMoveOut()
	{
		_waypoints = MoveOut();
		// Facing is recomputed from the direction of the first two points, so the path needs at
		// least two. Example: a unit from the left that continues to the end moves in increasing
		// x, which gives true, and Reload then flips it so the unit re-enters from the right. A
		// reversed path gives false, which flips back to the same side.
		SpawnFromLeft = _waypoints[0].x < _waypoints[1].x;
		RotateHealth();
		AnimateWalk();
		UnitParent.transform.position = _waypoints[0];
		UnitParent.transform.DOPath(_waypoints.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.SetLookAt(0.1f)
			.OnComplete(Reload);
	}

	private void Reload()
	{
		// Stops the song that Appear started.
		_BlackMouthSound.Stop();
		GetComponent<Collider2D>().enabled = false;
		rocketsCount = maxRocketsCount;
		SpawnFromLeft = !SpawnFromLeft;
		StartMoveIn();
	}

	private void StartShooting()
	{
		isAttacking = true;
		AnimateShoot();
	}

	private void OnDestroy()
	{
		if (GameController)
		{
		}
	}

	public override void start_death_sequence()
	{
		if (!base.gameObject)
		{
			return;
		}
		base.start_death_sequence();
		// Clears the Y rotation so the dead visuals are not mirrored a second time. The flipped
		// dead state is chosen by side instead.
		UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0f, UnitParent.transform.rotation.eulerAngles.z);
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
		GameController.StartBossNarrative(Boss.Katyusha, 3f);
	}

	protected void AnimateShoot()
	{
		// The final rocket of the volley uses "attackLast".
		if (rocketsCount > 1)
		{
			AliveTk2DAnimator.Play("attack");
		}
		else
		{
			AliveTk2DAnimator.Play("attackLast");
		}
		// Each handler clears itself, so it fires once per clip. The next AnimateShoot call
		// installs fresh handlers.
		AliveTk2DAnimator.AnimationEventTriggered = delegate
		{
			AliveTk2DAnimator.AnimationEventTriggered = null;
			SoundManager.PlaySFX("TankShot", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			KatyushaRocket katyushaRocket = (KatyushaRocket)GameController.SpawnNonCountableUnit("KatyushaRocket");
			// The rocket's parent is placed at the spawn point, pushed 0.05 along z, and given the
			// spawn point's rotation.
			katyushaRocket.transform.parent.position = rocketSpawnPoint.position;
			katyushaRocket.transform.parent.Translate(Vector3.forward * 0.05f);
			katyushaRocket.transform.parent.rotation = rocketSpawnPoint.rotation;
			katyushaRocket.SpawnFromLeft = SpawnFromLeft;
			katyushaRocket.InitializeTorpedeFromKatyusha(torpedeStartSpeed, torpedeAcceleration, UnitDamage, waypoint);
		};
		AliveTk2DAnimator.AnimationCompleted = delegate
		{
			AliveTk2DAnimator.AnimationCompleted = null;
			// Example: starting at 5, the fifth completed clip brings the count to 0 and calls
			// Appear.
			rocketsCount--;
			if (rocketsCount > 0)
			{
				AnimateShoot();
			}
			else
			{
				Appear();
			}
		};
	}

	private void Appear()
	{
		isAttacking = false;
		AliveTk2DAnimator.Play("appear");
		AliveTk2DAnimator.AnimationCompleted = delegate
		{
			AliveTk2DAnimator.AnimationCompleted = null;
			// Only from this point can clicks and swipes damage the unit.
			GetComponent<Collider2D>().enabled = true;
			// With weights of 5 and 5, either song is equally likely.
			_BlackMouthSound = SoundManager.PlaySFXLoop(base.gameObject, PlayerData.ReturnRandomByWeight(new string[2] { "BM_song_01", "BM_song_02" }, new float[2] { 5f, 5f }), true, float.MaxValue, float.MaxValue, 0f, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			StartMoveOut();
		};
	}

	public void UnitClicked(int damage)
	{
		// Hits count only after the volley, while the unit is alive. A click kill runs DeadAnim,
		// base.UnitClicked and Push. A swipe kill does its own counting and death steps.
		if (rocketsCount <= 0 && Health > 0f)
		{
			GetDamage(damage, HealsBar);
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			if (!(Health > 0f))
			{
				HealsBar.HideHeals(0f);
				DeadAnim();
				base.UnitClicked();
				Push(ClickForceMultiplier);
			}
		}
	}

	private void Push(float power)
	{
		Rigidbody2D component = GetComponent<Rigidbody2D>();
		// An impulse directed away from explodingPoint, three times the given power.
		component.AddForce((Vector2)(base.transform.position - explodingPoint.position).normalized * power * 3f, ForceMode2D.Impulse);
	}

	private void DeadAnim()
	{
		if (SpawnFromLeft)
		{
			Exploude(_brokenParts);
			DeadExplodeAnim.Play("explosion_02");
			DeadExplodeAnim.AnimationCompleted = delegate
			{
				Object.Destroy(DeadExplodeAnim.gameObject);
			};
			// Moves the explosion under UnitParent's parent.
			DeadExplodeAnim.transform.parent = UnitParent.transform.parent;
		}
		else
		{
			Exploude(_brokenPartsFlipped);
			DeadExplodeAnimFlipped.Play("explosion_02");
			DeadExplodeAnimFlipped.transform.parent = UnitParent.transform.parent;
			DeadExplodeAnimFlipped.AnimationCompleted = delegate
			{
				Object.Destroy(DeadExplodeAnimFlipped.gameObject);
			};
		}
	}

	private void Exploude(GameObject[] Parts)
	{
		GetComponent<CircleCollider2D>().enabled = false;
		// Expects a non-empty array whose first part's parent holds the parts. That parent is
		// activated so they become visible.
		Parts[0].transform.parent.gameObject.SetActive(true);
		float power = 5f;
		for (int i = 0; i < Parts.Length; i++)
		{
			Rigidbody2D component = Parts[i].GetComponent<Rigidbody2D>();
			component.isKinematic = false;
			component.velocity = Vector3.zero;
			component.angularVelocity = 0f;
			// Each part gets a fixed impulse of 5 outward from explodingPoint. It is then moved
			// under NotAUnits, given a DestroyByTime, and switched to the "UnderGround" layer
			// after 2 seconds.
			component.AddForce((Vector2)(Parts[i].transform.position - explodingPoint.position).normalized * power, ForceMode2D.Impulse);
			Parts[i].transform.parent = GameController.NotAUnits;
			Parts[i].AddComponent<DestroyByTime>();
			Parts[i].AddComponent<ChangeLayerByTime>().ChangeLayerAfter(2f, LayerMask.NameToLayer("UnderGround"));
		}
	}

	public override void UnitClicked()
	{
		UnitClicked(1);
	}

	public override void UnitSwiped(bool isSecondary = false)
	{
		if (rocketsCount <= 0 && Health > 0f)
		{
			// Both branches give 1, so fury does not change swipe damage.
			int num = ((!GameController.BoosterFuryActivated) ? 1 : 1);
			GetDamage(num, HealsBar);
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			if (!(Health > 0f))
			{
				HealsBar.HideHeals(0f);
				// Only a swipe kill updates the kill counters, and the combo counter only for
				// secondary swipes.
				GameController.Killed++;
				if (isSecondary)
				{
					GameController.KilledWithCombo++;
				}
				start_death_sequence();
				DeadAnim();
				UnitDies();
				Push(ClickForceMultiplier);
			}
		}
	}

	protected override void UnitDies()
	{
		base.UnitDies();
		// Reuses the song field to hold the death sound.
		_BlackMouthSound = SoundManager.PlaySFX(base.gameObject, SoundManager.LoadFromGroup("BlackMouthDie"), false, 0f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}

	public void Shake()
	{
		if (!(Health <= 0f))
		{
			// A vertical punch of 0.3 over 0.3 seconds on the animator's transform, applied only
			// while alive.
			AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0f, 0.3f, 0f), 0.3f, 10, 1f, false);
		}
	}

	public override void OnDestraction()
	{
		Object.Destroy(base.gameObject);
	}
}
