/*
 * Drives a civilian cow that appears at one of the waypoint spawn points and idles until its stats
 * LifeTime runs out, then hides; it leaves earlier when Hit brings its health to zero.
 * InitializeControl places the cow, builds the delegates that hide and show the UI booster buttons
 * near that point, and starts the show animation and the hide timer. The end of the show clip
 * starts the idle chain. The idle chain, Hit and KillUnit each replace the sprite animator's
 * AnimationCompleted handler, so whichever set it last decides what happens when the current clip
 * ends. KillUnit's handler deregisters the cow and destroys it.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

public class Cow : UnitControl
{
    private CowStats _cowStats;
    private delegate void BoosterToHide();
    private delegate void BoosterToShow();

    /// <summary>
    /// Filled from waypoint.CowSpawnPoints at init, which replaces any serialized value.
    /// </summary>
    [SerializeField] private Transform[] ShowPositions;
    private Animation anim;

    /// <summary>
    /// Built by SetBoosters for the chosen spawn point and invoked by HideBoosters and
    /// ShowBoosters.
    /// </summary>
    private BoosterToHide _boosterToHide;
    private BoosterToHide _boosterToShow;
    /// <summary>
    /// Handle to the latest idle step; the hide timer and Hit stop it before they change the
    /// animation.
    /// </summary>
    private Coroutine _idleLoopCorutine;
    /// <summary>
    /// Hide timer; Hit stops it when health runs out and calls KillUnit itself.
    /// </summary>
    private Coroutine _hideCorutine;
    /// <summary>
    /// The space world turns on this mask and the water world turns on _waterMask; the city world
    /// and None turn on neither.
    /// </summary>
    [SerializeField] private GameObject _spaceMask;
    [SerializeField] private GameObject _waterMask;

    protected override void InitializeControl()
    {
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("CowTutorial") == false)
        {

            ICommand cowTutorial = new CowTutorailCmd(FindObjectOfType<TutorialReceiver>());
            var tutorialInvoker = new CommandInvoker();
            tutorialInvoker.SetCommand(cowTutorial);
            tutorialInvoker.Run();
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CowTutorial", true);
        }
        Debug.Log("CowSpawned");
        UnitName = "Cow";
        ThisUnitType = UnitType.Cow;
        EnemyType = EnemyType.Civilian;
        _cowStats = (CowStats)Stats;
        // Each Hit removes 1 health, so Heals of 3 means the third hit kills.
        Health = _cowStats.Heals;
        ShowPositions = waypoint.CowSpawnPoints;
        anim = GetComponent<Animation>();
        AliveTk2DAnimator = GetComponent<tk2dSpriteAnimator>();
        // SetShowPositions has to run before SetBoosters, which reads the name of the spawn point
        // just made the parent; zeroing localPosition afterwards puts the cow exactly on that
        // point.
        SetShowPositions();
        SetBoosters(UnitParent.transform.parent.name);
        UnitParent.transform.localPosition = Vector3.zero;
        anim.Play("CowShowAnim");
        AliveTk2DAnimator.Play("cow_in");
        SoundManager.PlaySFX(EnemyStateLife, SoundManager.LoadFromGroup("CowIn"));

        switch (PlayerData.Instance.CurrentWorld)
        {
            case WorldType.None:
                break;
            case WorldType.CityWorld:
                break;
            case WorldType.SpaceWorld:
                _spaceMask.SetActive(true);
                break;
            case WorldType.WaterWorld:
                _waterMask.SetActive(true);
                break;
            default:
                break;
        }

        // When the cow_in clip ends, the idle chain starts and the legacy Animation switches to
        // CowIdle.
        AliveTk2DAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {     
            _idleLoopCorutine = StartCoroutine(IdleLoop());
            anim.Play("CowIdle");
        };

        // Hides the cow after LifeTime seconds unless Hit kills it first.
        _hideCorutine = StartCoroutine(HideDelay(_cowStats.LifeTime));
    }

    /// <summary>
    /// One idle step plays cow_idle_01 or cow_idle_02 with weights 70 and 30 and sets the clip-end
    /// handler to start the next step. There is no yield before the end, so each step finishes at
    /// once and the loop continues through the handler. It stops when another method replaces the
    /// handler or health has reached zero.
    /// </summary>
    private IEnumerator IdleLoop()
    {
        if (Health <= 0) yield break;
        string animation = PlayerData.ReturnRandomByWeight(new string[] { "cow_idle_01", "cow_idle_02" }, new float[] {70,30 });
        AliveTk2DAnimator.Play(animation);
        AliveTk2DAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            _idleLoopCorutine = StartCoroutine(IdleLoop());           
        };

    }

    /// <summary>
    /// After the lifetime, stops the idle step and hides the cow through KillUnit, whose clip-end
    /// handler replaces the idle one.
    /// </summary>
    private IEnumerator HideDelay(float TimeToHide)
    {
        yield return new WaitForSeconds(TimeToHide);
        if (_idleLoopCorutine != null)
            StopCoroutine(_idleLoopCorutine);
        KillUnit();
    }

    /// <summary>
    /// Runs once, because IsAlive is cleared first and later calls from Hit or the timer return
    /// early. It plays the hide animation and sound, and when cow_out ends it removes the unit from
    /// the controller's collection and destroys its parent.
    /// </summary>
    private void KillUnit()
    {
        if (!IsAlive)
            return;
        IsAlive = false;
        AliveTk2DAnimator.Stop();
        anim.Play("CowHideAnim", PlayMode.StopAll);
        AliveTk2DAnimator.Play("cow_out");
        SoundManager.PlaySFX(EnemyStateLife, "cow_out_01");

        AliveTk2DAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
        {
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
            Destroy(UnitParent.gameObject);
        };
    }

    /// <summary>
    /// Logs an error instead of acting when the spawn point's name matched no case in SetBoosters,
    /// which leaves both delegates null.
    /// </summary>
    public void HideBoosters()
    {
        if(_boosterToHide != null)
        {
            _boosterToHide();
        }
        else
        {
            Debug.LogError("delegate empty");
        }
    }

    public void ShowBoosters()
    {
        if (_boosterToShow != null)
        {
            _boosterToShow();
        }
        else
        {
            Debug.LogError("delegate empty");
        }
    }

    /// <summary>
    /// Reparents the cow to a random spawn point; Random.Range with int bounds excludes the upper
    /// bound, so every index can be picked. A point with positive local x negates the parent's x
    /// scale, which mirrors the cow.
    /// </summary>
    void SetShowPositions()
    {
        if (ShowPositions.Length <= 0) Debug.LogError("Positions Did`n Setted");
        UnitParent.transform.parent = ShowPositions[Random.Range(0, ShowPositions.Length)];

        if(UnitParent.transform.parent.localPosition.x > 0 )
        {
            transform.parent.localScale = new Vector3(transform.parent.localScale.x * -1f, transform.parent.localScale.y, transform.parent.localScale.z);
        }
    }

    /// <summary>
    /// Matches the spawn point's object name exactly, spelling included. A middle point covers both
    /// the up and the down button on its side, and an unknown name adds no handlers. Handlers are
    /// added with +=, so each call adds another copy.
    /// </summary>
    void SetBoosters(string positionName)
    {
        UIManager manager = UIManager.Instance;
        switch (positionName)
        {
            case "CowSpawnPointLeftUp":
                _boosterToHide += delegate {
                    manager.ButtonOff(ButtonPosition.LeftUp);
                    manager.GetUiButtonBy(ButtonPosition.LeftUp).Hided = true;
                };
                _boosterToShow += delegate {
                    manager.ButtonOn(ButtonPosition.LeftUp);
                    manager.GetUiButtonBy(ButtonPosition.LeftUp).Hided = false;
                };
                break;
            case "CowSpawnPointLeftMidle":
                _boosterToHide += delegate {
                    manager.ButtonOff(ButtonPosition.LeftUp);
                    manager.ButtonOff(ButtonPosition.LeftDown);
                    manager.GetUiButtonBy(ButtonPosition.LeftUp).Hided = true;
                    manager.GetUiButtonBy(ButtonPosition.LeftDown).Hided = true;
                };
                _boosterToShow += delegate {
                    manager.ButtonOn(ButtonPosition.LeftUp);
                    manager.ButtonOn(ButtonPosition.LeftDown);
                    manager.GetUiButtonBy(ButtonPosition.LeftUp).Hided = false;
                    manager.GetUiButtonBy(ButtonPosition.LeftDown).Hided = false;
                };
                break;
            case "CowSpawnPoinLeftDown":
                _boosterToHide += delegate {
                    manager.ButtonOff(ButtonPosition.LeftDown);
                    manager.GetUiButtonBy(ButtonPosition.LeftDown).Hided = true;
                };
                _boosterToShow += delegate {
                    manager.ButtonOn(ButtonPosition.LeftDown);
                    manager.GetUiButtonBy(ButtonPosition.LeftDown).Hided = false;
                };
                break;
            case "CowSpawnPointRightUp":
                _boosterToHide += delegate {
                    manager.ButtonOff(ButtonPosition.RightUp);
                    manager.GetUiButtonBy(ButtonPosition.RightUp).Hided = true;
                };
                _boosterToShow += delegate {
                    manager.ButtonOn(ButtonPosition.RightUp);
                    manager.GetUiButtonBy(ButtonPosition.RightUp).Hided = false;
                };
                break;
            case "CowSpawnPointRightMidle":
                _boosterToHide += delegate
                {
                    manager.ButtonOff(ButtonPosition.RightUp);
                    manager.ButtonOff(ButtonPosition.RightDown);
                    manager.GetUiButtonBy(ButtonPosition.RightUp).Hided = true;
                    manager.GetUiButtonBy(ButtonPosition.RightDown).Hided = true;
                };
                _boosterToShow += delegate
                {
                    manager.ButtonOn(ButtonPosition.RightUp);
                    manager.ButtonOn(ButtonPosition.RightDown);
                    manager.GetUiButtonBy(ButtonPosition.RightUp).Hided = false;
                    manager.GetUiButtonBy(ButtonPosition.RightDown).Hided = false;
                };
                break;
            case "CowSpawnPoinRightDown":
                _boosterToHide += delegate {
                    manager.ButtonOff(ButtonPosition.RightDown);
                    manager.GetUiButtonBy(ButtonPosition.RightDown).Hided = true;
                };
                _boosterToShow += delegate {
                    manager.ButtonOn(ButtonPosition.RightDown);
                    manager.GetUiButtonBy(ButtonPosition.RightDown).Hided = false;
                };
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each hit costs 1 health and interrupts the current clip. At zero, the hide timer is stopped
    /// and KillUnit runs; otherwise one of three push clips is picked with equal weights, and the
    /// idle chain resumes when that clip ends.
    /// </summary>
    public void Hit()
    {
        if (!IsAlive) return;
        Health--;
        SoundManager.PlaySFX(EnemyStateLife, SoundManager.LoadFromGroup("CowHit"));
        Debug.Log("hited");
        if (_idleLoopCorutine != null)
            StopCoroutine(_idleLoopCorutine);
        AliveTk2DAnimator.Stop();
        if(Health <= 0)
        {
            StopCoroutine(_hideCorutine);
            KillUnit();
        }
        else
        {
            string animation = PlayerData.ReturnRandomByWeight(new string[] { "cow_push_01", "cow_push_02", "cow_push_03" },new float[] { 5f,5f,5f});
            AliveTk2DAnimator.Play(animation);
            AliveTk2DAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
                _idleLoopCorutine = StartCoroutine(IdleLoop());
            };
        }

    }
   
}
