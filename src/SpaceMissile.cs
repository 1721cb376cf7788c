/*
 * A space missile unit that follows a DOTween Catmull-Rom path from a waypoint set and speeds up
 * 5% at each waypoint. When killed, it explodes. The explosion either damages the goopalo, when it
 * struck the GoopaloBody, or blasts nearby units and detonates other exploding units. A nuclear
 * event skips both of these effects. MissileExplodes runs at most once per missile because of the
 * alreadydead flag, and its two detached animators call OnDestraction when they finish.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SpaceMissile : UnitControl
{
	public tk2dSpriteAnimator add_dead_anim;
	public tk2dSpriteAnimator add_dead_anim2;

	public float explodeRadius = 3f;
	private Vector3 local_scale;
	private Tweener tween;
	public bool isNuclear;
	private bool alreadydead;
	private SpaceMissileStats _spaceMissileStats;

	private bool hurt_enemies = true;

	/// <summary>
	/// On reaching GoopaloBody, hurt_enemies is cleared before the explosion, which sends
	/// MissileExplodes down the goop-damage branch and makes UnitDies skip the base implementation.
	/// </summary>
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
					hurt_enemies = false;
					BoomExplosiveUnit();
					return;
				}
			}
			UnitHitedBy(otherUnit);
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
	/// Only a dead unit in stone mode can destroy the missile. It needs StoneModeCharge above 0, a
	/// speed of at least 2, CanDamageOther set, and an EnemyType other than None. Each hit costs 2
	/// charge, so a charge of 3 leaves 1.
	/// </summary>
	protected override void UnitHitedBy(UnitControl unit)
	{
		if (!unit || unit.Health > 0f)
			return;
		if (unit.StoneModeCharge <= 0 || unit.GetComponent<Rigidbody2D>().velocity.magnitude < 2f
			|| unit.CanDamageOther == false)
			return;
		if (unit.EnemyType.Equals(EnemyType.None))
			return;
		if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
		{
			// Another exploding unit detonates as well.
			unit.BoomExplosiveUnit();
		}
		this.UnitClicked();
		unit.StoneModeCharge -= 2;
	}

	/// <summary>
	/// Runs on each physics step of contact while the missile is alive, skipping stone-mode units
	/// when checkSpeed() is true.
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

	protected override void InitializeControl()
	{
		transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));

		UnitName = "SpaceMissile";
		ThisUnitType = UnitType.SpaceMissile;

		SoundManager.PlaySFX("RocketFly");

		// The handler is removed in start_death_sequence and OnDestroy.
		GameController.OnNuclearUse += UnitClickedNuclear;

		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.SpaceMissile);
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.SpaceMissile);
		// Stats must be a SpaceMissileStats, or this cast throws.
		_spaceMissileStats = (SpaceMissileStats)Stats;
		moveSpeedModifier = _spaceMissileStats.speed;
		UnitDamage = _spaceMissileStats.damage;

		moveSpeed *= moveSpeedModifier;

		EnemyType = EnemyType.ExplodingUnits;

		GenerateNextAction();

		if (UnitIsMagic)
		{
			AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
		}

		// The tutorial runs only until its saved flag exists.
		if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("SpaceMissileTutorial"))
		{
			var commandInvoker = new CommandInvoker();
			var tutorialReceiver = FindObjectOfType<TutorialReceiver>();
			ICommand tutorialCommand = new SpaceMissileTutorialCmd(tutorialReceiver);
			commandInvoker.SetCommand(tutorialCommand);
			commandInvoker.Run();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("SpaceMissileTutorial", true);
		}
	}

	/// <summary>
	/// A missile that spawns high has a 50% chance of taking the special path; otherwise it takes
	/// the swordsman path for its side and height.
	/// </summary>
	private void GenerateNextAction()
	{
		List<Vector3> path = new List<Vector3>();
		bool spawnType = (Random.Range(0, 2) == 1);
		if (SpawnUper && spawnType)
		{
			path = waypoint.GetSpecialSpaceMissilePath(SpawnFromLeft);
		}
		else
		{
			path = waypoint.GetSpaceSwordsManPath(SpawnFromLeft, SpawnUper);
		}
		// Snaps the missile to the first path point so that the tween starts there.
		UnitParent.transform.localPosition = path[0];
		// SetSpeedBased makes moveSpeed a speed rather than a duration. The missile faces slightly
		// ahead along the path, every waypoint fires WaypointPassed, and reaching the end calls
		// PhaseFinished.
		tween = UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f).OnWaypointChange(WaypointPassed).OnComplete(PhaseFinished);
	}

	public void WaypointPassed(int waypoint)
	{
		// Compounds by 5% at each waypoint: 1, then 1.05, then about 1.1025.
		tween.timeScale += tween.timeScale * 0.05f;
	}

	/// <summary>
	/// A missile that reaches the end of its path alive is removed through OnDestraction without
	/// exploding.
	/// </summary>
	private void PhaseFinished()
	{
		if (Health <= 0) return;
		IsAlive = false;
		this.OnDestraction();
	}

	void OnDestroy()
	{
		if (GameController != null)
		{
			GameController.OnNuclearUse -= UnitClickedNuclear;
		}
	}

	public override void start_death_sequence()
	{
		GameController.OnNuclearUse -= UnitClickedNuclear;
		EnemyStateDead.SetActive(true);
		EnemyStateLife.SetActive(false);
		base.start_death_sequence();
	}

	/// <summary>
	/// Setting isNuclear before the click makes MissileExplodes skip both the area blast and the
	/// goop damage.
	/// </summary>
	private void UnitClickedNuclear(int damage)
	{
		isNuclear = true;
		UnitClicked();
	}

	public override void BoomExplosiveUnit()
	{
		MissileExplodes();
	}

	private void MissileExplodes()
	{
		// Both the click and the goopalo contact reach this method, so the flag keeps it from
		// running more than once.
		if (alreadydead)
			return;
		alreadydead = true;

		IsAlive = false;

		SoundManager.PlaySFX("Bomb");
		
		AliveTk2DAnimator.gameObject.SetActive(false);
		EnemyStateLife.SetActive(false);
		EnemyStateDead.SetActive(false);
		StoneModeCharge = 0;
		add_dead_anim.gameObject.SetActive(true);
		add_dead_anim.transform.parent = null;
		add_dead_anim.transform.eulerAngles = Vector3.zero;
		// Each animator calls OnDestraction when it completes, so it can be called twice.
		add_dead_anim.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
		{
			add_dead_anim.gameObject.SetActive(false);
			Destroy(add_dead_anim.gameObject);
			OnDestraction();
		};
		add_dead_anim2.gameObject.SetActive(true);
		add_dead_anim2.transform.parent = null;
		add_dead_anim2.transform.eulerAngles = Vector3.zero;
		add_dead_anim2.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) =>
		{
			add_dead_anim2.gameObject.SetActive(false);
			Destroy(add_dead_anim2.gameObject);
			OnDestraction();
		};

		this.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
		// Disabling the collider stops further trigger callbacks during the explosion.
		this.GetComponent<Collider2D>().enabled = false;

		if (isNuclear)
		{
			//do nothing
		}
		else
		{
			if (hurt_enemies)
			{
				var pos = transform.position;
				var correctPos = new Vector2(pos.x, transform.position.y);
				// Every UnitControl within explodeRadius gets a phy2d explosion push if it has
				// that component, and other exploding units are also clicked, which chains
				// detonations.
				Collider2D[] colliders = Physics2D.OverlapCircleAll(correctPos, explodeRadius);
				foreach (var obj in colliders)
				{
					var unit = obj.GetComponent<UnitControl>();
					if (!unit)
					{
						continue;
					}
					var phy = unit.GetComponent<phy2d>();
					if (phy)
					{
						phy.try_explosion(correctPos, explodeRadius);
					}
					if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
					{
						unit.UnitClicked();
					}
				}
			}
			else
			{
				// Applies goop damage with a shake on the spawn side, picking top or bottom by the
				// nearer corner point.
				if (SpawnFromLeft)
				{
					float distanceBTM = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
					float distanceTOP = Vector2.Distance(transform.position, GameController.goopController.TopLeftPoint.position);
					GameController.GoopGetDamage(UnitDamage, distanceTOP < distanceBTM ? HitReactionType.GoopaloGetHitLeftTopShake : HitReactionType.GoopaloGetHitLeftBottomShake);
				}
				else
				{
					float distanceBTM = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
					float distanceTOP = Vector2.Distance(transform.position, GameController.goopController.TopRightPoint.position);
					GameController.GoopGetDamage(UnitDamage, distanceTOP < distanceBTM ? HitReactionType.GoopaloGetHitRightTopShake : HitReactionType.GoopaloGetHitRightBottomShake);
				}
				GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
			}
		}
	}

	public override void UnitClicked()
	{
		if (Health <= 0)
			return;
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		GameController.Killed++;
		TouchAnim();
		PushDown(ClickForceMultiplier);
		// Health is zeroed before MissileExplodes, so UnitHitedBy and re-entry through the click
		// path are blocked.
		Health = 0;
		CanDamageOther = true;
		IsAlive = false;
		StopAllDoTweens();
		start_death_sequence();
		GameController.AddScore(Stats.Score);
		UnitDies();

		AliveTk2DAnimator.gameObject.SetActive(false);
		EnemyStateLife.SetActive(false);
		EnemyStateDead.SetActive(false);

		MissileExplodes();
	}

	/// <summary>
	/// When the missile has hit the goopalo, it only deregisters itself and skips the base
	/// implementation.
	/// </summary>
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
	/// A swipe kills the missile without playing the explosion or adding score, and it has no
	/// Health guard.
	/// </summary>
	public override void UnitSwiped(bool isSecondary = false)
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		Health = 0;
		GameController.Killed++;
		if (isSecondary)
			GameController.KilledWithCombo++;
		start_death_sequence();
		UnitDies();
	}
}
