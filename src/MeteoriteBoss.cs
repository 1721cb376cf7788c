/*
 * Runs a boss meteorite that spawns at a side spawn point, turns toward the world origin and flies
 * straight until taps and swipes bring its health to zero or its parent drops below y = 0. At that
 * point it explodes and passes Goopalo's combined armor and health to GoopGetDamage.
 * InitializeControl reads the stats, fills the health bar, subscribes to the nuclear button,
 * places the parent and its attached effects, and then starts StartMove. StartMove relaunches
 * itself each frame and checks the explosion height. Health gates every trigger, click and swipe
 * handler, and UnitParent is the object that is moved and destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MeteoriteBoss : UnitControl
{
	private int currentAttackPoint;
	private int nextAttackPoint;
	
	private Tween _tween;
	private List<Vector3> _waypoints = new List<Vector3>();
	private MeteoriteBossStats _MeteoriteBossStats;
	[SerializeField]
	private tk2dSpriteAnimator add_dead_anim;
	[SerializeField]
	private tk2dSpriteAnimator add_dead_anim2;
	private Vector3 healsBarRegularPosition;
	private Vector3 healsBarInvertedPosition = new Vector3(2.44f, -3.19f, 0.0f);
	[SerializeField]
	private HealsBar _healsBar;


	public HealsBar HealsBar
	{
		get
		{
			return _healsBar;
		}
	}


	void OnTriggerEnter2D(Collider2D coll)
	{
		if (Health <= 0.0f)
		{
			return;
		}
		UnitControl hited_unit = coll.GetComponent<UnitControl>();
		if (hited_unit == null)
		{
			hited_unit = coll.GetComponentInParent<UnitControl>();
		}
		UnitHitedBy(hited_unit);
	}

	/// <summary>
	/// Same lookup as OnTriggerEnter2D, but a unit in stone mode is ignored while checkSpeed()
	/// returns true.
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

	public override void PlayHitSound()
	{
		base.PlayHitSound();
	}

	protected override void InitializeControl()
	{
		// Moves along z by up to 0.01 either way, so overlapping units get slightly different
		// depths.
		transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));

		UnitName = "MeteoriteBoss";
		ThisUnitType = UnitType.MeteoriteBoss;
		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.MeteoriteBoss);
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.MeteoriteBoss);
		// Stats must actually be a MeteoriteBossStats, or this cast throws InvalidCastException.
		_MeteoriteBossStats = (MeteoriteBossStats)Stats;

		moveSpeedModifier = _MeteoriteBossStats.speed;
		// The boss must sit under a parent, since all movement and destruction act on that parent.
		UnitParent = gameObject.transform.parent.gameObject;
		Health = _MeteoriteBossStats.Heals;


		// The bar takes a truncated int, so a Health of 12.7 starts it at 12.
		HealsBar.Initialization((int)Health);
		healsBarRegularPosition = HealsBar.transform.localPosition;

		// The modifier is multiplied in once per initialization, so running this again would
		// compound the speed.
		moveSpeed *= moveSpeedModifier;
		this.EnemyType = EnemyType.MiniBoss;
		 var nuclear_button = UIManager.Instance.GetUiButtonBy(Booster.Nuclear);
		// This is a static event, and OnDestroy removes the handler so a destroyed boss is not
		// called.
		UIManager.NuclearButtonClickObserver += NuclearDestroy;

		this.GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.MeteoriteBoss);

		UnitParent.transform.localPosition = (SpawnFromLeft) ? waypoint.LeftMeteoriteSpawnPoints[0].position : waypoint.RightMeteoriteSpawnPoints[0].position;
		// GenerateAngle reads the current position, so it must run after the spawn placement
		// above.
		GenerateAngle();
		HealsBar.transform.position = UnitParent.transform.position + Vector3.down * 6.0f + Vector3.left * 4.0f;
		Transform deadAnimTransform = add_dead_anim.transform;
		Vector3 position = UnitParent.transform.position + Vector3.down * 6.0f + Vector3.right;
		add_dead_anim2.transform.position = position;
		deadAnimTransform.position = position;

		Transform healsBarTransform = HealsBar.transform;
		// Each child gets the negated parent euler angles as its local rotation, which cancels the
		// parent's z turn. A parent at z = 30 with a child at local z = -30 leaves the child level
		// in world space.
		position = -UnitParent.transform.localEulerAngles;
		add_dead_anim2.transform.localEulerAngles = position;

		add_dead_anim.transform.localEulerAngles = position;
		healsBarTransform.localEulerAngles = position;

		StartCoroutine(StartMove());
	}

	/// <summary>
	/// Vector2.Angle returns an unsigned 0–180 angle from the leftward axis to the direction of the
	/// origin, so it is negated when the origin lies above. For a unit at (10, 5), the direction is
	/// about (-0.894, -0.447) and the angle is about +26.6°. Adding 26.6° to z makes the parent's
	/// -right point at the origin.
	/// </summary>
	void GenerateAngle()
	{
		Vector2 dir = new Vector2(-1, 0);
		Vector2 target = new Vector2(0, 0);
		Vector2 dir2 = (target - (Vector2)transform.position).normalized;
		var angle = Vector2.Angle(dir, dir2);
		if (target.y > transform.position.y)
		{
			angle = -angle;
		}
		UnitParent.transform.localEulerAngles += new Vector3(0.0f, 0.0f, angle);
	}

	/// <summary>
	/// Each step moves once and then starts a fresh coroutine for the next frame. The chain ends
	/// when Health reaches zero or CheckExploudePoint fires. While frozen, the step waits before
	/// moving.
	/// </summary>
	IEnumerator StartMove()
	{
		if ((Health <= 0) || CheckExploudePoint())
			yield break;
		if (isFreez)
		{
			yield return new WaitWhile(() => isFreez);
		}
		// Moves in world space along the parent's own -right, which GenerateAngle aimed at the
		// target.
		Vector3 direction = -UnitParent.transform.right;
		UnitParent.transform.Translate(direction.normalized * moveSpeed * Time.deltaTime, Space.World);
		yield return null;
		StartCoroutine(StartMove());
	}


	/// <summary>
	/// Returns true once the parent's world y falls below zero. Before that, it plays the
	/// explosion, hides the unit, disables its collider, unregisters it and damages Goopalo by its
	/// full armor plus health.
	/// </summary>
	bool CheckExploudePoint()
	{
		if (UnitParent.transform.position.y < 0.0f)
		{		
			ExploudeAnim();
			EnemyStateLife.gameObject.SetActive(false);
			HealsBar.gameObject.SetActive(false);
			GetComponent<Collider2D>().enabled = false;
			GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
			GameController.lastChanceUseCount = 999;
			GameController.GoopGetDamage(GameController.GoopaloCurrentArmor + GameController.GoopaloCurrentHealth, HitReactionType.None, true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Both animators are unparented before they play, so destroying UnitParent does not take them
	/// with it. Whichever animation finishes first destroys UnitParent, and each animator destroys
	/// its own object.
	/// </summary>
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

	/// <summary>
	/// With flip set, the spawn side is inverted. Both branches place the bar 5 down and 5 left of
	/// the parent and cancel its rotation, and only the left-spawn branch resets the scale.
	/// </summary>
	void RotateHealth(bool flip = false)
	{
		var spawnFromLeft = SpawnFromLeft;
		if(flip)
		{
			spawnFromLeft = !spawnFromLeft;
		}
		if(!spawnFromLeft){
			HealsBar.transform.position = UnitParent.transform.position + Vector3.down * 5.0f + Vector3.left * 5.0f;
			HealsBar.transform.localEulerAngles = -UnitParent.transform.localEulerAngles;
		} else {
			HealsBar.transform.position = UnitParent.transform.position + Vector3.down * 5.0f + Vector3.left * 5.0f;
			HealsBar.transform.localEulerAngles = -UnitParent.transform.localEulerAngles;
			HealsBar.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Hides the unit and stops it registering, then hands over to the boss narrative. It does not
	/// change Health and does not destroy any object.
	/// </summary>
	public void NuclearDestroy()
	{
		EnemyStateLife.gameObject.SetActive(false);
		HealsBar.gameObject.SetActive(false);
		GetComponent<Collider2D>().enabled = false;
		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
		Debug.Log("Messege sended");
		GameController.goopAnim.gameObject.SetActive(false);
		GameController.StartBossNarrative(Boss.MeteoriteBoss, 0f);
		GameController.PlayClip("goopalo_death");
	}

	private void OnDestroy()
	{
		UIManager.NuclearButtonClickObserver -= NuclearDestroy;
	}

	public override void start_death_sequence()
	{
		// Unity's bool conversion of a GameObject is false once the object has been destroyed.
		if (!(bool)gameObject)
		{
			return;
		}
		base.start_death_sequence();
		// Clears the parent's y rotation and keeps x and z, before the dead sprite for the spawn
		// side is shown.
		UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0.0f, UnitParent.transform.rotation.eulerAngles.z);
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

    #region Delegates

    /// <summary>
    /// Damage goes through GetDamage, which updates the bar, and the death branch runs only when
    /// Health reaches zero or less. With Health 2, one click leaves 1 and returns early; the next
    /// click reaches 0, hides the bar, runs the base click and pushes the body down.
    /// </summary>
    public void UnitClicked(int damage)
	{
		if (Health <= 0.0f)
		{
			return;
		}
		GetDamage(damage, HealsBar);
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		if (Health > 0)
		{
			return;
		}
		HealsBar.HideHeals();
		base.UnitClicked();
		PushDown(ClickForceMultiplier);
	}

	public override void UnitClicked()
	{
		UnitClicked(1);
	}

	/// <summary>
	/// Each swipe deals 1 damage. On the killing swipe it counts the kill (and the combo kill when
	/// isSecondary is set), runs the death sequence and UnitDies, then pushes the body down.
	/// </summary>
	public override void UnitSwiped(bool isSecondary = false)
	{
		if (Health <= 0.0f)
		{
			return;
		}
		var damage = (GameController.BoosterFuryActivated) ? 1 : 1;
		GetDamage(damage, HealsBar);
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
		if (Health > 0)
		{
			return;
		}
		HealsBar.HideHeals();
		GameController.Killed++;
		if (isSecondary)
		{
			GameController.KilledWithCombo++;
		}
		start_death_sequence();
		UnitDies();
		PushDown(ClickForceMultiplier);
	}
	public void Shake()
	{
		if (Health <= 0.0f)
		{
			return;
		}
	}
	#endregion
	public override void Freez()
	{
		base.Freez();
		// The first child of the live state must carry an Animation component, which UnFreez plays
		// again.
		EnemyStateLife.transform.GetChild(0).GetComponent<Animation>().Stop();
	}
	public override void UnFreez()
	{
		base.UnFreez();
		EnemyStateLife.transform.GetChild(0).GetComponent<Animation>().Play();
	}

	public override void OnDestraction()
	{
		// Destroys only this component's GameObject, not UnitParent.
		Destroy(gameObject);
	}
}
