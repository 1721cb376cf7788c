/*
 * Turns touch input into taps and swipes on the game world. Update calls Swipe on each frame once
 * tapping is allowed and a 0.5-second real-time start delay has passed; otherwise it resets all
 * input state. A press that is not on UI records its time and position and picks an enemy under
 * it. Holding longer than 0.2 s or moving more than 5% of the screen height turns the press into a
 * swipe phase with a larger catch collider. Releasing before that counts as a tap and goes to
 * HitAt. MouseSwipe repeats the same flow with the mouse, and SetAllStatesFalse is the shared
 * reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhysCamera : MonoBehaviour
{
    public GameController GameController;
    /// <summary>
    /// A fraction of the screen height, not a world distance.
    /// </summary>
    float SWIPE_minDist = 0.05f;
    /// <summary>
    /// Measured in seconds.
    /// </summary>
    float SWIPE_maxTime = 0.2f;
    public bool canCatch;
    Vector2 SWIPE_firstPressPos;
    bool SWIPE_istouched = false;
    float SWIPE_startTime;
    bool onUI = false;
    GameObject selectedObject;
    GameObject cathedObject;
    /// <summary>
    /// The catch point. Its CircleCollider2D radius is 1.5 during a swipe and 0.7 otherwise, and
    /// its FixedJoint2D holds the caught body.
    /// </summary>
    [SerializeField] GameObject PoinCatch;
    bool tapped = false;
    public bool swipePhase = false;
    Vector2 tapStartPoint = Vector2.zero;
    float tapStartTime;
    public bool pickedUp = false;
    public bool pickedUpTargetDied;
    Hand pickUpHand;
    bool gameStarted;

    void Start()
    {
        StartCoroutine(StartTimeOut(0.5f));
    }

    IEnumerator StartTimeOut(float time)
    {
        // Uses real time, so a timeScale of 0 doesn't delay the start.
        yield return new WaitForSecondsRealtime(time);
        gameStarted = true;
    }
    Vector2 toCameraCoord(Vector2 screenCoord)
    {
        // The z component is dropped by the Vector2 conversion.
        Vector2 res = Camera.main.ScreenToWorldPoint(new Vector3(screenCoord.x, screenCoord.y, 0));
        
        return res;
    }

    public void StartSwipePhase()
    {
        swipePhase = true;
        canCatch = true;
        PoinCatch.GetComponent<CircleCollider2D>().radius = 1.5f;
        if (!GameController.BoosterFuryActivated)
        {
            GameController.goopController.SetAnimOnHand(HandSpriteType.Open, false);
        }
    }

    /// <summary>
    /// Written by GetSelectedObject and set back to true by HitAt and Swipe after they act, so one
    /// press hits its target only once.
    /// </summary>
    public bool isMiss = true;


    /// <summary>
    /// Uses the same state machine as Swipe, but reads the mouse button and position instead of the
    /// first touch.
    /// </summary>
    public void MouseSwipe()
    {
        if (tapped)
        {
            GameController.SetMaceAttackState(true);
            if (!swipePhase)
            {
                if (Time.time - tapStartTime > SWIPE_maxTime ||
                    (new Vector2(Input.mousePosition.x, Input.mousePosition.y) - tapStartPoint).magnitude / Screen.height > SWIPE_minDist)
                {
                    StartSwipePhase();
                }
            }

            if (swipePhase)
            {

                cathedObject = GetSelectedObject(toCameraCoord(new Vector2(Input.mousePosition.x, Input.mousePosition.y)));

                if (canCatch)
                {
                    // While catching an enemy, the joint's anchor is kept at the connected body's
                    // origin.
                    if (!isMiss)
                        if (PoinCatch.GetComponent<FixedJoint2D>().connectedBody != null)
                            PoinCatch.GetComponent<FixedJoint2D>().connectedAnchor = Vector2.zero;
                }
                else
                {
                    PoinCatch.GetComponent<FixedJoint2D>().connectedBody = null;
                }

                // Once canCatch is cleared during a swipe, the hand closes (or stays open under
                // the fury booster) and the swipe switches to the picked-up state, only once.
                if (!canCatch && !pickedUp)
                {

                    if (GameController.BoosterFuryActivated)
                    {
                        GameController.goopController.SetAnimOnHand(HandSpriteType.Open, true);
                    }
                    else
                    {
                        GameController.goopController.SetAnimOnHand(HandSpriteType.Close, false);
                    }
                    pickedUp = true;
                }
                if (pickedUp)
                {
                    // A pick-up also ends when its target dies or a cutscene or round end begins,
                    // not only on release.
                    if (Input.GetMouseButtonUp(0) || pickedUpTargetDied || GameController.cutscene || GameController.roundFinished)
                    {
                        GameController.goopController.bodyTrigger.isHitting = false;
                        SetAllStatesFalse();
                    }
                }
                else
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (GameController.BoosterFuryActivated)
                        {
                            GameController.goopController.SetAnimOnHand(HandSpriteType.Open, true);
                        }
                        else
                        {
                            GameController.goopController.SetAnimOnHand(HandSpriteType.Close, false, pickUpHand);
                        }
                        SetAllStatesFalse();
                    }
                }

            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
					GameController.tapCount ++;
                    // The hit lands at the press point, not the release point.
                    HitAt(toCameraCoord(tapStartPoint));
                    SetAllStatesFalse();
                }

            }
        }
        else
        {

            // New presses are ignored during cutscenes, super mode and after the round ends.
            if (GameController.cutscene || GameController.inSuper || GameController.roundFinished) return;
            if (Input.GetMouseButtonDown(0))
            {
                if (CheckUiHit(Input.mousePosition) == true) return;
                tapStartTime = Time.time;
                tapStartPoint = Input.mousePosition;
                selectedObject =
                    GetSelectedObject(toCameraCoord(tapStartPoint));
                tapped = true;
                pickUpHand = GameController.goopController.bodyTrigger.hand;
                swipePhase = false;
            }
        }
    }

    /// <summary>
    /// A raycast with zero direction hits the collider at that point. It returns true only when
    /// that collider is on layer 5, Unity's built-in UI layer.
    /// </summary>
    bool CheckUiHit(Vector3 position)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(position);
        RaycastHit2D c;
        if (c = Physics2D.Raycast(wp, Vector2.zero))
        {
            if (c.collider != null && c.transform.gameObject.layer == 5)
            {
                return true;
            }

            return false;

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Ends any tap or swipe. The smaller catch radius and the cleared flags make the next press
    /// start from scratch.
    /// </summary>
    public void SetAllStatesFalse()
    {
        GameController.SetMaceAttackState(false);
        tapped = false;
        swipePhase = false;
        pickedUp = false;
        canCatch = false;
        pickedUpTargetDied = false;
        pickUpHand = Hand.None;
        PoinCatch.GetComponent<CircleCollider2D>().radius = 0.7f;
    }
    public void Swipe()
    {

        // Only the first touch is followed.
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (tapped)
            {
                GameController.SetMaceAttackState(true);
                if (!swipePhase)
                {
                    // With Screen.height at 1080, moving more than 54 pixels or holding longer
                    // than 0.2 s starts the swipe phase.
                    if (Time.time - tapStartTime > SWIPE_maxTime ||
                        (new Vector2(touch.position.x, touch.position.y) - tapStartPoint).magnitude / Screen.height > SWIPE_minDist)
                    {
                        StartSwipePhase();
                    }
                }

                if (swipePhase)
                {

                    cathedObject = GetSelectedObject(toCameraCoord(new Vector2(touch.position.x, touch.position.y)));

                    if (canCatch)
                    {
                        if (!isMiss)
                            if (PoinCatch.GetComponent<FixedJoint2D>().connectedBody != null)
                                PoinCatch.GetComponent<FixedJoint2D>().connectedAnchor = Vector2.zero;
                    }
                    else
                    {
                        PoinCatch.GetComponent<FixedJoint2D>().connectedBody = null;
                    }

                    if (!canCatch && !pickedUp)
                    {

                        if (GameController.BoosterFuryActivated)
                        {
                            GameController.goopController.SetAnimOnHand(HandSpriteType.Open, true);
                        }
                        else
                        {
                            GameController.goopController.SetAnimOnHand(HandSpriteType.Close, false);
                        }
                        pickedUp = true;
                    }
                    if (pickedUp)
                    {
                        // The same end conditions as MouseSwipe, using the touch phase in place of
                        // the mouse button.
                        if (touch.phase == TouchPhase.Ended || pickedUpTargetDied || GameController.cutscene || GameController.roundFinished)
                        {
                            GameController.goopController.bodyTrigger.isHitting = false;
                            SetAllStatesFalse();
                        }
                    }
                    else
                    {
                        if (touch.phase == TouchPhase.Ended)
                        {
                            if (GameController.BoosterFuryActivated)
                            {
                                GameController.goopController.SetAnimOnHand(HandSpriteType.Open, true);
                            }
                            else
                            {
                                GameController.goopController.SetAnimOnHand(HandSpriteType.Close, false, pickUpHand);
                            }
                            SetAllStatesFalse();
                        }
                    }
                    
                }
                else
                {
                    // Taps need no movement check, because reaching this branch means the swipe
                    // thresholds were never crossed.
                    if (touch.phase == TouchPhase.Ended)
                    {
						GameController.tapCount++;
                        HitAt(toCameraCoord(tapStartPoint));
                        SetAllStatesFalse();
                    }

                }
            }
            else
            {

                if (GameController.cutscene || GameController.inSuper || GameController.roundFinished) return;
                if (touch.phase == TouchPhase.Began)
                {
                    if (CheckUiHit(touch.position) == true) return;
                    tapStartTime = Time.time;
                    tapStartPoint = touch.position;
                    selectedObject =
                        GetSelectedObject(toCameraCoord(tapStartPoint));
                    tapped = true;
                    pickUpHand = GameController.goopController.bodyTrigger.hand;
                    swipePhase = false;
                }
            }
        }
        else
        {
            // Once no fingers are down, any open gesture is cleared on the next frame.
            GameController.goopController.bodyTrigger.isHitting = false;
            SetAllStatesFalse();
        }
        
     }

    void Update()
    {

        // Touch input is the only path driven from here; MouseSwipe is not called by Update.
        if (GameController.CanTap && gameStarted)
            Swipe();

        else
        {
            GameController.goopController.bodyTrigger.isHitting = false;
            SetAllStatesFalse();
        }

    }

    void TouchStartAt(Vector2 pos)
    {

    }

    /// <summary>
    /// When tapping is allowed and no cutscene runs, it starts GameController.Hit unless super mode
    /// is on or the press landed on UI, then calls try_hit on the selected enemy's phy2d. During
    /// the tap tutorial, when tapping is otherwise blocked, only the phy2d hit runs.
    /// </summary>
    void HitAt(Vector2 pos)
    {
        if (GameController.CanTap && !GameController.cutscene)
        {
            if (!GameController.inSuper)
            {
                if (!onUI)
                {
                    StartCoroutine(GameController.Hit(pos, isMiss));
                }
            }
            if (!isMiss && selectedObject != null)
            {
                if (selectedObject.GetComponent<phy2d>())
                    selectedObject.GetComponent<phy2d>().try_hit();
                isMiss = true;
            }
        }
        else if (!PlayerData.Instance.TutorialComplete && PlayerData.Instance.TutorialType == TutorialType.Tap)
        {
            Debug.Log("TUTOR");
            if (!isMiss && selectedObject != null)
            {
                if (selectedObject.GetComponent<phy2d>())
                    selectedObject.GetComponent<phy2d>().try_hit();
                isMiss = true;
            }
        }
    }


    void Swipe(Vector2 firstPos, Vector2 direction)
    {

        // try_swipe receives the direction at index 0 and the start position at index 1.
        Vector2[] swipe = new Vector2[2];
        swipe[0] = direction;
        swipe[1] = firstPos;
        // Uses the same gating as HitAt, but the tutorial branch checks for the Swipe tutorial.
        if (GameController.CanTap && !GameController.cutscene)
        {
            if (!GameController.inSuper)
            {
                if (!onUI)
                {
                    StartCoroutine(GameController.Hit(firstPos, isMiss));
                }
            }
            if (!isMiss && selectedObject != null)
            {
                if (selectedObject.GetComponent<phy2d>())
                    selectedObject.GetComponent<phy2d>().try_swipe(swipe);
                isMiss = true;
            }
        }
        else if (!PlayerData.Instance.TutorialComplete && PlayerData.Instance.TutorialType == TutorialType.Swipe)
        {
            Debug.Log("TUTOR");
            if (!isMiss && selectedObject != null)
            {
                if (selectedObject.GetComponent<phy2d>())
                    selectedObject.GetComponent<phy2d>().try_swipe(swipe);
                isMiss = true;
            }
        }
    }
    /// <summary>
    /// Uses a probe radius of 5% of the camera's orthographic size, so a size of 5 gives 0.25 world
    /// units. A UI-layer collider marks a UI miss and a phys2-layer collider marks a plain miss;
    /// either one stops the scan. Otherwise the first enemy-layer collider not tagged "Ragdoll" is
    /// chosen. With no hits, it returns null with isMiss false.
    /// </summary>
    GameObject GetSelectedObject(Vector2 pos)
    {
        GameObject res = null;
		onUI = false;
        isMiss = false;

        Collider2D[] hitsColliders = Physics2D.OverlapCircleAll(pos, Camera.main.orthographicSize * 0.05f);
        for (int i = 0; i < hitsColliders.Length; i++)
        {
            if (hitsColliders[i].gameObject.layer == LayerMask.NameToLayer("UI"))
            {
                isMiss = true;
                onUI = true;
                break;
            }
            if (hitsColliders[i].gameObject.layer == LayerMask.NameToLayer("phys2"))
            {
                isMiss = true;
                break;
            }
            if (hitsColliders[i].gameObject.layer == LayerMask.NameToLayer("enemy"))
                if (hitsColliders[i].gameObject.tag != "Ragdoll")
                    if (res == null)
                    {
                        res = hitsColliders[i].gameObject;
                        isMiss = false;
                    }
        }
        return res;
    }
}
