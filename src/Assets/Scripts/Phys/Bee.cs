/*
 * A single bee inside a troop. It reads its BeeStats and starts two coroutines: one turns it to
 * face the "BeeHitZone" object, the other drifts it toward that object after a short time out of
 * contact. Trigger callbacks set _canHit while it touches a GoopaloBody-layer collider and start a
 * delayed attack inside the hit zone. The attack clip's animation event calls TryHit, which deals
 * damage only while _canHit is set. A click, a swipe or a nuclear use kills it at once. UnitDies
 * clears IsAlive, which ends both loops, and unsubscribes from the nuclear event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Phys
{
	public class Bee : BeesTroop
	{
		/// <summary>
		/// Set in OnTriggerEnter2D and cleared in OnTriggerExit2D; it gates both TryHit and the
		/// approach movement.
		/// </summary>
		private bool _canHit;
		private GameObject _goopaloHead;
		private Vector2 _attackDelayRange;
		private BeeStats beeStats;

		/// <summary>
		/// Counts frames rather than seconds: 0.25 is added each frame without contact and it
		/// resets to 0 on contact. The approach therefore begins on the sixth frame (0, 0.25, 0.5,
		/// 0.75, 1.0 all fail the &gt; 1 test).
		/// </summary>
		private float _notHitTime;

		/// <summary>
		/// Stops OnTriggerStay2D from stacking attack coroutines. It is cleared once the animation
		/// callbacks are set, not when the clip ends.
		/// </summary>
		private bool _attacking;

		protected override void InitializeControl()
		{
			// Gives each bee a slightly different depth, within ±0.01 along the forward axis.
			transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));

			UnitName = "Bee";
			ThisUnitType = UnitType.Bee;

			// Stats must be a BeeStats, or this cast throws InvalidCastException.
			beeStats = (BeeStats)Stats;
			moveSpeedModifier = beeStats.speed;
			UnitDamage = beeStats.damage;
			_attackDelayRange = beeStats.AttackDelayRange;

			EnemyType = EnemyType.SmallUnits;
			ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Bee);
			SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Bee);

			UnitParent = transform.parent.gameObject;

			AliveTk2DAnimator.Play("BeeFly");

			moveSpeed *= moveSpeedModifier;
			IsAlive = true;
			_goopaloHead = GameObject.FindGameObjectWithTag("BeeHitZone");
			// This subscription is removed in both UnitDies and OnDestroy.
			GameController.OnNuclearUse += UnitClicked;
			StartCoroutine(LookAtGoopalo());
			StartCoroutine(MoveClouserToGoopalo());

			// Runs the bee tutorial only the first time, then stores the key so later bees skip
			// it.
			if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("BeeTutorial"))
			{
				var commandInvoker = new CommandInvoker();
				var receiverTutor = FindObjectOfType<TutorialReceiver>();
				ICommand cmd = new BeeTutorialCmd(receiverTutor);
				commandInvoker.SetCommand(cmd);
				commandInvoker.Run();
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("BeeTutorial", true);
			}
		}

		public override void PlayHitSound()
		{
		}

		private IEnumerator LookAtGoopalo()
		{
			while (IsAlive)
			{
				if (isFreez)
				{
					yield return new WaitUntil(() => !isFreez);
				}

				if (_goopaloHead == null)
				{
					yield return new WaitForSeconds(1f);
					continue;
				}

				// Uses no rotation when the target is to the bee's right; otherwise the bee is
				// flipped 180 degrees about Y.
				transform.eulerAngles = _goopaloHead.transform.position.x > transform.position.x ? Vector3.zero : new
					Vector3(0, 180, 0);
				yield return null;
			}
		}

		private IEnumerator AttackAnimation()
		{
			_attacking = true;
			// Waits a random time between the range's x and y. A range of (0.5, 1.5) gives a wait
			// somewhere in that span.
			float currentAttackDelay = Random.Range(_attackDelayRange.x, _attackDelayRange.y);
			yield return new WaitForSeconds(currentAttackDelay);
			AliveTk2DAnimator.Play("BeeAttack");
			// Both callbacks are assigned rather than added, so each attack replaces the previous
			// handlers. Any event in the attack clip triggers TryHit, and the fly loop resumes
			// when the clip ends.
			AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) => { TryHit(); };
			AliveTk2DAnimator.AnimationCompleted = (a, b) => { AliveTk2DAnimator.Play("BeeFly"); };
			_attacking = false;
		}

		private void TryHit()
		{
			if (_canHit)
			{
				var sound = SoundManager.LoadFromGroup("BeeAttack");
				SoundManager.PlaySFX(sound);
				// The hit reaction is SimpleLeft when the head is to the bee's right, and
				// SimpleRight otherwise.
				GameController.GoopGetDamage(UnitDamage,
					_goopaloHead.transform.position.x > transform.position.x
					? HitReactionType.SimpleLeft
					: HitReactionType.SimpleRight
				);
			}
		}

		private IEnumerator MoveClouserToGoopalo()
		{
			while (IsAlive)
			{
				if (!_goopaloHead)
				{
					yield return new WaitForSeconds(1f);
					continue;
				}

				// Squared distance: the bee moves only between 0.01 and 4 squared, which is 0.1 to
				// 2 world units away.
				float distance = Vector2.SqrMagnitude(transform.position - _goopaloHead.transform.position);
				if (!_canHit && _notHitTime > 1f && distance > 0.01f && distance < 4)
				{
					Vector2 direction = _goopaloHead.transform.position - transform.position;
					direction.Normalize();
					transform.position += new Vector3(direction.x, direction.y, 0) * moveSpeed * Time.deltaTime;
				}

				if (!_canHit)
				{
					_notHitTime += 0.25f;
				}
				else
				{
					_notHitTime = 0;
				}

				yield return null;
			}
		}

		/// <summary>
		/// Matches the int signature of OnNuclearUse. The damage value is ignored, so any nuclear
		/// use kills the bee.
		/// </summary>
		public void UnitClicked(int damage)
		{
			UnitClicked();
		}

		public override void UnitClicked()
		{
			// Stops a second kill of a dead bee from adding score again.
			if (Health <= 0)
			{
				return;
			}

			TouchAnim();
			Health = 0;
			CanDamageOther = true;
			StopAllDoTweens();
			start_death_sequence();
			GameController.AddScore(beeStats.Score);
			UnitDies();
			transform.parent = GameController.NotToShake.transform;
		}

		private void OnTriggerEnter2D(Collider2D coll)
		{
			if (Health <= 0)
			{
				return;
			}

			UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = coll.GetComponentInParent<UnitControl>();
			}

			// Every trigger entry is reported with 1; unit is null when neither the collider nor
			// its parents carry a UnitControl.
			UnitHitedBy(unit, 1);

			if (coll.gameObject.layer == LayerMask.NameToLayer("GoopaloBody"))
			{
				_canHit = true;
			}
		}

		private void OnTriggerStay2D(Collider2D collision)
		{
			if (Health <= 0)
			{
				return;
			}

			if (collision.gameObject.CompareTag("BeeHitZone") && !isFreez && isNeedToAtackGoopalo && !_attacking)
			{
				// This fires every physics step while the bee is in the zone, and starts a delayed
				// attack coroutine when none is already running.
				StartCoroutine(AttackAnimation());
			}

			UnitControl unit = collision.gameObject.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = collision.GetComponentInParent<UnitControl>();
			}

			if (unit != null)
			{
				// When the other unit is in stone mode and checkSpeed() is true, this step reports
				// no hit.
				if (unit.StoneModeActive && checkSpeed())
				{
					return;
				}
			}

			UnitHitedBy(unit, 1);
		}

		private void OnTriggerExit2D(Collider2D coll)
		{
			if (coll.gameObject.layer == LayerMask.NameToLayer("GoopaloBody"))
			{
				_canHit = false;
			}
		}

		/// <summary>
		/// Unlike a click, a swipe has no health guard and adds no score.
		/// </summary>
		public override void UnitSwiped(bool isSecondary = false)
		{
			Health = 0;
			start_death_sequence();
			UnitDies();
			transform.parent = GameController.NotToShake.transform;
		}

		private void OnDestroy()
		{
			if (GameController != null)
			{
				GameController.OnNuclearUse -= UnitClicked;
			}
		}

		/// <summary>
		/// Clearing IsAlive ends LookAtGoopalo and MoveClouserToGoopalo at their next loop check.
		/// </summary>
		protected override void UnitDies()
		{
			IsAlive = false;
			GameController.OnNuclearUse -= UnitClicked;
			GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
		}

		public override void start_death_sequence()
		{
			AliveTk2DAnimator.StopAndResetFrame();

			EnemyStateLife.SetActive(false);
			// The dead sprite takes the bee's x and y rotation, so it keeps the facing, but keeps
			// its own z.
			EnemyStateDead.transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x,
				transform.rotation.eulerAngles.y, EnemyStateDead.transform.eulerAngles.z);
			// Turning off kinematic lets physics move the corpse.
			GetComponent<Rigidbody2D>().isKinematic = false;
			EnemyStateDead.SetActive(true);
		}

		public override void Freez()
		{
			base.Freez();
			// Also flags the parent troop, which pauses its buzz sound and holds its movement
			// coroutine.
			transform.parent.GetComponent<BeesTroop>().IsFreez = true;
		}

		public override void UnFreez()
		{
			base.UnFreez();
			transform.parent.GetComponent<BeesTroop>().IsFreez = false;
		}

		public override void OnDestraction()
		{
			Destroy(gameObject);
		}
	}
}
