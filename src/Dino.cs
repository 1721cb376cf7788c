/*
 * Drives a mini-boss ground enemy that walks a waypoint path toward the Goopalo body, attacks it,
 * and breaks into physics parts when killed. InitializeControl reads DinoStats, places the parent
 * at the path end for its spawn side, and starts three things: the DOTween path movement, the
 * CheckDirection coroutine and the sound loops. Attack-point triggers, relayed by FindGoopaloDino,
 * set isInGoopalo and start AnimateShoot. Its animation event deals damage, and its completion
 * runs WaitForNextAction, which either attacks again or resumes walking. The _isAttacking and
 * isInGoopalo flags gate those transitions, and almost every handler does nothing once Health is
 * zero or below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class Dino : UnitControl
{
	/// <summary>
	/// True while the attack point overlaps a collider tagged GoopaloBody. CheckGoopaloHit sets it
	/// and OnAttackPointLeave clears it. While it is true, attacks repeat and CheckDirection makes
	/// no turns.
	/// </summary>
	private bool isInGoopalo;

	/// <summary>
	/// Set in AnimateShoot and cleared only when WaitForNextAction returns to walking. It stops a
	/// second attack from starting and pauses direction checks.
	/// </summary>
	private bool _isAttacking;

	private List<Vector3> _waypoints = new List<Vector3>();

	private const float checkDelay = 1f;

	/// <summary>
	/// Seconds of idle between attacks, with x as the minimum and y as the maximum, read from
	/// DinoStats.
	/// </summary>
	private Vector2 attackDelayRange;

	/// <summary>
	/// Horizontal distance from AttackPoint to a Goopalo bottom corner within which an attack event
	/// deals damage even without body overlap.
	/// </summary>
	private float _hitDistance = 2.5f;

	private GameObject _goopaloBodyCenter;

	public Transform AttackPoint;

	private Tween _tween;

	private DinoStats _dinoStats;

	public Transform explodingPoint;

	[SerializeField]
	private GameObject[] _brokenParts;

	[SerializeField]
	private GameObject[] _brokenPartsFlipped;

	private Vector3 healsBarRegularPosition;

	/// <summary>
	/// Used together with a 180° Y rotation when the dino comes from the right. The regular
	/// position is captured during initialization.
	/// </summary>
	private Vector3 healsBarInvertedPosition = new Vector3(3.83f, 3.59f, 0f);

	[SerializeField]
	private HealsBar _healsBar;

	private AudioSource _dinoSound;

	private AudioSource _BlackMouthSound;

	private Coroutine _audioSoundsLoop;

	public HealsBar HealsBar
	{
		get
		{
			return _healsBar;
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// Resolves the UnitControl on the collider or its parents and passes it to UnitHitedBy,
		// even if none is found.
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

	public void OnAttackPointEnter(Collider2D collision)
	{
		if (!(Health <= 0f))
		{
			CheckGoopaloHit(collision);
		}
	}

	public void OnAttackPointLeave(Collider2D collision)
	{
		if (collision.gameObject.CompareTag("GoopaloBody"))
		{
			isInGoopalo = false;
		}
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if (!(Health <= 0f))
		{
			UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = coll.GetComponentInParent<UnitControl>();
			}
			// Only a unit that exists, is in stone mode, and gets a true result from checkSpeed()
			// skips the hit. Every other stay frame calls UnitHitedBy.
			if (!(unit != null) || !unit.StoneModeActive || !checkSpeed())
			{
				UnitHitedBy(unit);
			}
		}
	}

	public override void PlayHitSound()
	{
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("BlackMouthDie"), false, 0f, float.MaxValue, float.MaxValue);
	}

	protected override void InitializeControl()
	{
		// Gives each instance a slightly different depth, within ±0.01.
		base.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
		UnitName = "Dino";
		ThisUnitType = UnitType.Dino;
		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Dino);
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Dino);
		// Stats must be a DinoStats, or this cast throws InvalidCastException.
		_dinoStats = (DinoStats)Stats;
		moveSpeedModifier = _dinoStats.speed;
		UnitParent = base.gameObject.transform.parent.gameObject;
		UnitDamage = ((DinoStats)Stats).damage;
		Health = ((DinoStats)Stats).Heals;
		attackDelayRange = ((DinoStats)Stats).AttackDelayRange;
		HealsBar.Initialization((int)Health);
		// Captured before RotateHealth can move the bar to the inverted position.
		healsBarRegularPosition = HealsBar.transform.localPosition;
		// Both CheckDirection and StartMoveOnGround compare x against this object, so an object
		// with this tag must exist.
		_goopaloBodyCenter = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
		moveSpeed *= moveSpeedModifier;
		EnemyType = global::EnemyType.MiniBoss;
		// When the narrative ends, the dodge tutorial command runs once. The DodgeTutorial key
		// stored in ObscuredPrefs then suppresses it on later runs.
		GameController.NarrativeController.OnNarrativeEnd += delegate()
		{
			if (!ObscuredPrefs.HasKey("DodgeTutorial"))
			{
				CommandInvoker commandInvoker = new CommandInvoker();
				TutorialReceiver receiver = UnityEngine.Object.FindObjectOfType<TutorialReceiver>();
				ICommand command = new DodgeTutorialCmd(receiver);
				commandInvoker.SetCommand(command);
				commandInvoker.Run();
				ObscuredPrefs.SetBool("DodgeTutorial", true);
			}
		};

		_waypoints = MovePath();
		// The start is the first waypoint from the left or the last from the right.
		// StartMoveOnGround then re-derives the side from the actual x position.
		if (SpawnFromLeft)
		{
			UnitParent.transform.localPosition = _waypoints[0];
		}
		else
		{
			UnitParent.transform.localPosition = _waypoints[_waypoints.Count - 1];
		}
		GameController.NarrativeController.ChecktShowNarrativeForBoss(Boss.Dino);
		AliveTk2DAnimator.Play("walk");
		StartCoroutine(CheckDirection());
		StartCoroutine(PlaySound());
		StartMoveOnGround();
	}

	/// <summary>
	/// After 0.1 s, stops any earlier run sound, starts the run loop on EnemyStateLife and the
	/// music loop on this object, then starts SoundLoop.
	/// </summary>
	private IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(0.1f);
		if (_dinoSound != null)
		{
			_dinoSound.Stop();
		}
		_dinoSound = SoundManager.PlaySFXLoop(EnemyStateLife, "Dino_run", true);
		_BlackMouthSound = SoundManager.PlaySFXLoop(base.gameObject, SoundManager.LoadFromGroup("BlackMouthmusic"), true);
		_audioSoundsLoop = StartCoroutine(SoundLoop());
	}

	/// <summary>
	/// Every 0.5 s, replays the music as a one-shot if its source exists but has stopped. It then
	/// restarts itself and stores the newest handle so UnitDies can stop it.
	/// </summary>
	private IEnumerator SoundLoop()
	{
		yield return new WaitForSeconds(0.5f);

		if (_BlackMouthSound && !_BlackMouthSound.isPlaying)
		{
			_BlackMouthSound = SoundManager.PlaySFX(base.gameObject, SoundManager.LoadFromGroup("BlackMouthmusic"), false, 0f, float.MaxValue, float.MaxValue);
		}
		_audioSoundsLoop = StartCoroutine(SoundLoop());
	}

	/// <summary>
	/// Picks one of four ground lines from the spawn side and from upper versus middle.
	/// </summary>
	private List<Vector3> MovePath()
	{
		if (SpawnFromLeft)
		{
			if (SpawnUper)
			{
				return waypoint.GetLeftUpGroundLineRespToEnd();
			}
			return waypoint.GetLeftMiddleGroundLineRespToEnd();
		}
		if (SpawnUper)
		{
			return waypoint.GetRightUpGroundLineRespToEnd();
		}
		return waypoint.GetRightMiddleGroundLineRespToEnd();
	}

	private void RotateHealth()
	{
		// Coming from the right, the bar takes the mirrored position and a 180° Y turn. Otherwise
		// both are restored.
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

	/// <summary>
	/// Once per second while walking, checks whether the dino has crossed the Goopalo centre and,
	/// if so, restarts movement. Example: SpawnFromLeft is true, parent x is 5 and centre x is 2.
	/// isLeftOfCentre is then false, the values differ, and StartMoveOnGround switches to the
	/// right-side path.
	/// </summary>
	private IEnumerator CheckDirection()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (!_isAttacking && !isInGoopalo && !(Health <= 0f))
			{
				bool isLeftOfCentre = UnitParent.transform.position.x < _goopaloBodyCenter.transform.position.x;
				if (SpawnFromLeft != isLeftOfCentre)
				{
					StartMoveOnGround();
				}
			}
		}
	}

	private void StartMoveOnGround()
	{
		// The side always comes from the current position, so any earlier value of SpawnFromLeft
		// is replaced here.
		SpawnFromLeft = UnitParent.transform.position.x < _goopaloBodyCenter.transform.position.x;
		_waypoints = MovePath();
		int index = ReturnNearestWaypointIndexInListToPosition(_waypoints, UnitParent.transform.position);
		int count = _waypoints.Count - index;
		// Keeps only the nearest waypoint onward, so movement always runs toward the list end.
		// With Count 10 and index 3, count is 7 and the path covers waypoints 3 to 9.
		var path = _waypoints.GetRange(index, count);
		RotateHealth();
		_dinoSound = SoundManager.PlaySFXLoop(EnemyStateLife, "Dino_run", true);
		// Removes running tweens on the parent so the new path tween starts alone.
		UnitParent.transform.DOKill();
		// moveSpeed is treated as units per second along a smooth CatmullRom curve. The look-ahead
		// of 0.1 turns the parent along the path.
		UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.SetLookAt(0.1f);
	}

	/// <summary>
	/// Considers only waypoints on the far side of the position: x &gt;= position.x when coming
	/// from the left, x &lt; position.x from the right. Returns 0 if none qualify. Example: coming
	/// from the left at x 0 with waypoint x values -2, 1 and 3, the candidates are 1 and 3, so the
	/// index of x 1 is returned.
	/// </summary>
	private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
	{
		int result = 0;
		float minDistance = float.PositiveInfinity;
		for (int i = 0; i < waypoints.Count; i++)
		{
			if (waypoints[i].x >= position.x == SpawnFromLeft)
			{
				float distance = Vector2.Distance(position, waypoints[i]);
				if (minDistance > distance)
				{
					minDistance = distance;
					result = i;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Flips the side and restarts movement unless dead. StartMoveOnGround re-derives the side from
	/// the position.
	/// </summary>
	private void PhaseFinished()
	{
		if (!(Health <= 0f))
		{
			SpawnFromLeft = !SpawnFromLeft;
			StartMoveOnGround();
		}
	}

	/// <summary>
	/// Only GoopaloBody colliders count. A hit during an attack just sets the flag, which
	/// WaitForNextAction reads to decide whether to attack again.
	/// </summary>
	public void CheckGoopaloHit(Collider2D coll)
	{
		if (coll.gameObject.CompareTag("GoopaloBody"))
		{
			isInGoopalo = true;
			if (!_isAttacking)
			{
				AnimateShoot();
			}
		}
	}

	private void OnDestroy()
	{
	}

	public override void start_death_sequence()
	{
		if (base.gameObject)
		{
			base.start_death_sequence();
			// Clears the Y rotation left by the path look-at, then shows the dead state that
			// matches the side.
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
			GameController.StartBossNarrative(Boss.Dino, 3f);
		}
	}

	/// <summary>
	/// Stops movement and the run sound, then plays the attack clip. _dinoSound is first set by
	/// StartMoveOnGround during initialization.
	/// </summary>
	protected void AnimateShoot()
	{
		UnitParent.transform.DOKill();
		_dinoSound.Stop();
		AliveTk2DAnimator.Play("attack");
		_isAttacking = true;
		AliveTk2DAnimator.AnimationEventTriggered = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c) => {
            _dinoSound = SoundManager.PlaySFX(SoundManager.LoadFromGroup("DinoAttack"), false, 0f, float.MaxValue, float.MaxValue);
            // Damages the nearer bottom corner if it is within _hitDistance or the body overlaps.
            // Example: distances of 1 to the left corner and 8 to the right give BottomLeftSmall.
            // When the left corner is nearer but out of range and there is no overlap, the else
            // branch tests the farther right distance.
            float distanceToLeft = Math.Abs(AttackPoint.position.x - GameController.goopController.BottomLeftPoint.position.x);
            float distanceToRight = Math.Abs(AttackPoint.position.x - GameController.goopController.BottomRightPoint.position.x);
            if (distanceToLeft < distanceToRight && (distanceToLeft < _hitDistance || isInGoopalo))
            {
                this.GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftSmall, false);
            }
            else if (distanceToRight < _hitDistance || isInGoopalo)
            {
                this.GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightSmall, false);
            }
        };
		AliveTk2DAnimator.AnimationCompleted = (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) => {
            // Both callbacks are cleared so later clips such as idle or walk do not trigger damage
            // or re-run this completion.
            AliveTk2DAnimator.AnimationEventTriggered = null;
            AliveTk2DAnimator.AnimationCompleted = null;
            StartCoroutine(WaitForNextAction());
        };
	}

	/// <summary>
	/// Plays idle for a random delay and waits out any freeze. If still alive, it attacks again
	/// while overlapping the body, or else walks and clears _isAttacking.
	/// </summary>
	public IEnumerator WaitForNextAction()
	{
		AliveTk2DAnimator.Play("idle");
		yield return new WaitForSeconds(UnityEngine.Random.Range(attackDelayRange.x, attackDelayRange.y));
		if (isFreez)
		{
			yield return new WaitUntil(() => !isFreez);
		}
		if (!(Health <= 0f))
		{
			if (isInGoopalo)
			{
				AnimateShoot();
				yield break;
			}
			AliveTk2DAnimator.Play("walk");
			_isAttacking = false;
			StartMoveOnGround();
		}
	}

	public void UnitClicked(int damage)
	{
		if (!(Health <= 0f))
		{
			// GetDamage reduces Health and updates the bar. At zero, the bar hides, the parts
			// explode, the base click runs and the body is pushed.
			GetDamage(damage, HealsBar);
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue);
			if (!(Health > 0f))
			{
				HealsBar.HideHeals();
				DeadAnim();
				base.UnitClicked();
				Push(ClickForceMultiplier);
			}
		}
	}

	private void Push(float power)
	{
		Rigidbody2D component = GetComponent<Rigidbody2D>();
		// The impulse points away from explodingPoint with magnitude power × 3. For example, a
		// power of 2 gives 6.
		component.AddForce((base.transform.position - explodingPoint.position).normalized * power * 3f, ForceMode2D.Impulse);
	}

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
	/// Parts[0] must exist, and its parent is activated as the container of the parts. Each part
	/// becomes dynamic with zero velocity and is moved under NotAUnits. It then gets a timed
	/// destroy and a switch to the UnderGround layer after 2 s.
	/// </summary>
	private void Exploude(GameObject[] Parts)
	{
		GetComponent<CircleCollider2D>().enabled = false;
		Parts[0].transform.parent.gameObject.SetActive(true);
		for (int i = 0; i < Parts.Length; i++)
		{
			Rigidbody2D component = Parts[i].GetComponent<Rigidbody2D>();
			component.isKinematic = false;
			component.velocity = Vector3.zero;
			component.angularVelocity = 0f;
			Parts[i].transform.parent = this.GameController.NotAUnits;
			Parts[i].AddComponent<DestroyByTime>();
			Parts[i].AddComponent<ChangeLayerByTime>().ChangeLayerAfter(2f, LayerMask.NameToLayer("UnderGround"));
		}
	}

	public override void UnitClicked()
	{
		// A plain click deals 1 damage.
		UnitClicked(1);
	}

	public override void UnitSwiped(bool isSecondary = false)
	{
		if (!(Health <= 0f))
		{
			// Both branches give 1, so a swipe always deals 1 damage.
			int amount = ((!this.GameController.BoosterFuryActivated) ? 1 : 1);
			GetDamage(amount, HealsBar);
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"), false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			if (!(Health > 0f))
			{
				HealsBar.HideHeals();
				// Counts the kill, and adds a combo kill only for secondary swipes.
				GameController.Killed++;
				if (isSecondary)
				{
					this.GameController.KilledWithCombo++;
				}
				start_death_sequence();
				DeadAnim();
				UnitDies();
				Push(ClickForceMultiplier);
			}
		}
	}

	/// <summary>
	/// Stops the latest SoundLoop and the music, then plays the death sound and the BlackMouthDie
	/// sound.
	/// </summary>
	protected override void UnitDies()
	{
		base.UnitDies();
		if (_audioSoundsLoop != null)
		{
			StopCoroutine(_audioSoundsLoop);
		}
		if (_BlackMouthSound)
		{
			_BlackMouthSound.Stop();
		}
		_dinoSound = SoundManager.PlaySFX("Dino_death", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		_BlackMouthSound = SoundManager.PlaySFX(base.gameObject, SoundManager.LoadFromGroup("BlackMouthDie"), false, 0f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}

	public void Shake()
	{
		if (!(Health <= 0f))
		{
			// Punches the sprite 0.3 up for 0.3 s with 10 vibrations.
			AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0f, 0.3f, 0f), 0.3f, 10, 1f);
		}
	}

	public override void OnDestraction()
	{
		// Destroys this object.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
