/*
 * Controls a small fish enemy that faces and closes in on the object tagged "PiranhaHitZone",
 * attacking while it touches the GoopaloBody layer. InitializeControl starts two self-restarting
 * coroutines: one re-aims the facing every physics step, the other ticks every 0.25 s and nudges
 * the fish closer after it has been out of contact for a while. Trigger enter and exit set _canHit
 * by layer, trigger stay starts delayed attack clips, and the clip's event frame calls TryHit,
 * which deals damage only while _canHit holds. A click, a nuclear event or a swipe kills it at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Phys
{
    public class Piranha : PiranhaTroop
    {
        /// <summary>
        /// True from entering a GoopaloBody-layer collider until leaving it; while set,
        /// MoveClouserToGoopalo holds _notHitTime at 0 and does not approach.
        /// </summary>
        private bool _canHit;
        private GameObject _goopaloHead;
        private Vector2 _attackDelayRange;

        private PiranhaStats piranhaStats;

        /// <summary>
        /// Grows by 0.25 on each out-of-contact tick. The check runs before the increment, so after
        /// contact ends the ticks read 0, 0.25, 0.5, 0.75 and 1.0, and the first approach step
        /// comes on the sixth tick, when it reads 1.25.
        /// </summary>
        private float _notHitTime = 0;

        /// <summary>
        /// Set only during AttackAnimation's random wait, so OnTriggerStay2D, which fires every
        /// physics step, does not start a second wait on top of it.
        /// </summary>
        private bool _attacking;

        protected override void InitializeControl()
        {
            transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
            UnitName = "Piranha";
            ThisUnitType = UnitType.Piranha;
            piranhaStats = (PiranhaStats) Stats;
            moveSpeedModifier = piranhaStats.speed;
            UnitDamage = piranhaStats.damage;
            _attackDelayRange = piranhaStats.AttackDelayRange;
            GameController.OnNuclearUse += UnitClicked;
            EnemyType = EnemyType.SmallUnits;

            // Random.Range(0, 2) returns 0 or 1, so the sign is a coin flip and the magnitude lies
            // between 0.3 and 1.9.
            waterCurrent =  UnityEngine.Random.Range(0.3f, 1.9f) * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);
            ClickForceMultiplier = EnemyStats.Instance.GetClickForce(UnitType.Piranha);
            SwipeForceMultiplier = EnemyStats.Instance.GetSwipeForce(UnitType.Piranha);
            FlowForceMultiplier = EnemyStats.Instance.GetFlowForce(UnitType.Piranha);
            UnitParent = gameObject.transform.parent.gameObject;
            AliveTk2DAnimator.Play("idle");
            moveSpeed *= moveSpeedModifier;
            IsAlive = true;
            _goopaloHead = GameObject.FindGameObjectWithTag("PiranhaHitZone");
            
            
            StartCoroutine(LookAtGoopalo());
            StartCoroutine(MoveClouserToGoopalo());

            // Runs only while the stored "PiranhaTutorial" key is absent; setting it straight
            // after means later piranhas skip the tutorial.
            if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("PiranhaTutorial"))
            {
                CommandInvoker tutorialInvoker = new CommandInvoker();
                TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();
                ICommand showMessage = new PiranhaTutorialCmd(receiver);
                tutorialInvoker.SetCommand(showMessage);
                tutorialInvoker.Run();
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("PiranhaTutorial", true);
            }
        }

        public override void PlayHitSound()
        {
            return;
        }
        /// <summary>
        /// Each run aims once and then starts a fresh copy after WaitForFixedUpdate, so facing
        /// updates once per physics step until IsAlive turns false. Rotation is 0 when the hit zone
        /// lies to the right and 180° about Y otherwise; while frozen a run only waits.
        /// </summary>
        private IEnumerator LookAtGoopalo()
        {
            if (!IsAlive)
                yield break;
            if (isFreez)
            {
                yield return new WaitUntil(()=> !isFreez);
            }
            if (_goopaloHead == null)
            {
                yield return new WaitForSeconds(1);
                StartCoroutine(LookAtGoopalo());
                yield break;
            }
            transform.eulerAngles = _goopaloHead.transform.position.x > transform.position.x ? Vector3.zero : new Vector3(0f, 180, 0f);
            yield return new WaitForFixedUpdate();
            StartCoroutine(LookAtGoopalo());
        }

        /// <summary>
        /// After a random delay from _attackDelayRange it plays "attack"; the clip's event frame
        /// calls TryHit and its end returns to "idle". The handlers are assigned with =, so each
        /// attack replaces the previous ones rather than stacking.
        /// </summary>
        private IEnumerator AttackAnimation()
        {
            if(isFreez)
                yield break;
            _attacking = true;
            float currentAttackDelay = UnityEngine.Random.Range(_attackDelayRange.x, _attackDelayRange.y);
            yield return new WaitForSeconds(currentAttackDelay);
            AliveTk2DAnimator.Play("attack");
            AliveTk2DAnimator.AnimationEventTriggered = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b, int c)
            {
                TryHit();
            };
            AliveTk2DAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
            {
                AliveTk2DAnimator.Play("idle");
            };
            // Clears as soon as the clip starts, so continued contact can begin the next delay
            // while this clip still plays.
            _attacking = false;

        }

        /// <summary>
        /// Damage lands only if the fish is still on the GoopaloBody layer at the event frame; a
        /// head to the fish's right gives LeftSmall, otherwise RightSmall.
        /// </summary>
        private void TryHit()
        {
            if (_canHit)
            {

                SoundManager.PlaySFX(gameObject, SoundManager.LoadFromGroup("FishAttack"));

                GameController.GoopGetDamage(UnitDamage, _goopaloHead.transform.position.x > transform.position.x ? HitReactionType.LeftSmall : HitReactionType.RightSmall);
            }

        }

        /// <summary>
        /// A 0.25 s tick that restarts itself. It moves the fish only when out of contact for more
        /// than a second and between 0.1 and 2 units from the head; nearer or farther fish stay
        /// put.
        /// </summary>
        private IEnumerator MoveClouserToGoopalo()
        {
            if (!_goopaloHead)
            {
                yield return new WaitForSeconds(1);
                StartCoroutine(MoveClouserToGoopalo());
                yield break;
            }

            float distance = Vector2.Distance(transform.position, _goopaloHead.transform.position);

            if (!_canHit && _notHitTime > 1f && distance > 0.1f && distance < 2f)
            {
                // Normalizing makes each step moveSpeed × Time.deltaTime long whatever the
                // distance, e.g. moveSpeed 2 at a 0.02 s frame moves 0.04 units per tick.
                Vector2 Force = _goopaloHead.transform.position - transform.position;
                Force.Normalize();
                transform.position += new Vector3(Force.x, Force.y, 0f) * moveSpeed * Time.deltaTime;
            }

            if (!_canHit)
            {
                _notHitTime += 0.25f;
                yield return new WaitForSeconds(0.25f);
                StartCoroutine(MoveClouserToGoopalo());
            }
            else
            {
                _notHitTime = 0;
                yield return new WaitForSeconds(0.25f);
                StartCoroutine(MoveClouserToGoopalo());
            }

        }

        /// <summary>
        /// Handler for OnNuclearUse; the damage amount is ignored, so any nuclear use kills the
        /// piranha.
        /// </summary>
        private void UnitClicked(int damage)
        {
            UnitClicked();
        }

        /// <summary>
        /// The Health check turns repeat calls into no-ops, so the score is added once. Unlike
        /// UnitSwiped, this path plays the touch animation and awards piranhaStats.Score.
        /// </summary>
        public override void UnitClicked()
        {
            if (Health <= 0f)
                return;

            TouchAnim();

            Health = 0;
            CanDamageOther = true;

            StopAllDoTweens();

            start_death_sequence();

            GameController.AddScore(piranhaStats.Score);
            UnitDies();
            transform.parent = GameController.NotToShake.transform;
        }

        private void OnTriggerEnter2D(Collider2D coll)
        {
            if (Health <= 0f)
                return;


            UnitControl unit = coll.gameObject.GetComponent<UnitControl>();
            if (unit == null)
                unit = coll.GetComponentInParent<UnitControl>();
            UnitHitedBy(unit, 1);

            if (coll.gameObject.layer == LayerMask.NameToLayer("GoopaloBody"))
            {
                _canHit = true;
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            if (Health <= 0f)
                return;

            // This branch checks the tag, while enter and exit check the layer. Each step of
            // contact starts an attack coroutine when none is already running.
            if (collision.gameObject.CompareTag("GoopaloBody") && !_attacking)
            {
                StartCoroutine(AttackAnimation());
            }
            
            UnitControl unit = collision.gameObject.GetComponent<UnitControl>();
            if (unit == null)
                unit = collision.GetComponentInParent<UnitControl>();
            // Unlike the enter handler, the hit is skipped while the other unit is in stone mode
            // and checkSpeed() returns true.
            if (unit != null && unit.StoneModeActive && checkSpeed())
                return;
            UnitHitedBy(unit, 1);
        }

        private void OnTriggerExit2D(Collider2D coll)
        {
            if (coll.gameObject.layer == LayerMask.NameToLayer("GoopaloBody"))
            {
                _canHit = false;
            }
        }

        public override void UnitSwiped(bool isSecondary = false)
        {
            Health = 0;
            start_death_sequence();
            UnitDies();
            transform.parent = GameController.NotToShake.transform;
            
        }

        protected override void UnitDies()
        {
            IsAlive = false;
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
        }
        private void OnDestroy()
        {
            if (GameController != null)
                GameController.OnNuclearUse -= UnitClicked;
        }

        /// <summary>
        /// Swaps the living object for the dead one, copying the current X and Y rotation so the
        /// corpse keeps its facing, and makes the Rigidbody2D dynamic so physics takes over.
        /// </summary>
        public override void start_death_sequence()
        {
            
            GameController.OnNuclearUse -= UnitClicked;
            AliveTk2DAnimator.StopAndResetFrame();
            EnemyStateLife.SetActive(false);
            EnemyStateDead.transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, EnemyStateDead.transform.eulerAngles.z);
            
            GetComponent<Rigidbody2D>().isKinematic = false;
            EnemyStateDead.SetActive(true);
        }

        public override void Freez()
        {
            base.Freez();
            // The parent must carry a PiranhaTroop component, or this line throws a
            // NullReferenceException.
            transform.parent.GetComponent<PiranhaTroop>().IsFreez = true;
        }

        public override void UnFreez()
        {
            base.UnFreez();
            transform.parent.GetComponent<PiranhaTroop>().IsFreez = false;
        }



        public override void OnDestraction()
        {
            Destroy(gameObject);
        }
    }
}
