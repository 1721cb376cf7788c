/*
 * Runs a plane enemy that flies a first waypoint path, then a bombing path, then leaves the field.
 * Touching the goop's body drops a bomb once. InitializeControl reads PlaneStats, sets a random
 * water current, starts the first path, and subscribes the click handler to
 * GameController.OnNuclearUse. That subscription is removed again on death or destruction. Clicks
 * and swipes each end the plane, with side-specific fire animations. A dead wreck is removed when
 * it touches the borders.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using DG.Tweening;

public class BomberPlaner : WaterUnitControl
{
    /// <summary>
    /// Fire animators: the first for a left spawn, the second for a right spawn. Each hides itself
    /// when its animation ends.
    /// </summary>
    public tk2dSpriteAnimator add_dead_anim_1, add_dead_anim_2;
    private Vector3 local_scale;
    /// <summary>
    /// phase1 and phase2 mark which of the two paths has started; GenerateNextAction sets them in
    /// that order.
    /// </summary>
    private bool phase1, phase2;
    private bool IsShoot;
    /// <summary>
    /// Set only when a bomb is actually dropped, limiting the plane to one bomb.
    /// </summary>
    bool hasAttacked;
    private PlaneStats _planeStats;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health > 0)
        {
            UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
            if (unit == null)
                unit = coll.GetComponentInParent<UnitControl>();
            // Goop contact only triggers the bomb, and not while frozen. It returns before
            // UnitHitedBy, so the goop never damages the plane this way.
            if (coll.gameObject.CompareTag("GoopaloBody"))
            {
                if (!hasAttacked)
                {
                    if (!isFreez)
                    {
                        AnimateShoot();
                    }
                }

                return;
            }

            // A stone-mode unit that passes checkSpeed() is ignored for this contact.
            if (coll.gameObject.GetComponent<UnitControl>() != null && coll.gameObject.GetComponent<UnitControl>().StoneModeActive)
            {
                if (checkSpeed())
                {
                    return;
                }
            }

            UnitHitedBy(unit);
        }
        else
        {
            // A dead, falling plane is removed when it reaches the borders.
            if (coll.gameObject.tag == "Borders")
            {
                Destroy(UnitParent);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
        {
            return;
        }

        UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
            unit = coll.GetComponentInParent<UnitControl>();
        if (unit != null && unit.StoneModeActive)
        {
            if (checkSpeed())
            {
                return;
            }
        }

        UnitHitedBy(unit);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    protected override void InitializeControl()
    {
        transform.Translate(Vector3.forward * Random.Range(-.01f, .01f));
        UnitName = "planer";
        ThisUnitType = UnitType.Plane;
        SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("PlaneIdle"), true);
        ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Plane);
        SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Plane);
        FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.Plane);
        // Random.Range(0, 2) returns 0 or 1, so the sign is random. For example, 2.0 with a 0
        // gives a current of -2.0.
        waterCurrent = Random.Range(1.2f, 3.6f) * (Random.Range(0, 2) == 1 ? 1 : -1);
        _planeStats = (PlaneStats) Stats;
        moveSpeedModifier = _planeStats.speed;
        UnitDamage = _planeStats.damage;
        UnitParent = gameObject.transform.parent.gameObject;
        EnemyType = EnemyType.LightTechnique;
        moveSpeed *= moveSpeedModifier;
        // Removed in start_death_sequence and OnDestroy, so a dead or destroyed plane stops
        // reacting.
        GameController.OnNuclearUse += UnitClicked;
        GenerateNextAction();
        if (UnitIsMagic)
        {
           AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }

        // The tutorial runs only once; the stored flag keeps it from running on later planes or
        // sessions.
        if (!ObscuredPrefs.HasKey("BomberTutorial"))
        {
            var invoker = new CommandInvoker();
            var receiver = FindObjectOfType<TutorialReceiver>();
            ICommand startTutorial = new BomberPlanerTutorialCmd(receiver);
            invoker.SetCommand(startTutorial);
            invoker.Run();
            ObscuredPrefs.SetBool("BomberTutorial", true);
        }
    }

    /// <summary>
    /// The first call loads the spawn-side fly-in path and the second the bombing path. Each starts
    /// from the path's first point with a speed-based CatmullRom tween.
    /// </summary>
    void GenerateNextAction()
    {
        if (Health > 0)
        {
            List<Vector3> list = new List<Vector3>();
            if (!phase1)
            {
                phase1 = true;
                if (SpawnFromLeft)
                {
                    list = waypoint.GetLeftPlaneRespToEnd();
                }
                else
                {
                    list = waypoint.GetRightPlaneRespToEnd();
                }
            }
            else if (!phase2)
            {
                phase2 = true;
                if (SpawnFromLeft)
                {
                    list = waypoint.GetLeftPlaneLeftBombToEnd();
                }
                else
                {
                    list = waypoint.GetRightPlaneRightBombToEnd();
                }
            }

            AliveTk2DAnimator.Play("airplane_fly");
            UnitParent.transform.localPosition = list[0];
            UnitParent.transform.DOLocalPath(list.ToArray(), moveSpeed, PathType.CatmullRom,
                                             PathMode.Sidescroller2D, 10, Color.green).SetEase(Ease.Linear)
                      .SetSpeedBased().SetLookAt(.1f).OnComplete(PhaseFinished);
        }
    }

    /// <summary>
    /// Reaching the end of the first path alive starts the bomb path; reaching the end of the bomb
    /// path alive despawns the plane without counting a kill.
    /// </summary>
    void PhaseFinished()
    {
		// A plane that dies mid-path gets no follow-up here; its death handlers take over.
		if(Health>0)
		{
			if (!phase2)
			{
				GenerateNextAction();
				return;
			}
			GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
			Destroy (UnitParent);
		}
    }

    void OnDestroy()
    {
        if (GameController != null)
        {
            GameController.OnNuclearUse -= UnitClicked;
        }
    }

    /// <summary>
    /// Only a right-spawned plane has its Y rotation cleared before showing the flipped dead state.
    /// Handlers are unsubscribed before the base death sequence runs.
    /// </summary>
    public override void start_death_sequence()
    {
        if (!SpawnFromLeft)
        {
            UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0,
                                                           UnitParent.transform.rotation.eulerAngles.z);
            EnemyStateDeadFlipped.SetActive(true);
            ParentOfdetails = EnemyStateDeadFlipped.transform;
        } else
        {
            EnemyStateDead.SetActive(true);
            ParentOfdetails = EnemyStateDead.transform;
        }

        EnemyStateLife.SetActive(false);
        GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
    }

    /// <summary>
    /// Drops the bomb at the plane's position under NotToShake. The bomb receives the damage and
    /// the spawn side, and nothing happens when isNeedToAtackGoopalo is false.
    /// </summary>
    protected void AnimateShoot()
    {
        if (isNeedToAtackGoopalo)
        {
            hasAttacked = true;
            GameObject bomb = GameController.CreateGameObject("Bomb");
            bomb.transform.position = transform.position;
            bomb.transform.parent = GameController.NotToShake.transform;
            Bomb bombScript = bomb.GetComponent<Bomb>();
            bombScript.Shot(GameController, UnitDamage, SpawnFromLeft);
        }
    }

    /// <summary>
    /// The damage value is ignored; this just runs the parameterless click handler.
    /// </summary>
    public void UnitClicked(int damage)
    {
        UnitClicked();
    }

    /// <summary>
    /// Ignored once dead. Otherwise it runs the base click handling, pushes the plane down with the
    /// click force, and plays the side's fire and the crash animation.
    /// </summary>
    public override void UnitClicked()
    {
        if (!IsAlive)
            return;
        base.UnitClicked();
        PushDown(ClickForceMultiplier);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        if (SpawnFromLeft)
        {
            add_dead_anim_1.Play("fire_01");
            add_dead_anim_1.AnimationCompleted = (a, b) =>
            {
                add_dead_anim_1.gameObject.SetActive(false);
            };
        } else
        {
            add_dead_anim_2.Play("fire_01");
            add_dead_anim_2.AnimationCompleted = (a, b) =>
            {
                add_dead_anim_2.gameObject.SetActive(false);
            };
        }

        AliveTk2DAnimator.Play("airplane_dies");
    }

    /// <summary>
    /// Any swipe sets Health to zero at once. It counts the kill, clears the magic-spawn flag for a
    /// magic plane, plays the side's fire, then runs the death sequence and UnitDies.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
        Health = 0;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        GameController.Killed++;
        if (UnitIsMagic)
        {
            GameController.MagicUnitSpawned = false;
        }
        if (isSecondary)
        {
            GameController.KilledWithCombo++;
        }

        if (SpawnFromLeft)
        {
            add_dead_anim_1.Play("fire_01");
            add_dead_anim_1.AnimationCompleted = (a, b) =>
            {
                add_dead_anim_1.gameObject.SetActive(false);
            };
        } else
        {
            add_dead_anim_2.Play("fire_01");
            add_dead_anim_2.AnimationCompleted = (a, b) =>
            {
                add_dead_anim_2.gameObject.SetActive(false);
            };
        }

        start_death_sequence();
        UnitDies();
    }
}
