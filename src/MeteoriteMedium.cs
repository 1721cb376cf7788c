/*
 * Runs a medium meteorite that either spawns at a side spawn point or is placed at a given
 * position and rotation by InitializeSegmentationControl. It flies straight, with a random angle
 * spread, toward a point above the origin. Touching Goopalo's body makes it explode and damage
 * Goopalo. A tap, swipe, nuclear event or explosive contact instead kills it through UnitClicked,
 * and UnitDies then tries to split it into two MeteoriteSmall units turned ±10°, within the
 * current game mode's unit limits. BaseInitilization is shared by both setup paths and subscribes
 * to GameController.OnNuclearUse; start_death_sequence and OnDestroy remove that subscription.
 * Health at zero stops movement, stay triggers and further clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class MeteoriteMedium : UnitControl
{
	public tk2dSpriteAnimator add_dead_anim;
	public tk2dSpriteAnimator add_dead_anim2;
	private Vector3 local_scale;
	private Tweener tween;
	public float explodeRadius = 3;
	public bool isNuclear;
	private bool alreadydead;
	/// <summary>
	/// When true, UnitDies defers to the base implementation; otherwise it only marks the unit dead
	/// and unregisters it.
	/// </summary>
	private bool hurt_enemies = true;

	private MeteoriteMediumStats _meteoriteMediumStats;

    #region Unity lifecycle methods

    private void BaseInitilization()
	{
		transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
		UnitName = "MeteoriteMedium";
		ThisUnitType = UnitType.MeteoriteMedium;
		SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("MeteorMedium"));
		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.MeteoriteMedium);
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.MeteoriteMedium);
		_meteoriteMediumStats = (MeteoriteMediumStats)Stats;
		moveSpeedModifier = _meteoriteMediumStats.speed;
		// The int overload ignores its argument, so any nuclear use kills this meteorite outright.
		GameController.OnNuclearUse += UnitClicked;

        UnitParent = gameObject.transform.parent.gameObject;
        UnitDamage = _meteoriteMediumStats.damage;
        moveSpeed *= moveSpeedModifier;
		this.EnemyType = EnemyType.LightTechnique;

		UnitParent.transform.localPosition = (SpawnFromLeft) ? waypoint.GetLeftMeteorSpawnPoint : waypoint.GetRightMeteorSpawnPoint;
        if (UnitIsMagic)
        {
	        ((Animation)AliveTk2DAnimator.transform.GetComponent("Animation")).Play();
        }

        // The tutorial command runs only while the stored flag is absent, and setting the flag
        // afterwards keeps later spawns from repeating it.
        if (!ObscuredPrefs.HasKey("MeteoriteMediumTutorial"))
        {
	        CommandInvoker invoker = new CommandInvoker();
	        var tutorialController = FindObjectOfType<TutorialReceiver>();

	        ICommand command = new MeteoriteMediumTutorialCmd(tutorialController);
	        invoker.SetCommand(command);
	        invoker.Run();

	        ObscuredPrefs.SetBool("MeteoriteMediumTutorial", true);
        }
    }
    protected override void InitializeControl()
    {
	    BaseInitilization();
        UnitParent.transform.localPosition = (SpawnFromLeft) ? waypoint.GetLeftMeteorSpawnPoint : waypoint.GetRightMeteorSpawnPoint;
        GenerateAngle();
        StartCoroutine(StartMove());
    }

    /// <summary>
    /// In TimeMode, pieces set up this way never attack Goopalo. The given position and rotation
    /// replace the spawn placement from BaseInitilization, and GenerateAngle is not called, so the
    /// heading stays exactly as passed in.
    /// </summary>
    public void InitializeSegmentationControl(Vector3 position, Vector3 rotation)
	{
		if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			isNeedToAtackGoopalo = false;
		}
		BaseInitilization();
		UnitParent.transform.localPosition = position;
		UnitParent.transform.localEulerAngles = rotation;
		StartCoroutine(StartMove());
	}

	/// <summary>
	/// While alive, contacts matter only when isNeedToAtackGoopalo is set: Goopalo's body triggers
	/// DamageGoopalo and anything else goes to UnitHitedBy. Once dead, touching an explosive-tagged
	/// collider clicks the unit found on it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		UnitControl hitedUnit = coll.GetComponent<UnitControl>();
		if(hitedUnit == null)
		{
			hitedUnit = coll.GetComponentInParent<UnitControl>();
		}

		if (Health > 0.0f)
		{
			if (isNeedToAtackGoopalo)
			{
				if (coll.gameObject.CompareTag("GoopaloBody"))
				{
					DamageGoopalo();
				}
				else
				{
					UnitHitedBy(hitedUnit);
				}
			}
		}
		else
		{
			if (coll.gameObject.CompareTag("Ground") && !isGrounded)
			{
    			UnitClicked();
            }
			else if(coll.gameObject.CompareTag("explosive"))
            {
				hitedUnit.UnitClicked();
			}
		}
	}

	/// <summary>
	/// Stone-mode units are ignored while checkSpeed() returns true, as in the boss.
	/// </summary>
	void OnTriggerStay2D(Collider2D coll)
	{
		if (Health <= 0.0f)
		{
			return;
		}
		UnitControl hited_unit = coll.gameObject.GetComponent<UnitControl>();
		if (hited_unit == null)
		{
			hited_unit = coll.GetComponentInParent<UnitControl>();
		}
		if (hited_unit != null)
		{
			if (hited_unit.StoneModeActive)
			{
				if (checkSpeed())
				{
					return;
				}
			}
		}
		UnitHitedBy(hited_unit);
	}
	#endregion
	#region Methods

	public override void PlayHitSound()
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
	}

	/// <summary>
	/// Aims at (0, 2) and then adds a random spread from EnemyStats.MeteoriteSpawnAngle. A unit at
	/// (10, 2) gets a base angle of 0, which the target's height leaves unsigned, so with a range
	/// of (-5, 5) the final turn lies between -5° and 5°.
	/// </summary>
	void GenerateAngle()
	{
		Vector2 dir = new Vector2(-1, 0);
		Vector2 target = new Vector2(0, 2);
		Vector2 toTarget = (target - (Vector2)transform.position).normalized;
		var angle = Vector2.Angle(dir, toTarget);
		if (target.y > transform.position.y)
		{
			angle = -angle;
		}
		Vector2 range = EnemyStats.MeteoriteSpawnAngle;
		angle += UnityEngine.Random.Range(range.x, range.y);
		UnitParent.transform.localEulerAngles += new Vector3(0.0f, 0.0f, angle);
	}

	/// <summary>
	/// Moves one step per frame and relaunches itself, stopping once Health is zero. Unlike the
	/// boss version, there is no height check here.
	/// </summary>
	IEnumerator StartMove()
	{
		if (Health <= 0)
			yield break;
		if (isFreez)
		{
			yield return new WaitWhile(() => isFreez);
		}
		Vector3 direction = -UnitParent.transform.right;
		UnitParent.transform.Translate(direction.normalized * moveSpeed * Time.deltaTime, Space.World);
		yield return null;
		StartCoroutine(StartMove());
	}
	void OnDestroy()
	{
		// GameController may already be gone during teardown, so the handler is removed only when
		// it still exists.
		if (GameController != null)
		{
			GameController.OnNuclearUse -= UnitClicked;
		}
	}

	void ExploudeAnim()
	{
		add_dead_anim.gameObject.SetActive(true);
		add_dead_anim.transform.parent = null;
		add_dead_anim.transform.eulerAngles = Vector3.zero;
		add_dead_anim.AnimationCompleted = (a, b) =>
		{
			add_dead_anim.gameObject.SetActive(false);
			Destroy(add_dead_anim.gameObject);
			Destroy(UnitParent);
		};

		add_dead_anim2.gameObject.SetActive(true);
		add_dead_anim2.transform.parent = null;
		add_dead_anim2.transform.eulerAngles = Vector3.zero;
		add_dead_anim2.AnimationCompleted = (a, b) =>
		{
			add_dead_anim2.gameObject.SetActive(false);
			Destroy(add_dead_anim2.gameObject);
			Destroy(UnitParent);
		};
	}
	#endregion
	#region Delegates

	/// <summary>
	/// Unsubscribing first keeps a later nuclear event from reaching a meteorite that is already
	/// dying.
	/// </summary>
	public override void start_death_sequence()
	{
		GameController.OnNuclearUse -= UnitClicked;
		EnemyStateDead.SetActive(true);
		EnemyStateLife.SetActive(false);
		base.start_death_sequence();
	}

	void UnitClicked(int damage)
	{
		UnitClicked();
	}

	/// <summary>
	/// The Health guard keeps a nuclear event and a tap in the same frame from counting the kill
	/// twice. The dead state enabled by start_death_sequence is hidden again because the explosion
	/// animators take its place. Freezing the body and disabling the collider stops further
	/// triggers.
	/// </summary>
	public override void UnitClicked()
	{
		if (Health <= 0)
		{
			return;
		}
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        GameController.Killed++;
		TouchAnim();
		PushDown(ClickForceMultiplier);
		Health = 0;
        IsAlive = false;
        StopAllDoTweens();
		start_death_sequence();
		// Awards the unit's Score stat for the kill.
		GameController.AddScore(Stats.Score);
		UnitDies();
		AliveTk2DAnimator.gameObject.SetActive(false);
		EnemyStateLife.SetActive(false);
		EnemyStateDead.SetActive(false);
		ExploudeAnim();
		gameObject.GetComponent<Rigidbody2D>().constraints = (RigidbodyConstraints2D.FreezeAll);
		GetComponent<BoxCollider2D>().enabled = false;
		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
	}

	/// <summary>
	/// Explodes without calling UnitDies, so no splitting and no kill count happen on this path. A
	/// meteorite from the right (SpawnFromLeft false) measures to Goopalo's left points: top 3
	/// against bottom 5 gives Left, while a tie or a nearer bottom gives BottomLeft.
	/// </summary>
	void DamageGoopalo()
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
	        float distanceToBottom = Vector2.Distance(transform.position, GameController.goopController.BottomLeftPoint.position);
	        float distanceToTop = Vector2.Distance(transform.position, GameController.goopController.TopLeftPoint.position);
	        if (isNeedToAtackGoopalo)
	        {
		        GameController.GoopGetDamage(UnitDamage,
			        (distanceToTop >= distanceToBottom) ? HitReactionType.BottomLeft : HitReactionType.Left);
	        }
        }
        else
        {
	        float distanceToBottom = Vector2.Distance(transform.position, GameController.goopController.BottomRightPoint.position);
	        float distanceToTop = Vector2.Distance(transform.position, GameController.goopController.TopRightPoint.position);
	        if (isNeedToAtackGoopalo)
	        {
		        GameController.GoopGetDamage(UnitDamage,
			        (distanceToTop >= distanceToBottom) ? HitReactionType.BottomRight : HitReactionType.Right);
	        }
        }
        GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
    }

	/// <summary>
	/// Spawning must be enabled, and the unit count on the map must be below the limit for the
	/// current mode. The first piece turns +10° on z. Only StoryMode checks again before the second
	/// piece at -10°, which is skipped if the first brought the count up to NeedToKill.
	/// </summary>
	private void Segmatation()
	{
		if (GameController.spawn == false)
		{
			return;
		}
		if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
		{
			if (GameController.GetUnitsCountOnMap() >= GameController.NeedToKill)
			{
				return;
			}
		}
		else if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			if (GameController.GetUnitsCountOnMap() >= GameController.TimeModeCounter)
			{
				return;
			}
		}
		else if (PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode && GameController.GetUnitsCountOnMap() >= GameController.ReverseCounter)
		{
			return;
		}
		Vector3 rotation = UnitParent.transform.eulerAngles + Vector3.forward * 10.0f;
		var meteor_small = (MeteoriteSmall)GameController.Spawn_phys_Airborne("MeteoriteSmall", EnemyStats.Instance.GetStats(UnitType.MeteoriteSmall,Stats.EnemyLevel));
		meteor_small.InitializeSegmentationControl(UnitParent.transform.localPosition, rotation);
		if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode && GameController.GetUnitsCountOnMap() >= GameController.NeedToKill)
		{
			return;
		}
		rotation = UnitParent.transform.eulerAngles + Vector3.back * 10.0f;
		meteor_small = (MeteoriteSmall)GameController.Spawn_phys_Airborne("MeteoriteSmall", EnemyStats.Instance.GetStats(UnitType.MeteoriteSmall, Stats.EnemyLevel));
		meteor_small.InitializeSegmentationControl(UnitParent.transform.localPosition, rotation);

	}

	protected override void UnitDies()
	{
		// The split happens before the death bookkeeping, whichever branch follows.
		Segmatation();
		if (hurt_enemies)
		{
			base.UnitDies();
			return;
		}
		IsAlive = false;
		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
	}

	/// <summary>
	/// A swipe kills through UnitClicked. Outside fury, a meteorite that attacks Goopalo also
	/// clears Goopalo's bodyTrigger.isHitting flag.
	/// </summary>
	public override void UnitSwiped(bool isSecondary = false)
	{
		UnitClicked();
		if (GameController.BoosterFuryActivated)
		{
		}
		else if (isNeedToAtackGoopalo)
		{
			GameController.goopController.bodyTrigger.isHitting = false;
		}
		if (isSecondary)
		{
			GameController.KilledWithCombo++;
		}

	}
	#endregion
	public override void OnDestraction()
	{
		// A meteorite still alive at destruction goes through UnitDies, which can split it, and
		// its whole parent is removed. A dead one uses the base handling.
		if (this.Health > 0)
		{
			this.UnitDies();
			UnityEngine.Object.Destroy(this.UnitParent);
		}
		else base.OnDestraction();
	}
}
