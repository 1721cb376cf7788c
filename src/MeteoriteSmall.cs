/*
 * A small meteor unit that flies in a straight line from a side spawn point until something kills
 * it, either by the player tapping it or swiping it, by a nuclear event, by a hit from a
 * stone-mode unit, or by reaching the goopalo body. Both entry points, InitializeControl and
 * InitializeSegmentationControl, run BaseInitilization first and then place and aim UnitParent.
 * StartMove then moves it one frame at a time for as long as Health stays above zero. The death
 * paths all zero Health, hide the live sprites, and play two detached explosion animators whose
 * completion destroys UnitParent.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MeteoriteSmall : UnitControl
{
	/// <summary>
	/// Explosion animators that are shown and unparented on death. When either one finishes, it
	/// destroys itself and UnitParent.
	/// </summary>
	public tk2dSpriteAnimator add_dead_anim;
	public tk2dSpriteAnimator add_dead_anim2;

	public float explodeRadius = 3f;
	private Vector3 local_scale;
	private Tweener tween;
	public bool isNuclear;
	private bool alreadydead;
	private MeteoriteSmallStats _meteoriteSmallStats;

	/// <summary>
	/// When true, UnitDies defers to the base implementation. Otherwise it only marks the unit dead
	/// and deregisters it.
	/// </summary>
	private bool hurt_enemies = true;

	/// <summary>
	/// Shared setup that both initializers call. It must run before any positioning, because it
	/// assigns UnitParent from the transform's parent.
	/// </summary>
	private void BaseInitilization()
	{
		// Offsets depth by up to ±0.01 so that overlapping meteors get slightly different z
		// values.
		transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));

		UnitName = "MeteoriteSmall";
		ThisUnitType = UnitType.MeteoriteSmall;

		// The loop sound is tied to EnemyStateLife, which the death paths deactivate.
		SoundManager.PlaySFXLoop(EnemyStateLife,
			SoundManager.LoadFromGroup("MeteorSmall"),
			true,
			float.MaxValue,
			float.MaxValue,
			0,
			null,
			SoundDuckingSetting.DoNotDuck);

		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.MeteoriteSmall);
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.MeteoriteSmall);
		// Stats must actually be a MeteoriteSmallStats, or this cast throws.
		_meteoriteSmallStats = (MeteoriteSmallStats)Stats;
		moveSpeedModifier = _meteoriteSmallStats.speed;
		// The handler is removed again in start_death_sequence and OnDestroy.
		GameController.OnNuclearUse += UnitClicked;
		UnitParent = gameObject.transform.parent.gameObject;

		UnitDamage = _meteoriteSmallStats.damage;

		// Scales moveSpeed in place, so every call of BaseInitilization multiplies it again.
		moveSpeed *= moveSpeedModifier;

		EnemyType = EnemyType.LightTechnique;

		// The tutorial command runs only while the saved flag is absent, and the flag is written
		// right after it runs.
		if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("MeteoriteSmallTutorial"))
		{
			var commandInvoker = new CommandInvoker();
			var tutorialReceiver = FindObjectOfType<TutorialReceiver>();
			ICommand tutorialCommand = new MeteoriteSmallTutorialCmd(tutorialReceiver);
			commandInvoker.SetCommand(tutorialCommand);
			commandInvoker.Run();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("MeteoriteSmallTutorial", true);
		}
	}

	protected override void InitializeControl()
	{
		BaseInitilization();

		// The spawn position must be set before GenerateAngle, because the angle is computed from
		// transform.position.
		UnitParent.transform.localPosition = SpawnFromLeft ? waypoint.GetLeftMeteorSpawnPoint : waypoint.GetRightMeteorSpawnPoint;

		GenerateAngle();

		StartCoroutine(StartMove());
	}

	public void InitializeSegmentationControl(Vector3 position, Vector3 rotation)
	{
		// In TimeMode this is cleared before setup, so contact with GoopaloBody is ignored and
		// damage is never dealt.
		if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			isNeedToAtackGoopalo = false;
		}

		BaseInitilization();

		UnitParent.transform.localPosition = position;
		UnitParent.transform.localEulerAngles = rotation;

		StartCoroutine(StartMove());
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		var otherUnit = coll.GetComponent<UnitControl>();
		if (otherUnit == null)
			otherUnit = coll.GetComponentInParent<UnitControl>();
		if (Health > 0f)
		{
			if (isNeedToAtackGoopalo)
			{
				if (coll.gameObject.CompareTag("GoopaloBody"))
				{
					// Returns so that the goopalo contact is not also handled as a hit from
					// another unit.
					DamageGoopalo();
					return;
				}
				UnitHitedBy(otherUnit);
			}
		}
		else
		{
			if (coll.gameObject.CompareTag("Ground")
				&& !isGrounded)
			{
				UnitClicked();
			}
			else if (coll.gameObject.CompareTag("explosive"))
			{
				otherUnit.UnitClicked();
			}
		}
	}

	/// <summary>
	/// Runs on every physics step of contact while the meteor is alive. Contact with a stone-mode
	/// unit is skipped when checkSpeed() returns true; every other contact goes to UnitHitedBy.
	/// </summary>
	private void OnTriggerStay2D(Collider2D coll)
	{
		if (Health > 0)
		{
			var otherUnit = coll.gameObject.GetComponent<UnitControl>();
			if (otherUnit == null)
				otherUnit = coll.GetComponentInParent<UnitControl>();
			if (otherUnit != null)
			{
				if (otherUnit.StoneModeActive && checkSpeed())
				{
					return;
				}
			}
			UnitHitedBy(otherUnit);
		}
	}

	public override void PlayHitSound()
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
	}

	/// <summary>
	/// Rotates UnitParent so that -right points toward (0, 2), plus a random spread. For example,
	/// if the parent starts unrotated at (5, 0), the normalized direction is (-0.928, 0.371) and
	/// the angle from (-1, 0) is about 21.8°. That angle becomes -21.8 because 2 &gt; 0, which
	/// makes -right equal (-0.928, 0.371).
	/// </summary>
	private void GenerateAngle()
	{
		var baseLine = new Vector2(-1, 0);
		var target = new Vector2(0, 2);
		var vectorToTarget = (target - (Vector2)transform.position).normalized;
		var angle = Vector2.Angle(baseLine, vectorToTarget);
		if (target.y > transform.position.y)
			angle = -angle;

		// Adds a random value between gap.x and gap.y in degrees, which fans meteors around the
		// aim line.
		var gap = EnemyStats.MeteoriteSpawnAngle;
		angle += Random.Range(gap.x, gap.y);

		UnitParent.transform.localEulerAngles += new Vector3(0, 0, angle);
	}

	/// <summary>
	/// Moves the meteor for one frame, then starts a fresh copy of itself, so the movement
	/// continues until Health drops to 0 or below. While the unit is frozen, it waits before
	/// moving.
	/// </summary>
	private IEnumerator StartMove()
	{
		if (Health <= 0)
			yield break;
		if (isFreez)
		{
			yield return new WaitWhile(() =>
			{
				return (isFreez);
			});
		}
		// Travels along the parent's negative right axis, which GenerateAngle or the given
		// rotation has set.
		var direction = -this.UnitParent.transform.right;
		UnitParent.transform.Translate(direction.normalized * moveSpeed * Time.deltaTime, Space.World);
		yield return null;
		StartCoroutine(StartMove());
	}

	private void OnDestroy()
	{
		if (GameController != null)
		{
			GameController.OnNuclearUse -= UnitClicked;
		}
	}

	/// <summary>
	/// Removes the nuclear handler and stops the looping sound object before running the base death
	/// sequence.
	/// </summary>
	public override void start_death_sequence()
	{
		GameController.OnNuclearUse -= UnitClicked;
		EnemyStateLife.SetActive(false);
		base.start_death_sequence();
	}

	/// <summary>
	/// Adapts the OnNuclearUse signature; the damage value is ignored.
	/// </summary>
	private void UnitClicked(int damage)
	{
		UnitClicked();
	}

	public override void UnitClicked()
	{
		// Because of this guard, a repeated click, a nuclear event, or a ground contact after
		// death can never count a kill or add score twice.
		if (Health <= 0)
			return;
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		Health = 0;
		IsAlive = false;
		GameController.Killed++;
		TouchAnim();
		PushDown(ClickForceMultiplier);
		StopAllDoTweens();
		start_death_sequence();
		GameController.AddScore(Stats.Score);
		UnitDies();
		AliveTk2DAnimator.gameObject.SetActive(false);
		EnemyStateLife.SetActive(false);
		EnemyStateDead.SetActive(false);
		ExploudeAnim();
		// Freezing the body and disabling the collider stop any further physics or trigger
		// callbacks while the explosion plays.
		this.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
		this.GetComponent<BoxCollider2D>().enabled = false;
		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
	}

	/// <summary>
	/// Kills the meteor against the goopalo without adding score or incrementing Killed.
	/// </summary>
	private void DamageGoopalo()
	{
		SoundManager.PlaySFX("Bomb");
		Health = 0;
		IsAlive = false;

		AliveTk2DAnimator.gameObject.SetActive(false);
		EnemyStateLife.SetActive(false);
		EnemyStateDead.SetActive(false);
		StoneModeCharge = 0;
		ExploudeAnim();
		if (!SpawnFromLeft)
		{
			// Picks the top or bottom shake reaction by whichever goop corner point is closer. For
			// example, distances of TOP 1.5 and BTM 3 choose the top shake.
			float distanceBTM = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
			float distanceTOP = Vector2.Distance(transform.position, GameController.goopController.TopLeftPoint.position);

			if (isNeedToAtackGoopalo)
			{
				GameController.GoopGetDamage(UnitDamage, distanceTOP < distanceBTM ? HitReactionType.GoopaloGetHitLeftTopShake : HitReactionType.GoopaloGetHitLeftBottomShake);
			}
		}
		else
		{
			float distanceBTM = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
			float distanceTOP = Vector2.Distance(transform.position, GameController.goopController.TopRightPoint.position);

			if (isNeedToAtackGoopalo)
			{
				GameController.GoopGetDamage(UnitDamage, distanceTOP < distanceBTM ? HitReactionType.GoopaloGetHitRightTopShake : HitReactionType.GoopaloGetHitRightBottomShake);
			}
		}

		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
	}

	/// <summary>
	/// Unparents both animators and zeroes their rotation, so they stay in place and upright after
	/// UnitParent is destroyed.
	/// </summary>
	void ExploudeAnim()
	{
		add_dead_anim.gameObject.SetActive(true);
		add_dead_anim.transform.parent = null;
		add_dead_anim.transform.eulerAngles = Vector3.zero;
		add_dead_anim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
		{
			add_dead_anim.gameObject.SetActive(false);
			Destroy(add_dead_anim.gameObject);
			Destroy(UnitParent);
		};
		add_dead_anim2.gameObject.SetActive(true);
		add_dead_anim2.transform.parent = null;
		add_dead_anim2.transform.eulerAngles = Vector3.zero;
		add_dead_anim2.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
		{
			add_dead_anim2.gameObject.SetActive(false);
			Destroy(add_dead_anim2.gameObject);
			Destroy(UnitParent);
		};
	}

	protected override void UnitDies()
	{
		if (hurt_enemies)
		{
			base.UnitDies();
			return;
		}
		IsAlive = false;
		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
	}

	/// <summary>
	/// Unlike UnitClicked, this method has no Health guard and adds no score.
	/// </summary>
	public override void UnitSwiped(bool isSecondary = false)
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		Health = 0;
		GameController.Killed++;
		if (GameController.BoosterFuryActivated)
		{
			//skip if swipeFury
		}
		else
		{
			if (isNeedToAtackGoopalo)
			{
				GameController.goopController.bodyTrigger.isHitting = false;
			}
		}
		if (isSecondary)
			GameController.KilledWithCombo++;
		ExploudeAnim();
		start_death_sequence();
		UnitDies();
	}

	/// <summary>
	/// A unit that is still alive is deregistered through UnitDies and its parent is destroyed
	/// directly. A dead unit defers to the base implementation.
	/// </summary>
	public override void OnDestraction()
	{
		if (Health > 0f)
		{
			UnitDies();
			Destroy(UnitParent);
		}
		else
		{
			base.OnDestraction();
		}
	}
}
