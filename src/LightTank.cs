/*
 * Drives a light tank enemy that follows ground waypoint paths, stops to fire through
 * GameController.GoopGetDamage a set number of times, then leaves and is destroyed.
 * InitializeControl places it with a random x offset, reads its stats, splits the total shot count
 * between two stops and starts the movement chain. GenerateNextAction and PhaseFinished call each
 * other through DOTween OnComplete callbacks, CD and AnimateShoot, setting phase1, phase2 and
 * phase3 in turn. GenerateNextAction, PhaseFinished and AnimateShoot return early once Health is
 * zero or below, which is how a swipe halts the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LightTank : UnitControl
{
	/// <summary>
	/// Fire effect played on death when the tank came from the left; add_dead_anim_2 is used for
	/// the right.
	/// </summary>
	public tk2dSpriteAnimator add_dead_anim_1;
	public tk2dSpriteAnimator add_dead_anim_2;
	
	private Vector3 local_scale;
	
	/// <summary>
	/// The flags are set in order: phase1 after the shots at the first stop, phase2 after the
	/// second stop, phase3 when the exit path starts. Once phase1 and phase2 are set, PhaseFinished
	/// destroys the tank.
	/// </summary>
	private bool phase1 = false;
	private bool phase2 = false;
	private bool phase3 = false;
	
	private bool IsShoot = false;
	
	/// <summary>
	/// needHitsPos* is the number of shots at each stop; hitCountPos* counts the path start plus
	/// each later step there, so a stop fires exactly needHitsPos shots.
	/// </summary>
	private int needHitsPos1, needHitsPos2 = 0;
	private int hitCountPos1, hitCountPos2 = 0;
	
	private Vector2 _attackDelayRange;
	
	private TankStats tankStats;

	public System.Action TutorialEnd;

	private float _xNoise;
	
	/// <summary>
	/// Looks for a UnitControl on the touching object, then on its parents, and passes it on even
	/// if none is found.
	/// </summary>
	protected void OnTriggerEnter2D(Collider2D coll)
	{
		if (Health <= 0)
			return;

		UnitControl u = coll.gameObject.GetComponent<UnitControl> ();

		if (u == null) {
			u = coll.GetComponentInParent<UnitControl> ();
		}

		UnitHitedBy(u, 4);
	}
	
	protected void OnTriggerStay2D(Collider2D coll)
	{
		if (Health <= 0)
			return;

		UnitControl u = coll.gameObject.GetComponent<UnitControl> ();

		if (u == null) {
			u = coll.GetComponentInParent<UnitControl> ();
		}

		// A stone-mode unit that passes checkSpeed is ignored while it keeps touching the tank.
		if(u != null && u.StoneModeActive && checkSpeed())	
		return;

		UnitHitedBy(u);
	}
    
    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

	/// <summary>
	/// Tanks from the right get the mirrored offset, so the sign of the local x depends on
	/// SpawnFromLeft.
	/// </summary>
	private void SetNoise()
	{
		if (SpawnFromLeft)
		{
			transform.localPosition = new Vector3(_xNoise, transform.localPosition.y, transform.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(-_xNoise, transform.localPosition.y, transform.localPosition.z);
		}
		
	}
	
	protected override void InitializeControl ()
	{
		_xNoise = Random.Range(-1.2f, 2.2f);
		SetNoise();
		transform.Translate(Vector3.forward * Random.Range(-0.01f, 0.01f));
		
		// Replaces the random value with the signed local x now in place, which SetNoise reuses
		// when the tank turns back in phase 2.
		_xNoise = transform.localPosition.x;
        UnitName = "lightTank";
		ThisUnitType = UnitType.LightTank;

        SoundManager.PlaySFXLoop(EnemyStateLife, "TankIdle");
		
		// Snapshot that start_death_sequence restores.
		local_scale = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z);
		UnitParent = gameObject.transform.parent.gameObject;

		tankStats = (TankStats)Stats;
		
		moveSpeedModifier = tankStats.speed;
		UnitDamage = tankStats.damage;

		SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.LightTank);
		ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.LightTank);

		_attackDelayRange = tankStats.AttackDelayRange;

		// Integer Random.Range excludes the upper bound, so this picks 0 to hitCount and the rest
		// goes to the second stop. Example: hitCount 3 and a roll of 1 give one shot at the first
		// stop and two at the second.
		needHitsPos1 = UnityEngine.Random.Range (0, tankStats.hitCount+1);
		needHitsPos2 = tankStats.hitCount - needHitsPos1;

		moveSpeed *= moveSpeedModifier;

		this.EnemyType = EnemyType.LightTechnique;

		// The int overload is subscribed; it is removed in start_death_sequence and OnDestroy.
		GameController.OnNuclearUse += UnitClicked;

		GenerateNextAction ();

		if(UnitIsMagic)
		{
			AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
		}

		// Runs the tutorial only while the key is absent, then stores it so later tanks skip it.
		if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("LightTankTutorial"))
		{
			CommandInvoker c = new CommandInvoker();
			TutorialReceiver r = FindObjectOfType<TutorialReceiver>();
			ICommand icc = new LightTankTutorialCmd(r);
			c.SetCommand(icc);
			c.Run();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("LightTankTutorial", true);
		}
	}

	/// <summary>
	/// At each stop the first call starts the path and sets the counter to 1; later calls add one
	/// per shot until the counter reaches the stop's need, then set the phase flag and recurse.
	/// Example with needHitsPos1 of 2: path, shot, counter 2, shot, then phase1 is set.
	/// </summary>
	private void GenerateNextAction()
	{

		if (Health <= 0)
			return;
		List<Vector3> vectList = new List<Vector3> ();
		if (!phase1)
		{
			if (hitCountPos1 == 0)
			{
				hitCountPos1++;

				if (SpawnFromLeft)
				{
					if (SpawnUper)
					{
						vectList = waypoint.GetLeftUpGroundLineRespToLeftFirst();
					}
					else
					{
						vectList = waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
					}
				} else {
					if (SpawnUper)
					{
						vectList = waypoint.GetRightUpGroundLineRespToRightFirst();
					}
					else
					{
						vectList = waypoint.GetRightMiddleGroundLineRespToRightFirst();
					}
				}
				AliveTk2DAnimator.Play("tank_walk");
				UnitParent.transform.localPosition = vectList[0];
				// Speed-based linear path; OnComplete hands control to PhaseFinished, which
				// decides between shooting and moving on.
				UnitParent.transform.DOLocalPath(vectList.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).
					SetSpeedBased().
						SetEase(Ease.Linear).
							SetLookAt(0.1f).
								OnComplete(PhaseFinished);
			}
			else if (hitCountPos1 < needHitsPos1)
			{
				hitCountPos1++;
				PhaseFinished();
			}
			else
			{
				phase1 = true;
				GenerateNextAction();
			}
		}
		else if (!phase2)
		{
			if (hitCountPos2 == 0)
			{
				hitCountPos2++;
				
				if (SpawnFromLeft)
				{
					if (SpawnUper)
					{
						vectList = waypoint.GetLeftUpGroundLeftFirstToLeftSecond();
					}
					else
					{
						vectList = waypoint.GetLeftMiddleGroundLeftFirstToLeftSecond();
					}
				}
				else 
				{
					if (SpawnUper)
					{
						vectList = waypoint.GetRightUpGroundRightFirstToRightSecond();
					}
					else
					{
						vectList = waypoint.GetRightMiddleGroundRightFirstToRightSecond();
					}
				}

				// True only when needHitsPos2 is 0: the tank drives back along its entry line
				// reversed, marks phases 2 and 3 done so the path's end destroys it, and switches
				// side.
				if (hitCountPos2 > needHitsPos2)
				{
					if (SpawnFromLeft)
					{
						if (SpawnUper)
						{
							vectList = waypoint.GetLeftUpGroundLineRespToLeftFirst();
						}
						else
						{
							vectList = waypoint.GetLeftMiddleGroundLineRespToLeftFirst();
						}
					} else {
						if (SpawnUper)
						{
							vectList = waypoint.GetRightUpGroundLineRespToRightFirst();
						}
						else
						{
							vectList = waypoint.GetRightMiddleGroundLineRespToRightFirst();
						}
					}
					
					vectList.Reverse();
					phase2 = true;
					phase3 = true;
					SpawnFromLeft = !SpawnFromLeft;
					StartCoroutine(OneFrameDelay(() => SetNoise()));
				}
				
				AliveTk2DAnimator.Play("tank_walk");
				UnitParent.transform.localPosition = vectList[0];
				UnitParent.transform.DOLocalPath(vectList.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).
					SetSpeedBased().
						SetEase(Ease.Linear).
							SetLookAt(0.1f).
								OnComplete(PhaseFinished);
			}
			else if (hitCountPos2 < needHitsPos2)
			{
				hitCountPos2++;
				PhaseFinished();
			}
			else
			{
				phase2 = true;
				GenerateNextAction();
			}

		}
		else if (!phase3)
		{
			phase3 = true;
			if (SpawnFromLeft)
			{
				if (SpawnUper)
				{
					vectList = waypoint.GetLeftUpGroundLeftSecondToEnd();
				}
				else
				{
					vectList = waypoint.GetLeftMiddleGroundLeftSecondToEnd();
				}
			}
			else 
			{
				if (SpawnUper)
				{
					vectList = waypoint.GetRightUpGroundRightSecondToEnd();
				}
				else
				{
					vectList = waypoint.GetRightMiddleGroundRightSecondToEnd();
				}
			}
			AliveTk2DAnimator.Play("tank_walk");
			UnitParent.transform.localPosition = vectList[0];
			UnitParent.transform.DOLocalPath(vectList.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.green).
					SetSpeedBased().
						SetEase(Ease.Linear).
							SetLookAt(0.1f).
								OnComplete(PhaseFinished);
		} 
	}
	
	/// <summary>
	/// Waits a random delay from the stats' attack range, then keeps waiting while isFreez holds
	/// before shooting.
	/// </summary>
	private IEnumerator CD()
	{
		AliveTk2DAnimator.Play("tank_idle");
		float delay = Random.Range (_attackDelayRange.x,_attackDelayRange.y);
		yield return new WaitForSeconds(delay);
		
		while (isFreez) yield return null;
		
		AnimateShoot();
	}

	/// <summary>
	/// Runs when a path ends and after each counted shot step. While the current stop's counter is
	/// within its need a shot is scheduled through CD, otherwise GenerateNextAction moves on.
	/// </summary>
	private void PhaseFinished()
	{
		if (Health <= 0)
			return;

		if (!phase1)
		{
			if (hitCountPos1 <= needHitsPos1)
			{
				StartCoroutine(CD());
			}
			else
			{
				GenerateNextAction();
			}
		}
		else if (!phase2)
		{
			if(hitCountPos2 <= needHitsPos2)
			{
				StartCoroutine(CD());
			}
			else
			{
				GenerateNextAction();
			}
		}
		else
		{
			GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
			Destroy(UnitParent);
		}
	}

	/// <summary>
	/// Pauses this transform's tweens, then resumes and continues with GenerateNextAction when the
	/// shot animation completes; without isNeedToAtackGoopalo it continues at once.
	/// </summary>
	protected void AnimateShoot()
	{
		bool inverse = SpawnFromLeft;
		
		if(Health > 0)
		{
			transform.DOPause();

			if(isNeedToAtackGoopalo){
				AliveTk2DAnimator.Play("tank_shoot");
				AliveTk2DAnimator.AnimationEventTriggered = ((animator, clip, frame) => {

					// The handler clears itself, so only the clip's first animation event deals
					// damage.
					AliveTk2DAnimator.AnimationEventTriggered = null;

					// The range is tested 3.5 units toward the far side first (plus from the left,
					// minus from the right); if that misses, the tank's own x is tested.
					float rangeOffset = 0f;
					if (SpawnFromLeft)
					{
						rangeOffset = 3.5f;
					}
					else
					{
						rangeOffset = -3.5f;
					}

					if(GameController.ShootRangeIn(SpawnFromLeft, this.gameObject.transform.position.x + rangeOffset))
					{	
						SoundManager.PlaySFX("TankShot");
		
						if(SpawnFromLeft){
							GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftBig);
						} else {
							GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightBig);
						}

						inverse = !inverse;
					}
					else
					{
						if(GameController.ShootRangeIn(SpawnFromLeft, this.gameObject.transform.position.x))
						{
							SoundManager.PlaySFX("TankShot");
							// inverse still holds the SpawnFromLeft value read when AnimateShoot
							// started.
							if(inverse){
								GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomLeftBig);
							} else {
								GameController.GoopGetDamage(UnitDamage, HitReactionType.BottomRightBig);
							}
						}
					}
				});
				
				AliveTk2DAnimator.AnimationCompleted = ((animator, clip) => {
					transform.DOPlay();
					AliveTk2DAnimator.AnimationCompleted = null;
					GenerateNextAction();
				});
			}
			else
			{
				transform.DOPlay();
				AliveTk2DAnimator.AnimationCompleted = null;
				GenerateNextAction();
			}
		}
	}

	/// <summary>
	/// Matches the OnNuclearUse signature; damage is ignored.
	/// </summary>
	public void UnitClicked (int damage)
	{
		UnitClicked ();
	}

	public override void UnitClicked ()
	{
		if (!IsAlive)
			return;

		base.UnitClicked ();
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));

        // Stopping the tweens halts the path, so no OnComplete continues the movement chain.
        StopAllDoTweens ();

        PushDown (ClickForceMultiplier);
        AliveTk2DAnimator.Play("tank_dies");
        if (SpawnFromLeft) {
            add_dead_anim_1.Play("fire_01");
            add_dead_anim_1.AnimationCompleted= (( animator, clip) => {
                add_dead_anim_1.gameObject.SetActive(false);
            });
        } else {
            add_dead_anim_2.Play("fire_01");
            add_dead_anim_2.AnimationCompleted= (( animator, clip) => {
                add_dead_anim_2.gameObject.SetActive(false);
            });
        }
	}

	public override void UnitSwiped (bool isSecondary = false)
	{
		// Set first so the Health checks in the movement chain and trigger handlers stop further
		// steps.
		Health = 0f;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        GameController.Killed += 1;
		
		if(UnitIsMagic)
		{
			GameController.MagicUnitSpawned = false;
		}
		
		if (isSecondary)
		{
			GameController.KilledWithCombo += 1;
		}
		
		if(SpawnFromLeft)
		{
			add_dead_anim_1.Play("fire_01");
			add_dead_anim_1.AnimationCompleted= (( animator, clip) => {
				add_dead_anim_1.gameObject.SetActive(false);
			});
		}
		else
		{
			add_dead_anim_2.Play("fire_01");
			add_dead_anim_2.AnimationCompleted= (( animator, clip) => {
				add_dead_anim_2.gameObject.SetActive(false);
			});
		}
		
		start_death_sequence ();

		UnitDies ();
	}
	
	private void OnDestroy ()
	{
		if(GameController != null)
			GameController.OnNuclearUse -= UnitClicked;
	}

	public override void start_death_sequence ()
	{
		// Restores the scale captured in InitializeControl. Tanks from the right get a zero parent
		// y rotation and the flipped dead object, and ParentOfdetails points at whichever dead
		// object is shown.
		transform.localScale = local_scale;
		if (!SpawnFromLeft) {
			UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0f, UnitParent.transform.rotation.eulerAngles.z);
			EnemyStateDeadFlipped.SetActive(true);
			ParentOfdetails = EnemyStateDeadFlipped.transform;
		} else {
			EnemyStateDead.SetActive(true);
			ParentOfdetails = EnemyStateDead.transform;
		}
		EnemyStateLife.SetActive(false);
		// Removed here as well as in OnDestroy, so a nuclear event no longer reaches a dying tank.
		GameController.OnNuclearUse -= UnitClicked;
		
		base.start_death_sequence ();
	}
    
    public void Shake() {
        // Only while alive: punches the alive sprite up 0.3 units for 0.3 seconds with 10
        // vibrations.
        if (Health > 0) { 
            AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10);
        }
    }
}
