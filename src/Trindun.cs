/*
 * Controls the Trindun unit as it walks a spline of waypoints, takes damage from hits, taps and
 * swipes, and periodically attacks nearby enemies. InitializeControl sets up stats and UI and
 * starts the walk, and Start launches a self-rescheduling attack coroutine. Damage, teleports,
 * punches and shots all stop the path tween and later call ResumePathFromPoint, which rebuilds the
 * tween from the nearest waypoint. The `_isHited`, `_finallyDead` and `IsPunched` flags, and the
 * single shared animator's event and completion callbacks, are shared by these flows, and each
 * flow replaces the callbacks of the one before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;



public class Trindun : UnitControl,ITrindun
{
      
       public GameObject AttackCollider;
       public GameObject Arrow;
       public GameObject Roket;
       private bool _startMovment;
       private bool _isHited;
       private bool _finallyDead;
       private bool _isRotated;
       private UnitControl _currentEnemy;
       private GameObject _currentBullet;
       private Animation _healsAnim;
       /// <summary>
       /// Exposed through IsPunched so TrindunAttackCollider can skip a second punch while one is
       /// still playing; PunchAttack's completion handler clears it.
       /// </summary>
       public bool _alreadyPunched;
       public bool IsPunched
       {
              get => _alreadyPunched;
              set => _alreadyPunched = value;
       }

       public override void PlayHitSound()
       {
              base.PlayHitSound();
       }

       TrindunStats _trindunStats;

       /// <summary>
       /// Stats must be a TrindunStats, or the cast below throws. The parent object is moved under
       /// the shake container and nudged one unit along z, back or forward depending on spawn side.
       /// moveSpeed is scaled by the stats speed before the walk starts.
       /// </summary>
       protected override void InitializeControl()
       {
              UnitName = "trindun";
              ThisUnitType = UnitType.Trindun;
              EnemyType = EnemyType.Civilian;
              SoundManager.PlaySFXLoop(EnemyStateLife, SoundManager.LoadFromGroup("TrindunIdle"));
              _trindunStats = (TrindunStats) Stats;
              moveSpeedModifier = _trindunStats.speed;
              ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Trindun);
              SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Trindun);
              UnitParent = gameObject.transform.parent.gameObject;
              UnitParent.transform.SetParent(GameController.ToShake.transform);
              transform.localPosition += SpawnFromLeft ? Vector3.back : Vector3.forward;
              AliveTk2DAnimator.Play("trindun_walk");
              moveSpeed *= moveSpeedModifier;
              _healsAnim = GameController.TrindunHealth.GetComponent<Animation>();
              
              // With teleport boosters in stock, the UI shows the teleport icon and count;
              // otherwise it shows the heart and current health.
              if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount > 0)
              {
                     SetTrindumTeleportsIcon();
              }
              else
              {
                     SetTrindumHealsIcon();
              }
              // In time mode the unit is only made translucent and its UI stays hidden, matching
              // the damage methods, which ignore time mode entirely.
              if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
              {
                     ChangeOpacity();
              }
              if (PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
              {
                     GameController.TrindunUi.SetActive(true);
                     GameController.TrindunUi.transform.DOPunchScale(new Vector3(0.3f,0.3f,1), 0.25f, 1, 0);
              }
              
              PassWayByPoints();
              // The two tutorial commands run only once, because the key is stored right after
              // they run.
              if (!ObscuredPrefs.HasKey("TrindunTutorial"))
              {
                     CommandInvoker cmdInvoker = new CommandInvoker();
                     TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
                     ICommand cmd = new TrindunTutorailCmd(receiver);
                     cmdInvoker.SetCommand(cmd);
                     cmdInvoker.Run();

                     cmd = new TrindunTutorail2Cmd(receiver);
                     cmdInvoker.SetCommand(cmd);
                     cmdInvoker.Run();
                     
                     ObscuredPrefs.SetBool("TrindunTutorial",true);
              }
       }
       
       /// <summary>
       /// Shows the teleport icon, with the heart hidden, and puts the remaining teleport count in
       /// the health text.
       /// </summary>
       private void SetTrindumTeleportsIcon()
       {
              GameController.TrindunSpriteUi.SetSprite("trindun_help");
              GameController.TrindunSpriteUi.scale = new Vector3(0.5f, 0.5f, 1);
              GameController.TrindunHealthTextValue = (int)BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount;
              GameController.TrindunHeart.gameObject.SetActive(false);
       }

       /// <summary>
       /// Restores the heart icon and shows the shared health value in the health text;
       /// TrindunGetDamage also calls this when the last teleport is used.
       /// </summary>
       private void SetTrindumHealsIcon()
       {
              GameController.TrindunHeart.gameObject.SetActive(true);
              GameController.TrindunSpriteUi.SetSprite("head");
              GameController.TrindunSpriteUi.scale = new Vector3(0.85f, 0.85f, 1);
              GameController.TrindunHealthTextValue = GameController.trindunHealth;
       }
       
       
       
    
       #region Movment
       /// <summary>
       /// Each spawn side has its own middle lane, and the same list is used for the first walk,
       /// teleports and every resume.
       /// </summary>
       List<Vector3> GetWaypointsLine()
       {
              if(SpawnFromLeft)
              {
                     return waypoint.GetLeftMiddleLine();
              }
              else
              {
                     return waypoint.GetRightMiddleLine();
              }
       }
       /// <summary>
       /// Loads the lane on the first call, places the parent on the first waypoint and tweens
       /// along a Catmull-Rom path. Because the tween is speed-based, moveSpeed is in units per
       /// second, and reaching the end calls WayIsPassed.
       /// </summary>
       private void PassWayByPoints()
       {
              List<Vector3> movePointsLink = new List<Vector3>();
              if(!_startMovment)
              {
                     _startMovment = true;
                     movePointsLink = GetWaypointsLine();
              }
              AliveTk2DAnimator.Play("trindun_walk");
              UnitParent.transform.position = movePointsLink[0];
              UnitParent.transform.DOPath(movePointsLink.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.red).SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f).OnComplete(WayIsPassed);
       }
       
       /// <summary>
       /// Runs when the walk ends. It hides the Trindun UI, unregisters the unit and destroys the
       /// parent, and with it this object.
       /// </summary>
       private void WayIsPassed()
       {
           
              GameController.TrindunUi.SetActive(false);
              GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
              Destroy(UnitParent);
       }
       
       
       
      
       
       
       /// <summary>
       /// Restarts the walk from the waypoint nearest to startWaypoint, so the unit snaps to that
       /// waypoint. For example, with 10 waypoints and nearest index 7, the range holds indices 7
       /// to 9, so 3 points. If fewer than 2 points are left, the walk ends at once.
       /// </summary>
       private void ResumePathFromPoint(List<Vector3> allPath, Vector3 startWaypoint)
       {
          
              int startIndex = ReturnNearestWaypointIndexInListToPosition(allPath, startWaypoint);
              int lenghtOfList = allPath.Count - startIndex;
              
              
              List<Vector3> newWaypointsSet = allPath.GetRange(startIndex, lenghtOfList);
              SetTrindunLookForward(true);
              UnitParent.transform.position = newWaypointsSet[0];
              if(newWaypointsSet.Count < 2)
              {
                     WayIsPassed();
                     return;
              }
              
              UnitParent.transform.DOPath(newWaypointsSet.ToArray(), moveSpeed, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.red).SetSpeedBased().SetEase(Ease.Linear).SetLookAt(0.1f).OnComplete(WayIsPassed);
       }
       
       
       
       
       /// <summary>
       /// Linear scan that compares only x and y, because Vector2.Distance drops z. It starts from
       /// 999, so if every waypoint is at least 999 away, index 0 is returned.
       /// </summary>
       int ReturnNearestWaypointIndexInListToPosition(List<Vector3> waypoints, Vector3 position)
       {
              int index = 0;
              float minDistance = 999;
              for(int i = 0; i < waypoints.Count; i++)
              {
                     float distance = Vector2.Distance(position, waypoints[i]);
                     if(minDistance > distance)
                     {
                            minDistance = distance;
                            index = i;
                     }
              }
              return index;
       }
       
       
       /// <summary>
       /// Rotates the parent, which is UnitParent, rather than this object. Forward means Y 0 when
       /// spawned from the left and Y 180 when spawned from the right; backward is the opposite.
       /// </summary>
       private void SetTrindunLookForward(bool forward)
       {
              if((forward && SpawnFromLeft) || (!forward && !SpawnFromLeft))
              {
                     transform.parent.eulerAngles = new Vector3(0, 0, 0);
              }
              if((forward && !SpawnFromLeft) || (!forward && SpawnFromLeft))
              {
                     transform.parent.eulerAngles = new Vector3(0, 180f, 0);
              }
              
       }
       #endregion
       
       #region Damage and attack
       
       
       //Unit hity Trindum
       void OnTriggerEnter2D(Collider2D coll)
       {
              // After death, contacts are ignored. Otherwise the UnitControl is looked up on the
              // collider and then on its parents.
              if(GameController.trindunHealth <= 0)
              {
                     return;
              }
              UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
              if (unit == null)
              {
                     unit = coll.GetComponentInParent<UnitControl>();
              }
              // A stone-mode unit is ignored only when checkSpeed() also returns true.
              if (unit && unit.StoneModeActive && checkSpeed())
              {
                     return;
              }

              UnitHitedBy(unit);
       }
       
       //Unit hity Trindum
       void OnTriggerStay2D(Collider2D coll)
       {
              // Same checks as OnTriggerEnter2D, so a unit that stays in contact keeps trying to
              // deal damage until the `_isHited` flag blocks it.
              if(GameController.trindunHealth <= 0)
              {
                     return;
              }
              UnitControl unit = coll.GetComponent<UnitControl>();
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
       
       
       
       /// <summary>
       /// Only a flung unit hurts Trindun. The unit must have health 0 or less, stone-mode charge
       /// above 0, speed of at least half of SwipeVelocity and CanDamageOther set, and Trindun must
       /// not already be in a hit reaction.
       /// </summary>
       protected override void UnitHitedBy(UnitControl unit)
       {
              if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
              {
                     return;
              }
              if (unit == false || unit.Health > 0 || _isHited) 
              {
                     return;
              }
              if (unit.StoneModeCharge <= 0 || unit.GetComponent<Rigidbody2D>().velocity.magnitude < SwipeVelocity * 0.5f || unit.CanDamageOther == false)
              {
                     return;
              }
              float damage = 0;
              float forceMovement = 2;
              // Most types spend 2 stone-mode charge, exploding units are triggered as if clicked
              // instead, and small units deal nothing. An unknown type logs an error but still
              // calls TrindunGetDamage with 0.
              switch (unit.EnemyType)
              {
                     case EnemyType.Infantry:
                            unit.StoneModeCharge -= (int)forceMovement;
                            damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.Infantry);
                            break;
                     case EnemyType.LightTechnique:
                            unit.StoneModeCharge -= (int)forceMovement;
                            damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.LightTechnique);
                            break;
                     case EnemyType.ExplodingUnits:
                            unit.UnitClicked();
                            damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.ExplodingUnits);
                            break;
                     case EnemyType.HardTechnique:
                            unit.StoneModeCharge -= (int)forceMovement;
                            damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.HardTechnique);
                            break;
                     case EnemyType.MiniBoss:
                            unit.StoneModeCharge -= (int)forceMovement;
                            damage = EnemyStats.Instance.GetTrindunHitDamage(EnemyType.MiniBoss);
                            break;
                     case EnemyType.SmallUnits:
                            return;
                     default:
                            Debug.LogError("Dont Set reaction for this type ->"+unit.EnemyType);
                            break;
              }
              // The float damage is truncated toward zero by the int cast, so 12.9 becomes 12.
              TrindunGetDamage((int)damage);
              
       }

       /// <summary>
       /// Taps and swipes both deal the fixed tap damage from EnemyStats.
       /// </summary>
       public override void UnitClicked()
       {
              int damage = EnemyStats.Instance.TrindunTapDamage;
              TrindunGetDamage(damage);
       }
       
       public override void UnitSwiped(bool isSecondary = false)
       {
              int damage = EnemyStats.Instance.TrindunTapDamage;
              Debug.Log("Trindun Swiped");
              TrindunGetDamage(damage);

       }

       /// <summary>
       /// Stops the path tween and picks an int index from 1 to Count-2, because the int
       /// Random.Range excludes its upper bound. With 6 waypoints that means indices 1 to 4, never
       /// the first or last point. The unit drops 1 unit, jumps to the chosen point on the
       /// animation event, then rises 0.5, clears `_isHited` and resumes the walk from that point.
       /// </summary>
       void TrindunTeleport()
       {
              UnitParent.transform.DOKill();
              var path = this.GetWaypointsLine();
              int randomPositionInPath = Random.Range(1,path.Count-1);
              AliveTk2DAnimator.Play("trindun_teleport"); 
              SoundManager.PlaySFX("TeleportActivate");
              UnitParent.transform.position += new Vector3(0, -1, 0);
              AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
              {
                     UnitParent.transform.position = path[randomPositionInPath];
              };

              AliveTk2DAnimator.AnimationCompleted = (a, b) =>
              {
                     UnitParent.transform.position += new Vector3(0, 0.5f, 0);
                     _isHited = false;
                     AliveTk2DAnimator.Play("trindun_walk");
                     ResumePathFromPoint(path, path[randomPositionInPath]);
              };

       }


       /// <summary>
       /// `_isHited` keeps the unit immune until a fall or teleport animation completes. A teleport
       /// booster, if any, is spent instead of health and shows "-1". Otherwise health drops; for
       /// example, 100 health minus 30 damage leaves 70, and the text tweens to 70 over one second.
       /// Death returns early and skips the face reset.
       /// </summary>
       void TrindunGetDamage(int gotedDamage)
       {
              if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
              {
                     return;
              }
              if (_isHited || GameController.isGameEnd || GameController.cutscene)
              {
                     return;
              }

              _isHited = true;
              Vibration.Vibrate(250);
              TouchAnim();
              GoopaloEmotions.SetScaryFace();
              GameController.GoopGotDamageAnimation();
              if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount > 0)
              {
                     BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount--;
                     PlayerData.Instance.TrindunTeleports++;
                     TrindunTeleport();
                     GameController.GetDamageUiAnim(GameController.TrindunHealth.transform.position, "-" + 1);
                     // When the last teleport is spent, the icon switches back to hearts;
                     // otherwise only the count text is updated.
                     if (BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount <= 0)
                     {
                            SetTrindumHealsIcon();
                     }
                     else
                     {
                            GameController.TrindunHealthTextValue = (int)BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport)
                                   .CurentBoosterCount;
                     }
              }
              else
              {
                     SoundManager.PlaySFX(SoundManager.LoadFromGroup("TrindunHit"));
                     GameController.trindunHealth -= gotedDamage;
                     if (GameController.trindunHealth <= 0)
                     {
                            TrindunDie();
                            return;
                     }
                     else
                     {
                            TrindunGetDamageAnim();
                            GameController.GetDamageUiAnim(GameController.TrindunHealth.transform.position, "-" + gotedDamage);
                            _healsAnim.Play(PlayMode.StopAll);
                            DOTween.To(() => GameController.TrindunHealthTextValue, x => GameController.TrindunHealthTextValue = x, GameController.trindunHealth, 1);
                     }
              }
              StartCoroutine(EmoutionChangeDelay());

       }

       /// <summary>
       /// After half a second, the face changes to fury when that booster is active, or to normal
       /// when the main character still has health. Otherwise the scared face set at the hit stays.
       /// </summary>
       IEnumerator EmoutionChangeDelay()
       {
              float delayBeforEmotionChange = 0.5f;
              yield return new WaitForSeconds(delayBeforEmotionChange);
              if (GameController.BoosterFuryActivated)
              {
                     GoopaloEmotions.SetFuryFace();
              }else if (GameController.GoopaloCurrentHealth != 0)
              {
                     GoopaloEmotions.SetNormalFace();
              }
       }

       /// <summary>
       /// `_finallyDead` stops the attack loop. The angry booster count is reset to 0, so
       /// TrindunAttackType becomes None. The unit is unregistered before the main character's
       /// death sequence is started through the controller.
       /// </summary>
       void TrindunDie()
       {
              GoopaloEmotions.SetScaryFace();
              _finallyDead = true;
              GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
              GameController.TrindunUi.SetActive(false);
              start_death_sequence();
              GameController.TrindunDead = true;
              BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount = 0;
              GameController.GoopaloDieFromTrindun(UnitParent);
       }
       

       /// <summary>
       /// Disabling the collider stops any more trigger callbacks. A right-spawned unit has its
       /// parent's Y rotation reset to 0 and shows the flipped dead sprite, so the corpse faces the
       /// right way.
       /// </summary>
       public override void start_death_sequence()
       {
              base.start_death_sequence();
              GetComponent<Collider2D>().enabled = false;
              if (!SpawnFromLeft)
              {
                     UnitParent.transform.eulerAngles = new Vector3(UnitParent.transform.rotation.eulerAngles.x, 0,
                            UnitParent.transform.rotation.eulerAngles.z);
                     EnemyStateDeadFlipped.SetActive(true);
              }
              else
              {
                     EnemyStateDead.SetActive(true);
              }
              EnemyStateLife.SetActive(false);
       }


       #endregion
       
       
       #region TrindunAttack

       /// <summary>
       /// Maps the angry booster count to an attack: 0 is none, 1 or 2 is melee, 3 or 4 is shooter.
       /// Anything else, including 5 and above or a negative count, is heavy shooter.
       /// </summary>
       public TrindunAttackType TrindunAttackType
       {
              get
              {
                     switch (BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount)
                     {
                            case 0:
                                   return TrindunAttackType.None;
                            case 1:
                            case 2:
                                   return TrindunAttackType.Melee;
                            case 3:
                            case 4:
                                   return TrindunAttackType.Shooter;
                            default:
                                   return TrindunAttackType.HeavyShooter;
                     }
              }
       }

       /// <summary>
       /// The first attack comes two seconds after Start, and then after the random delay.
       /// </summary>
       private void Start()
       {
              StartCoroutine(DelayBeforFirstAttack(2));
       }

       public IEnumerator DelayBeforFirstAttack(float time)
       {
              yield return new WaitForSeconds(time);
              StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_trindunStats.GetTrindumAttackDelayByTrindumAttack)));
       }

       /// <summary>
       /// The delay is a random float between the x and y components of the stats vector. For
       /// example, (2, 5) gives any value from 2 to 5 seconds.
       /// </summary>
       private float GetCurrentTrindumAttackDelay(Vector2 trindumAttackDelayByTrindumAttack)
       {
              float time = Random.Range(trindumAttackDelayByTrindumAttack.x, trindumAttackDelayByTrindumAttack.y);
              return time;
       }

       /// <summary>
       /// Each run starts the next run through a fresh coroutine, so the loop continues until
       /// health is 0 or less or `_finallyDead` is set. While a hit reaction plays, the attack is
       /// skipped and retried after the delay.
       /// </summary>
       IEnumerator TrindunAttack(float currentTrindumAttackDelay)
       {

              if (GameController.trindunHealth <= 0 || _finallyDead)
              {
                     yield break;
              }

              if (_isHited)
              {
                     yield return new WaitForSeconds(currentTrindumAttackDelay);
                     StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_trindunStats.GetTrindumAttackDelayByTrindumAttack)));
                     yield break;
              }
              
              switch (TrindunAttackType)
              {
                     case TrindunAttackType.None:
                            break;
                     
                     case TrindunAttackType.Melee:
                            // Melee only arms the attack collider. The punch itself starts when
                            // TrindunAttackCollider touches infantry, and that deactivates the
                            // collider again until the next cycle.
                            AttackCollider.SetActive(true);
                            break;
                     
                     case TrindunAttackType.Shooter:
                     {
                            ReturnClousestEnemy(ref _currentEnemy);
                            // With no target, the next attempt comes after 1 second instead of the
                            // random delay.
                            if (!_currentEnemy)
                            {
                                   currentTrindumAttackDelay = 1;
                                   break;
                            }
                            
                            bool needUnfold = NeedUnfold(transform.position.x, _currentEnemy.transform.position.x);
                            float distance = Vector2.Distance(_currentEnemy.transform.position, transform.position);
                            // Targets closer than 1.5 units are punched instead of shot.
                            if (distance < 1.5f)
                            {
                                   PunchAttack(_currentEnemy, needUnfold);
                            }
                            else
                            {
                                   AttackAnimate(needUnfold);
                                   // The arrow is spawned on the shoot animation's event. The
                                   // handler checks again that the target still exists, because it
                                   // may have died during the animation.
                                   AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
                                   {
                                          if (_currentEnemy == null)
                                          {
                                                 currentTrindumAttackDelay = 1;
                                                 return;
                                          }

                                          _currentBullet = CreateBullet(Arrow);
                                          _currentBullet.AddComponent<FlyingLogic>();
                                          FlyingLogic flyLogic = _currentBullet.GetComponent<FlyingLogic>();
                                          flyLogic.FlyToTarget(this, _currentEnemy.transform, false);
                                   };
                                   if (_currentBullet)
                                   {
                                          Destroy(_currentBullet.gameObject, 2);
                                   }
                            }
                            break;
                     }

                     case TrindunAttackType.HeavyShooter:
                     {
                            ReturnClousestEnemy(ref _currentEnemy);
                            if (_currentEnemy == null)
                            {
                                   currentTrindumAttackDelay = 1;
                                   break;
                            }
                            bool needUnfold = NeedUnfold(transform.position.x, _currentEnemy.transform.position.x);
                            float distance = Vector2.Distance(_currentEnemy.transform.position, transform.position);
                            if (distance < 1.5f)
                            {
                                   PunchAttack(_currentEnemy, needUnfold);
                            }
                            else
                            {
                                   AttackAnimate(needUnfold);
                                   AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
                                   {
                                          if (_currentEnemy == null)
                                          {
                                                 currentTrindumAttackDelay = 1;
                                                 return;
                                          }

                                          _currentBullet = CreateBullet(Roket);
                                          // The rocket is moved 2 units along the normalized
                                          // direction to the target before flying, so it starts in
                                          // front of Trindun.
                                          Vector3 direction = (_currentEnemy.transform.position - _currentBullet.transform.position);
                                          direction.Normalize();
                                          _currentBullet.transform.position += direction * 2;
                                          _currentBullet.AddComponent<FlyingLogic>();
                                          FlyingLogic flyLogic = _currentBullet.GetComponent<FlyingLogic>();
                                          flyLogic.FlyToTarget(this, _currentEnemy.transform,true);
                                          
                                   };
                                   if (_currentBullet)
                                   {
                                          Destroy(_currentBullet, 2);
                                   }
                            }
                            break;
                     }
                     
              }
              yield return new WaitForSeconds(currentTrindumAttackDelay);
              StartCoroutine(TrindunAttack(GetCurrentTrindumAttackDelay(_trindunStats.GetTrindumAttackDelayByTrindumAttack)));

       }

       /// <summary>
       /// A random 0 or 1 picks one of the two punch animations. The event handler clears itself
       /// after the first hit, so each punch deals damage once, as a random int from 30 to 69. On
       /// completion the unit faces forward, resumes walking from the nearest waypoint and clears
       /// IsPunched.
       /// </summary>
       public void PunchAttack(UnitControl unit, bool needRotate)
       {
              bool firstTrigered = Convert.ToBoolean(Random.Range(0, 2));
              if (GameController.trindunHealth < 0)
              {
                     return;
              }
              
              if (needRotate)
              {
                     SetTrindunLookForward(false);
              }
              // Stopping the path tween freezes the parent in place for the attack animation.
              UnitParent.transform.DOKill();
              AliveTk2DAnimator.Play(firstTrigered ? "trindun_attack_1" : "trindun_attack_2");
              AliveTk2DAnimator.AnimationEventTriggered = (a, b, c) =>
              {
                     float damage = Random.Range(30, 70);
                     unit.GetComponent<phy2d>().TrindunAttack(damage);
                     AliveTk2DAnimator.AnimationEventTriggered = null;
              };
              AliveTk2DAnimator.AnimationCompleted = (a, b) =>
              {
                     SetTrindunLookForward(true);
                     AliveTk2DAnimator.Play("trindun_walk");
                     ResumePathFromPoint(GetWaypointsLine(), transform.position);
                     IsPunched = false;
                     AliveTk2DAnimator.AnimationCompleted = null;
              };
              
              
       }

       /// <summary>
       /// Spawns the projectile at Trindun's position using the prefab's own rotation; FlyingLogic
       /// is added by the caller.
       /// </summary>
       GameObject CreateBullet(GameObject bulletPrefab)
       {
              GameObject newBullet = Instantiate(bulletPrefab, transform.position,bulletPrefab.transform.rotation);
              return newBullet;
       }



       /// <summary>
       /// Returns true only when the enemy is behind along the walking direction. An enemy on the
       /// left when spawned from the left gives true; equal x gives false.
       /// </summary>
       bool NeedUnfold(float unitPositionX, float enemyPositionX)
       {
              bool need = (unitPositionX > enemyPositionX && SpawnFromLeft) || (unitPositionX < enemyPositionX && !SpawnFromLeft);
              if ((unitPositionX > enemyPositionX && !SpawnFromLeft) || (unitPositionX < enemyPositionX && SpawnFromLeft))
              {
                     need = false;
              }
              return need;
              
       }

       /// <summary>
       /// Shooters target only infantry or TntMan units, and heavy shooters target any live enemy.
       /// In every other case, including when nothing qualifies, the reference is set to null.
       /// </summary>
       void ReturnClousestEnemy(ref UnitControl enemy)
       {
              switch (TrindunAttackType)
              {
                     case TrindunAttackType.None:
                            break;
                     case TrindunAttackType.Melee:
                            break;
                     case TrindunAttackType.Shooter:
                     {
                            List<UnitControl> newUnitList = new List<UnitControl>();
                            List<UnitControl> units = ReturnAliveEnemyList();
                            if (units.Count > 0)
                            {
                                   foreach (UnitControl u in units)
                                   {
                                          if (u.EnemyType is EnemyType.Infantry || (u is TntMan))
                                          {
                                                 newUnitList.Add(u);
                                          }
                                   }

                                   if (newUnitList.Count > 0)
                                   {
                                          enemy = ReturnNearestEnemyInList(newUnitList);
                                          return;
                                   }
                            }
                     }
                            break;
                     case TrindunAttackType.HeavyShooter:
                     {
                            List<UnitControl> units = ReturnAliveEnemyList();
                            if (units.Count > 0)
                            {
                                   enemy = ReturnNearestEnemyInList(units);
                                   return;
                            }
                            
                     }
                            break;
              }
              enemy = null;
       }
       
       /// <summary>
       /// Collects registered units that still exist, are alive and are neither civilian nor None,
       /// so Trindun and other civilians are never targeted.
       /// </summary>
       List<UnitControl> ReturnAliveEnemyList()
       {
              List<UnitControl> newUnitList = new List<UnitControl>();
              if (GameController.SpawnedUnits.Count < 1)
              {
                     return newUnitList;
              }
              foreach (UnitControl unit in GameController.SpawnedUnits.Values)
              {
                     if (!unit ||  unit.EnemyType.Equals(EnemyType.Civilian) || unit.EnemyType.Equals(EnemyType.None))
                     {
                            continue;
                     }
                     if (unit.IsAlive)
                     {
                            newUnitList.Add(unit);
                     }
              }
              return newUnitList;
       }

       
       /// <summary>
       /// Picks the unit with the smallest 2D distance; units 999 or more away are never chosen,
       /// and the result is null if none qualify.
       /// </summary>
       UnitControl ReturnNearestEnemyInList(List<UnitControl> units)
       {
              UnitControl unit = null;
              float minDistance = 999;

              foreach (UnitControl u in units)
              {
                     float distance = Vector2.Distance(transform.position, u.transform.position);
                     if (minDistance > distance)
                     {
                            minDistance = distance;
                            unit = u;
                     }
              }
              return unit;
       }
       
       /// <summary>
       /// Turns toward the target if needed, stops the walk and plays the bow or bazooka clip for
       /// the current attack type. The completion handler clears itself after resuming the walk,
       /// and the caller sets the event callback afterwards.
       /// </summary>
       void AttackAnimate(bool needRotate)
       {
              if (GameController.trindunHealth < 0)
              {
                     return;
              }
              if (needRotate)
              {
                     SetTrindunLookForward(false);
              }
              UnitParent.transform.DOKill();
              if (TrindunAttackType.Equals(TrindunAttackType.Shooter))
              {
                     AliveTk2DAnimator.Play("TrindunBowShoot");
              }
              else if(TrindunAttackType.Equals(TrindunAttackType.HeavyShooter))
              {
                     AliveTk2DAnimator.Play("TrindunBazukaShoot");
              }
              AliveTk2DAnimator.AnimationCompleted = (a, b) =>
              {
                     SetTrindunLookForward(true);
                     AliveTk2DAnimator.Play("trindun_walk");
                     ResumePathFromPoint(GetWaypointsLine(), transform.position);
                     AliveTk2DAnimator.AnimationCompleted = null;
              };
       }


       /// <summary>
       /// The fall animation's completion clears `_isHited`, which ends the immunity started in
       /// TrindunGetDamage, and resumes the walk.
       /// </summary>
       void TrindunGetDamageAnim()
       {
              UnitParent.transform.DOKill();
              AliveTk2DAnimator.Play("trindun_fall");
              AliveTk2DAnimator.AnimationCompleted = (a, b) =>
              {
                     _isHited = false;
                     AliveTk2DAnimator.Play("trindun_walk");
                     ResumePathFromPoint(GetWaypointsLine(), transform.position);
              };
       }
       #endregion

       /// <summary>
       /// Punches the animator's transform rather than the parent, so the path tween on the parent
       /// is not disturbed.
       /// </summary>
       public void Shake()
       {
              if (GameController.trindunHealth > 0)
              {
                     AliveTk2DAnimator.transform.DOPunchPosition(new Vector3(0,0.3f,0), 0.3f,10,1,false);
              }
       }
       
       
       /// <summary>
       /// Kills the path tween and pauses the animation; the isFreez flag records the state.
       /// </summary>
       public override void Freez()
       {
              UnitParent.transform.DOKill();
              AliveTk2DAnimator.Pause();
              if (AliveTk2DAnimator != null)
              {
                     AliveTk2DAnimator.Pause();
              }
              isFreez = true;
       }
       /// <summary>
       /// The walk is rebuilt from the waypoint nearest to the current position, so the unit snaps
       /// to that waypoint on unfreeze.
       /// </summary>
       public override void UnFreez()
       {
              ResumePathFromPoint(GetWaypointsLine(), transform.position);
              AliveTk2DAnimator.Resume();
              if (AliveTk2DAnimator != null)
              {
                     AliveTk2DAnimator.Resume();
              }
              isFreez = false;
       }

       /// <summary>
       /// Marks the unit dead so the attack loop stops, and unregisters it, without playing the
       /// death sequence.
       /// </summary>
       public override void OnDestraction()
       {
              _finallyDead = true;
              GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
       }
}
