/*
 * Drives a water-pistol enemy that either walks in from a screen side or drops in by parachute,
 * stops at up to two shooting positions to damage the player through GameController, and then
 * leaves and destroys itself. GenerateNextAction and PhaseFinished call each other in a loop over
 * the flags phase0, phase1, FirstWaypoint and phase3. GenerateNextAction starts a DOTween path or
 * counts one more attack. Each path completion calls PhaseFinished, which either runs
 * AttackWithDelay (whose callback is GenerateNextAction again) or moves on to the next stage. Both
 * methods read the shared counters and flags, so changing one changes which stage runs next. The
 * path overload of InitializeAirborneControl skips this loop, and clicks, swipes and trigger
 * contacts apply damage, drop the helmet and start the death sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WaterPistoler : WaterUnitControl, IHealsDamage, IHelmet
{
	public tk2dSpriteAnimator add_dead_anim;

	public GameObject parachute;

	public GameObject parachute_ragdoll;

	public GameObject parachute_ragdoll2;

	public bool inAir;

	/// <summary>
	/// Stage flags, checked in this order: phase0 false means the parachute stage, phase1 false the
	/// first ground position, FirstWaypoint false the second position, and phase3 false the walk
	/// out. Once phase3 is true, PhaseFinished destroys the unit.
	/// </summary>
	private bool phase1;

	/// <summary>
	/// Set to the inverse of the airborne isFirstWaypoint argument. A true argument sends the unit
	/// on to the second position after landing, and a false one skips straight to the walk out.
	/// </summary>
	private bool FirstWaypoint;

	private bool phase3;

	/// <summary>
	/// Attack rounds planned at each position. Without SpawnUper, all hitCount rounds go to the
	/// first position and needHitsPos2 stays 0.
	/// </summary>
	private int needHitsPos1;

	private int needHitsPos2;

	/// <summary>
	/// Rounds begun at each position. The move counts as the first one, so a position with need N
	/// gets N attacks and one with need 0 gets none.
	/// </summary>
	private int hitCountPos1;

	private int hitCountPos2;

	/// <summary>
	/// Shots fired during the parachute descent (1 or 2), spaced by _shootStep as fractions of the
	/// descent tween.
	/// </summary>
	private int _shotInAir;

	/// <summary>
	/// Stays true after the descent, so GenerateNextAction reparents the unit to
	/// GameController.ToShake before it walks.
	/// </summary>
	private bool wasInAir;

	private Tween tween;

	private List<Vector3> _waypoints = new List<Vector3>();

	private Vector2 _attackDelayRange;

	private WaterPistolerStats _waterPistolerStats;

	private float _shootStep;

	/// <summary>
	/// Starts true so ground units skip the parachute stage; both airborne initializers clear it.
	/// </summary>
	private bool phase0 = true;

	/// <summary>
	/// Picks between the two bottom route variants; it is only randomized for units that do not
	/// spawn up.
	/// </summary>
	private bool isFirstPosition;

	[SerializeField]
	private HealsBar _healsBar;

	[SerializeField]
	private GameObject _helmet;

	private Vector3 healsBarRegularPosition;

	private Vector3 healsBarInvertedPosition = new Vector3(2f, 1.4f, 0f);

	public Unit.FlightState FlightState;

	public Unit.FlightAttackState FlightAttackState;

	public HealsBar HealsBar
	{
		get
		{
			return _healsBar;
		}
	}

	public GameObject Helmet
	{
		get
		{
			return _helmet;
		}
	}

	public override void PlayHitSound()
	{
		base.PlayHitSound();
	}

	/// <summary>
	/// Shared setup for ground and airborne units. It jitters the spawn slightly in depth and by up
	/// to one unit sideways, loads the stats, and picks a water current of 1.8 to 3.6 with a random
	/// sign. The object needs a parent, which becomes UnitParent and is what every movement tween
	/// moves.
	/// </summary>
	private void BaseInitialize()
	{
		base.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
		base.transform.Translate(Vector3.right * UnityEngine.Random.Range(-1f, 1f));
		UnitName = "WaterPistoler";
		ThisUnitType = UnitType.WaterPistoler;
		_waterPistolerStats = (WaterPistolerStats)Stats;
		moveSpeedModifier = _waterPistolerStats.speed;
		UnitDamage = _waterPistolerStats.damage;
		_attackDelayRange = _waterPistolerStats.AttackDelayRange;
		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.WaterPistoler);
		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.WaterPistoler);
		FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.WaterPistoler);
		waterCurrent = UnityEngine.Random.Range(1.8f, 3.6f) * (float)((UnityEngine.Random.Range(0, 2) == 1) ? 1 : (-1));
		InitHelmet();
		GameController.OnNuclearUse += UnitClicked;
		if (!SpawnUper)
		{
			needHitsPos1 = _waterPistolerStats.hitCount;
			isFirstPosition = UnityEngine.Random.Range(0, 2) == 1;
		}
		else
		{
			// Up-spawned units split hitCount randomly between the two positions. With hitCount 3,
			// needHitsPos1 is 0 to 3 and needHitsPos2 takes the rest, e.g. 1 and 2.
			needHitsPos1 = UnityEngine.Random.Range(0, _waterPistolerStats.hitCount + 1);
			needHitsPos2 = _waterPistolerStats.hitCount - needHitsPos1;
		}
		UnitParent = base.gameObject.transform.parent.gameObject;
		moveSpeed *= moveSpeedModifier;
		EnemyType = global::EnemyType.Infantry;
	}

	/// <summary>
	/// Ground entry: phase0 is still true, so GenerateNextAction starts the walk to the first shot
	/// position. Units from the right get their parent mirrored on x.
	/// </summary>
	protected override void InitializeControl()
	{
		BaseInitialize();
		AliveTk2DAnimator.Play("Move");
		if (!SpawnFromLeft)
		{
			UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1f, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
		}
		GenerateNextAction();
		if (UnitIsMagic)
		{
			AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
		}
	}

	/// <summary>
	/// Parachute entry into the stage loop: clearing phase0 makes the first step a descent along
	/// the path chosen by ReturnAirBornPathByWaypoints. In time mode the unit is set not to attack,
	/// so AnimateShoot only runs its callbacks.
	/// </summary>
	public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft)
	{
		if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			isNeedToAtackGoopalo = false;
		}
		BaseInitialize();
		// Integer Random.Range excludes its upper bound, so this gives 1 or 2 shots. The step
		// places them at 1/2, or at 1/3 and 2/3, of the descent.
		_shotInAir = UnityEngine.Random.Range(1, 3);
		_shootStep = 1f / ((float)_shotInAir + 1f);
		phase0 = false;
		FirstWaypoint = !isFirstWaypoint;
		SpawnFromLeft = isLeft;
		inAir = true;
		wasInAir = true;
		if (UnitIsMagic)
		{
			AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
		}
		GenerateNextAction();
	}

	/// <summary>
	/// Entry with a path given by the caller, outside the stage loop. The unit descends along the
	/// path, fires needHitsPos1 rounds via AttackWithDelay, then walks from the path's last point
	/// and destroys itself. The path needs at least one point.
	/// </summary>
	public void InitializeAirborneControl(bool isFirstWaypoint, bool isLeft, List<Vector3> path)
	{
		if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			isNeedToAtackGoopalo = false;
		}
		BaseInitialize();
		_shotInAir = UnityEngine.Random.Range(1, 3);
		_shootStep = 1f / ((float)_shotInAir + 1f);
		needHitsPos1 = _waterPistolerStats.hitCount;
		phase0 = false;
		FirstWaypoint = !isFirstWaypoint;
		SpawnFromLeft = isLeft;
		inAir = true;
		wasInAir = true;
		_waypoints = path;
		StartAirBornMove(_waypoints, _waypoints[0], delegate
		{
			StartCoroutine(AttackWithDelay(true, delegate
			{
				StartMoveOnGround(_waypoints[_waypoints.Count - 1], DestroyUnitNow);
			}));
		});
		if (UnitIsMagic)
		{
			AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
		}
	}

	/// <summary>
	/// Chooses one of eight descent paths by side, FirstWaypoint and SpawnUper; FirstWaypoint false
	/// selects the First variants.
	/// </summary>
	private List<Vector3> ReturnAirBornPathByWaypoints()
	{
		if (SpawnFromLeft)
		{
			if (!FirstWaypoint)
			{
				if (SpawnUper)
				{
					return waypoint.GetLeftFirstAirborneUp();
				}
				return waypoint.GetLeftFirstAirborneMiddle();
			}
			if (SpawnUper)
			{
				return waypoint.GetLeftSecondAirborneUp();
			}
			return waypoint.GetLeftSecondAirborneMiddle();
		}
		if (!FirstWaypoint)
		{
			if (SpawnUper)
			{
				return waypoint.GetRightFirstAirborneUp();
			}
			return waypoint.GetRightFirstAirborneMiddle();
		}
		if (SpawnUper)
		{
			return waypoint.GetRightSecondAirborneUp();
		}
		return waypoint.GetRightSecondAirborneMiddle();
	}

	private List<Vector3> ReturnPathToFirstShotPosition()
	{
		if (SpawnFromLeft)
		{
			if (SpawnUper)
			{
				return waypoint.GetWaterPistolerLeftUpSpawnToFirstShot();
			}
			if (isFirstPosition)
			{
				return waypoint.GetWaterPistolerLeftBottomFirstSpawnToShot();
			}
			return waypoint.GetWaterPistolerLeftBottomSecondSpawnToShot();
		}
		if (SpawnUper)
		{
			return waypoint.GetWaterPistolerRightUpSpawnToFirstShot();
		}
		if (isFirstPosition)
		{
			return waypoint.GetWaterPistolerRightBottomFirstSpawnToShot();
		}
		return waypoint.GetWaterPistolerRightBottomSecondSpawnToShot();
	}

	/// <summary>
	/// Bottom spawns get a ShotToEnd path here. Since their needHitsPos2 is 0, GenerateNextAction
	/// marks them finished as soon as this leg starts.
	/// </summary>
	private List<Vector3> ReturnPathFromFirstShotPositionToSecond()
	{
		if (SpawnFromLeft)
		{
			if (SpawnUper)
			{
				return waypoint.GetWaterPistolerLeftUpFirstShotToSecondShot();
			}
			if (isFirstPosition)
			{
				return waypoint.GetWaterPistolerLeftBottomFirstShotToEnd();
			}
			return waypoint.GetWaterPistolerLeftBottomSecondShotToEnd();
		}
		if (SpawnUper)
		{
			return waypoint.GetWaterPistolerRightUpFirstShotToSecondShot();
		}
		if (isFirstPosition)
		{
			return waypoint.GetWaterPistolerRightBottomFirstShotToEnd();
		}
		return waypoint.GetWaterPistolerRightBottomSecondShotToEnd();
	}

	private List<Vector3> ReturnPathHomeFromSecondShotPosition()
	{
		if (SpawnFromLeft)
		{
			if (SpawnUper)
			{
				return waypoint.GetWaterPistolerLeftUpSecondShotToEnd();
			}
			return waypoint.GetEmptyPath();
		}
		if (SpawnUper)
		{
			return waypoint.GetWaterPistolerRightUpSecondShotToEnd();
		}
		return waypoint.GetEmptyPath();
	}

	/// <summary>
	/// Returns the closest waypoint ahead in the walking direction. From the left, points with
	/// smaller x are skipped; from the right, points with larger x are skipped. For example, from
	/// the left at x 1 with waypoints at x -2, 0, 3 and 5, only indices 2 and 3 are measured.
	/// Returns 0 if no point qualifies.
	/// </summary>
	private int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
	{
		int result = 0;
		float minDistance = float.PositiveInfinity;
		for (int i = 0; i < waypoints.Count; i++)
		{
			if ((SpawnFromLeft && waypoints[i].x < position.x) || (!SpawnFromLeft && waypoints[i].x > position.x))
			{
				continue;
			}
			float distance = Vector2.Distance(position, waypoints[i]);
			if (minDistance > distance)
			{
				minDistance = distance;
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Runs a linear, speed-based path at four times the walking speed. A first point with positive
	/// x mirrors the parent. It replaces _waypoints and tween, and OnComplete may be null.
	/// </summary>
	private void StartAirBornMove(List<Vector3> Path, Vector3 StartPosition, Action OnComplete = null)
	{
		_waypoints = Path;
		if (_waypoints[0].x > 0f)
		{
			UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1f, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
		}
		AliveTk2DAnimator.Play("pistoler_parachute");
		UnitParent.transform.localPosition = StartPosition;
		tween = UnitParent.transform.DOLocalPath(_waypoints.ToArray(), moveSpeed * 4f, PathType.Linear, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				if (OnComplete != null)
				{
					OnComplete();
				}
			});
	}

	private void StartAirBornMove()
	{
		_waypoints = ReturnAirBornPathByWaypoints();
		StartAirBornMove(_waypoints, _waypoints[0], PhaseFinished);
	}

	/// <summary>
	/// Walking leg of the stage loop. It snaps to the first point, follows a Catmull-Rom curve at
	/// moveSpeed, then calls PhaseFinished. The path must not be empty.
	/// </summary>
	private void StartMove(Vector3[] Path)
	{
		UnitParent.transform.localPosition = Path[0];
		tween = UnitParent.transform.DOLocalPath(Path, moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.OnComplete(PhaseFinished);
	}

	/// <summary>
	/// Final walk after a caller-given descent. It picks a side at random, resets rotation and
	/// reparents to GameController.ToShake. The route is that side's ground line from the nearest
	/// point ahead, with startPoint prepended so the curve begins where the unit landed.
	/// </summary>
	private void StartMoveOnGround(Vector3 startPoint, Action OnComplete = null)
	{
		SpawnFromLeft = PlayerData.ReturnRandomByWeight(new bool[2] { true, false }, new float[2] { 50f, 50f });
		Debug.Log(startPoint);
		base.transform.rotation = Quaternion.identity;
		if (SpawnFromLeft)
		{
			_waypoints = waypoint.GetWaterSwordsmanLeftUpLine();
		}
		else
		{
			// Negates the absolute scale instead of toggling it, so the unit ends up mirrored
			// however many flips came before.
			UnitParent.transform.localScale = new Vector3(-Mathf.Abs(UnitParent.transform.localScale.x), UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
			_waypoints = waypoint.GetWaterSwordsmanRightUpLine();
		}
		UnitParent.transform.parent = GameController.ToShake.transform;
		AliveTk2DAnimator.Play("Move");
		int startIndex = ReturnNearestWaypointIndexInListToPosition(_waypoints, startPoint);
		int count = _waypoints.Count - startIndex;
		List<Vector3> path = _waypoints.GetRange(startIndex, count);
		path.Insert(0, startPoint);
		UnitParent.transform.localPosition = startPoint;
		tween = UnitParent.transform.DOLocalPath(path.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).SetSpeedBased().SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				if (OnComplete != null)
				{
					OnComplete();
				}
			});
	}

	/// <summary>
	/// One step of the stage loop, doing nothing once Health is 0 or less. On a stage's first call
	/// (counter 0) it starts the move to that position. While the counter is below the need, it
	/// counts a round and calls PhaseFinished, which attacks. Once the counter reaches the need, it
	/// sets the stage flag and recurses.
	/// </summary>
	private void GenerateNextAction()
	{
		if (!(Health <= 0f))
		{
			if (!phase0)
			{
				if (hitCountPos1 == 0)
				{
					hitCountPos1++;
					StartAirBornMove();
				}
				else if (hitCountPos1 < needHitsPos1)
				{
					hitCountPos1++;
					PhaseFinished();
				}
				else
				{
					// Landing ends the parachute stage and also skips the first ground position.
					// FirstWaypoint then decides whether the unit goes to the second position or
					// walks out.
					phase0 = true;
					phase1 = true;
					GenerateNextAction();
				}
			}
			else if (!phase1)
			{
				List<Vector3> waypoints;
				if (hitCountPos1 == 0)
				{
					hitCountPos1++;
					waypoints = ReturnPathToFirstShotPosition();
					if (wasInAir)
					{
						UnitParent.transform.parent = GameController.ToShake.transform;
					}
					AliveTk2DAnimator.Play("Move");
					StartMove(waypoints.ToArray());
				}
				else if (hitCountPos1 < needHitsPos1)
				{
					// For example, with needHitsPos1 2: the move sets the counter to 1 and
					// PhaseFinished attacks. This branch then sets it to 2 and attacks again, and
					// the next call moves to the next stage.
					hitCountPos1++;
					PhaseFinished();
				}
				else
				{
					phase1 = true;
					GenerateNextAction();
				}
			}
			else if (!FirstWaypoint)
			{
				List<Vector3> waypoints;
				if (hitCountPos2 == 0)
				{
					hitCountPos2++;
					waypoints = ReturnPathFromFirstShotPositionToSecond();
					// True only when needHitsPos2 is 0. Up-spawned units then walk their entry
					// path backwards and flip side and scale. Setting both remaining flags makes
					// PhaseFinished destroy the unit when this move ends.
					if (hitCountPos2 > needHitsPos2)
					{
						if (SpawnUper)
						{
							waypoints = ReturnPathToFirstShotPosition();
							waypoints.Reverse();
							SpawnFromLeft = !SpawnFromLeft;
							UnitParent.transform.localScale = new Vector3(UnitParent.transform.localScale.x * -1f, UnitParent.transform.localScale.y, UnitParent.transform.localScale.z);
						}
						FirstWaypoint = true;
						phase3 = true;
					}
					AliveTk2DAnimator.Play("Move");
					StartMove(waypoints.ToArray());
				}
				else if (hitCountPos2 < needHitsPos2)
				{
					hitCountPos2++;
					PhaseFinished();
				}
				else
				{
					FirstWaypoint = true;
					GenerateNextAction();
				}
			}
			else if (!phase3)
			{
				phase3 = true;
				List<Vector3> waypoints = ReturnPathHomeFromSecondShotPosition();
				AliveTk2DAnimator.Play("Move");
				StartMove(waypoints.ToArray());
			}
		}
	}

	/// <summary>
	/// Slows the tween by 10% at each waypoint (1, 0.9, 0.81...) until index 6 restores full speed.
	/// Index 0 starts airborne shooting, index 2 opens the parachute, and index 5 closes and hides
	/// it.
	/// </summary>
	private void WaypointPassed(int waypointIndex)
	{
		tween.timeScale -= tween.timeScale * 0.1f;
		switch (waypointIndex)
		{
		case 0:
			StartCoroutine(AirBornShoting());
			break;
		case 2:
			parachute.SetActive(true);
			break;
		case 5:
			parachute.GetComponent<tk2dSpriteAnimator>().Play("parachute_reverse");
			parachute.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = delegate
			{
				parachute.SetActive(false);
			};
			break;
		case 6:
			tween.timeScale = 1f;
			break;
		}
	}

	/// <summary>
	/// A contact counts as a hit unless the other UnitControl, found on the collider or its
	/// parents, is in stone mode and checkSpeed() returns true. OnTriggerStay2D repeats this check
	/// on every physics step of the overlap.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (!(Health <= 0f))
		{
			UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
			if (unit == null)
			{
				unit = coll.GetComponentInParent<UnitControl>();
			}
			if (unit && unit.StoneModeActive && checkSpeed())
			{
				return;
			}
			UnitHitedBy(unit);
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
			if (unit != null && unit.StoneModeActive && checkSpeed())
			{
				return;
			}
			UnitHitedBy(unit);
		}
	}

	/// <summary>
	/// Unregisters the unit before destroying UnitParent, which takes this object with it.
	/// </summary>
	private void DestroyUnitNow()
	{
		GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
		UnityEngine.Object.Destroy(UnitParent);
	}

	/// <summary>
	/// Idles for a random time within _attackDelayRange, waits out any freeze, then fires once.
	/// With ShootAll, each shot lowers needHitsPos1 and starts a new coroutine while rounds remain,
	/// so only the last one calls OnComplete. For example, needHitsPos1 3 gives three shots, each
	/// with its own delay.
	/// </summary>
	private IEnumerator AttackWithDelay(bool ShootAll = false, Action OnComplete = null)
	{
		AliveTk2DAnimator.Play("Idle");
		float delay = UnityEngine.Random.Range(_attackDelayRange.x, _attackDelayRange.y);
		yield return new WaitForSeconds(delay);
		if (isFreez)
		{
			yield return new WaitUntil(() => !isFreez);
		}
		bool isShooting = true;
		if (ShootAll)
		{
			AnimateShoot(delegate
			{
				isShooting = false;
				needHitsPos1--;
			});
			yield return new WaitUntil(() => !isShooting);
			if (needHitsPos1 > 0)
			{
				StartCoroutine(AttackWithDelay(true, OnComplete));
				yield break;
			}
		}
		else
		{
			AnimateShoot(delegate
			{
				isShooting = false;
			});
			yield return new WaitUntil(() => !isShooting);
		}
		if (OnComplete != null)
		{
			OnComplete();
		}
	}

	/// <summary>
	/// Fires _shotInAir times during the descent, checking the tween's elapsed fraction on every
	/// physics step. With two shots, they start at 33% and 67% of the path. It stops early if the
	/// unit dies, and the parachute animation resumes after each shot.
	/// </summary>
	private IEnumerator AirBornShoting()
	{
		if (isNeedToAtackGoopalo)
		{
			bool AirShoting = true;
			int shootsMaked = 0;
			bool inverse = SpawnFromLeft;
			while (AirShoting)
			{
				if (Health <= 0f)
				{
					yield break;
				}
				if (tween.ElapsedPercentage(true) >= _shootStep * (float)(shootsMaked + 1))
				{
					shootsMaked++;
					AliveTk2DAnimator.Play("Attack");
					AliveTk2DAnimator.AnimationEventTriggered = delegate
					{
						// Each handler clears itself, so it runs once per shot.
						AliveTk2DAnimator.AnimationEventTriggered = null;
						if (!GameController.ShootRangeIn(SpawnFromLeft, base.gameObject.transform.position.x))
						{
							inverse = !inverse;
						}
						GameController.GoopGetDamage(UnitDamage, inverse ? HitReactionType.PushFromRight : HitReactionType.PushFromLeft);
					};
					AliveTk2DAnimator.AnimationCompleted = delegate
					{
						AliveTk2DAnimator.Play("pistoler_parachute");
						transform.DOPlay();
						AliveTk2DAnimator.AnimationCompleted = null;
					};
				}
				if (shootsMaked >= _shotInAir)
				{
					AirShoting = false;
				}
				yield return new WaitForFixedUpdate();
			}
		}
	}

	/// <summary>
	/// Plays the attack and deals UnitDamage on the animation event. If the unit should not attack,
	/// OnComplete runs at once so the cycle still advances. If the unit is dead, nothing plays and
	/// OnComplete is not called.
	/// </summary>
	protected void AnimateShoot(Action OnComplete = null)
	{
		if (isNeedToAtackGoopalo)
		{
			// inverse starts as SpawnFromLeft and flips when ShootRangeIn returns false; true
			// pushes the player from the right.
			bool inverse = SpawnFromLeft;
			if (!(Health <= 0f))
			{
				AliveTk2DAnimator.Play("Attack");
				AliveTk2DAnimator.AnimationEventTriggered = delegate
				{
					AliveTk2DAnimator.AnimationEventTriggered = null;
					if (!GameController.ShootRangeIn(SpawnFromLeft, base.gameObject.transform.position.x))
					{
						inverse = !inverse;
					}
					SoundManager.PlaySFX("TankShot");
					GameController.GoopGetDamage(UnitDamage, inverse ? HitReactionType.PushFromRight : HitReactionType.PushFromLeft);
				};
				AliveTk2DAnimator.AnimationCompleted = delegate
				{
					if (OnComplete != null)
					{
						OnComplete();
					}
					AliveTk2DAnimator.AnimationCompleted = null;
				};
			}
		}
		else if (OnComplete != null)
		{
			OnComplete();
		}
	}

	/// <summary>
	/// Called when a move or attack ends. While the current stage's counter is within its need, it
	/// attacks and then returns to GenerateNextAction; otherwise it advances at once. After phase3,
	/// it destroys the unit.
	/// </summary>
	private void PhaseFinished()
	{
		if (Health <= 0f)
		{
			return;
		}
		if (!phase1)
		{
			if (hitCountPos1 <= needHitsPos1)
			{
				// The first call after a descent arrives here, so landing is where inAir is
				// cleared.
				inAir = false;
				StartCoroutine(AttackWithDelay(false, GenerateNextAction));
			}
			else
			{
				GenerateNextAction();
			}
		}
		else if (!FirstWaypoint)
		{
			if (hitCountPos2 <= needHitsPos2)
			{
				StartCoroutine(AttackWithDelay(false, GenerateNextAction));
			}
			else
			{
				GenerateNextAction();
			}
		}
		else if (!phase3)
		{
			if (hitCountPos2 <= needHitsPos2)
			{
				StartCoroutine(AttackWithDelay(false, GenerateNextAction));
			}
			else
			{
				GenerateNextAction();
			}
		}
		else
		{
			DestroyUnitNow();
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
	/// Unsubscribes, resets both rotations, then shows the dead visual for the unit's side and
	/// hides the living one.
	/// </summary>
	public override void start_death_sequence()
	{
		GameController.OnNuclearUse -= UnitClicked;
		base.start_death_sequence();
		UnitParent.transform.rotation = Quaternion.identity;
		transform.rotation = Quaternion.identity;
		if (!SpawnFromLeft)
		{
			UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0f, UnitParent.transform.rotation.eulerAngles.z);
			EnemyStateDeadFlipped.SetActive(true);
		}
		else
		{
			UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0f, UnitParent.transform.rotation.eulerAngles.z);
			EnemyStateDead.SetActive(true);
		}
		EnemyStateLife.SetActive(false);
	}

	public override void UnitClicked()
	{
		UnitClicked(1);
	}

	/// <summary>
	/// Damage path for clicks and nuclear use. RemoveHelmet runs after the damage, so the helmet
	/// drops on the hit that leaves Health at 1 or less. A killing click calls base.UnitClicked,
	/// pushes the body down and hides the parachute if the unit is airborne.
	/// </summary>
	public void UnitClicked(int damage)
	{
		if (Health <= 0f)
		{
			return;
		}
		GetDamage(damage, HealsBar);
		SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
		RemoveHelmet();
		if (!(Health > 0f))
		{
			base.UnitClicked();
			PushDown(ClickForceMultiplier);
			if (inAir)
			{
				parachute.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Both ternary branches give 1, so a swipe always deals 1. A killing swipe counts the kill,
	/// counts a combo kill when isSecondary is set, clears MagicUnitSpawned for a magic unit, and
	/// runs the death sequence.
	/// </summary>
	public override void UnitSwiped(bool isSecondary = false)
	{
		if (!(Health <= 0f))
		{
			int damage = ((!GameController.BoosterFuryActivated) ? 1 : 1);
			GetDamage(damage, HealsBar);
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("HumanHit"));
			RemoveHelmet();
			if (!(Health > 0f))
			{
				GameController.Killed++;
				if (UnitIsMagic)
				{
					GameController.MagicUnitSpawned = false;
				}
				if (isSecondary)
				{
					GameController.KilledWithCombo++;
				}
				if (inAir)
				{
					parachute.SetActive(false);
				}
				start_death_sequence();
				UnitDies();
			}
		}
	}

	/// <summary>
	/// Punches the sprite's own transform rather than UnitParent, which the movement tweens drive,
	/// and only while alive.
	/// </summary>
	public void Shake()
	{
		if (Health > 0f)
		{
			AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0f, 0.3f, 0f), 0.3f);
		}
	}

	/// <summary>
	/// Adds HelmetHealth to Health and sizes the bar to the total, cast to int. It stores the bar's
	/// regular position first, then moves and mirrors the bar for units from the right.
	/// </summary>
	public void InitHelmet()
	{
		if (hasHelmet)
		{
			Helmet.SetActive(true);
			Health += EnemyStats.Instance.HelmetHealth;
			HealsBar.Initialization((int)Health);
			healsBarRegularPosition = HealsBar.transform.localPosition;
			if (!SpawnFromLeft)
			{
				HealsBar.transform.localPosition = healsBarInvertedPosition;
				HealsBar.transform.localScale = new Vector3(HealsBar.transform.localScale.x * -1f, HealsBar.transform.localScale.y, HealsBar.transform.localScale.z);
			}
		}
	}

	/// <summary>
	/// Runs at most once. It detaches the helmet to NotAUnits, makes its rigidbody dynamic, adds
	/// DestroyByTime and a FloatingPart driven by FlowForceMultiplier, hides the bar, and clears
	/// hasHelmet.
	/// </summary>
	public void RemoveHelmet()
	{
		if (hasHelmet && Health <= 1f)
		{
			Helmet.transform.parent = GameController.NotAUnits;
			Helmet.layer = LayerMask.NameToLayer("enemy");
			Helmet.GetComponent<Rigidbody2D>().isKinematic = false;
			Helmet.AddComponent<DestroyByTime>();
			HealsBar.HideHeals(0f);
			FloatingPart floatingPart = Helmet.AddComponent<FloatingPart>();
			floatingPart.SetParameters(GameController, FlowForceMultiplier);
			hasHelmet = false;
		}
	}
}
