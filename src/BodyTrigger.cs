/*
 * Turns a touch into a grab-and-swing of one of two IK arms. TapCheck records when a tap starts on
 * anything but a UI-layer object and tracks the touch in world space while it is held. While the
 * touch is held, or within 0.15 s of its start, Update picks an arm: the right arm when the touch
 * is left of the body, the left arm otherwise. It attaches joiner to that arm's grab point and
 * steers the arm's target toward the touch, while the other arm eases home. After release both
 * arms ease home and goopAnim is re-enabled 0.35 s later.
 */
using UnityEngine;
using System.Collections;

public class BodyTrigger : MonoBehaviour {

	public Transform joiner;
	public Hand hand;
	public GameController GC;
	public Transform leftHome, leftTarget, leftHand, leftGrab;
	public float leftZ;
	public Transform rightHome, rightTarget, rightHand, rightGrab;
	public float rightZ;
	
	public Animation goopAnim;
	
	public bool isHitting;
	float tapStartTime;

	Vector3 obj = Vector3.zero;

	[HideInInspector]
	public Vector2 hitDir = Vector2.zero;

	float minGoBackTime = 0.15f;
	float windupTime = 0.05f;
	/// <summary>
	/// This is 30 degrees in radians. During the first windupTime seconds the aim point is rotated
	/// by this angle around the arm's home to give a backswing.
	/// </summary>
	float windupAngle = Mathf.PI / 6f;

	void Start()
	{
		leftZ = leftHand.localPosition.z;
		rightZ = rightHand.localPosition.z;
		// Starting at -1 means the gap at Time.time 0 is 1 s, already past minGoBackTime, so no
		// grab fires before the first tap.
		tapStartTime = -1f;
	}

	void TapCheck()
	{
		if (Input.touchCount > 0) 
		{
			Touch touch = Input.GetTouch(0);

			
			if(GC.CanTap && !GC.cutscene && !GC.inSuper && !GC.roundFinished)
			{
				if(touch.phase == TouchPhase.Began)
				{
					Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);

					// A zero-direction raycast only tests the touch point itself. Layer 5 is
					// Unity's default UI layer, so taps on UI do not start a hit, while taps on
					// empty space do.
					RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);
					var col = hit.collider;
					if(col != null)
					{
						if (hit.transform.gameObject.layer != 5)
						{
							isHitting = true;
							tapStartTime = Time.time;
						}
					}
					else
					{
						isHitting = true;
						tapStartTime = Time.time;
					}
				}
			}
			// Release and the blocking game states are checked even when CanTap is false, so a hit
			// in progress still ends.
			if(touch.phase == TouchPhase.Ended)
			{
				isHitting = false;
			}
			
			if(GC.cutscene || GC.inSuper || GC.roundFinished)
			{
				isHitting = false;
			}
			
			if(isHitting)
				obj = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0));
		}
	}

	/// <summary>
	/// Rotates point counterclockwise by angle radians about aroundPoint. For example, (1,0) about
	/// the origin by PI/2 gives (0,1).
	/// </summary>
	public Vector2 RotateAround(Vector2 point, Vector2 aroundPoint, float angle)
	{
		Vector2 dif = point - aroundPoint;
		Vector2 rotated = Vector2.zero;

		rotated.x = dif.x * Mathf.Cos(angle) - dif.y * Mathf.Sin(angle);
		rotated.y = dif.x * Mathf.Sin(angle) + dif.y * Mathf.Cos(angle);

		rotated += aroundPoint;

		return rotated;
	}

	/// <summary>
	/// Mouse version of TapCheck, using button 0 with the same start, release and blocking rules.
	/// </summary>
	void MouseTapCheck()
	{
		if(GC.CanTap && !GC.cutscene && !GC.inSuper && !GC.roundFinished)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);
				var col = hit.collider;
				if(col != null)
				{
					if (hit.transform.gameObject.layer != 5)
					{
						isHitting = true;
						tapStartTime = Time.time;
					}
				}
				else
				{
					isHitting = true;
					tapStartTime = Time.time;
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			isHitting = false;
		}
		if(GC.cutscene || GC.inSuper || GC.roundFinished)
		{
			isHitting = false;
		}
		if(isHitting)
			obj = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
	}

	void Update() {
		TapCheck();
		// The OR keeps a short tap swinging: a touch released after 0.05 s still drives the arm
		// until 0.15 s after it began.
		if(isHitting || Time.time - tapStartTime <= minGoBackTime)
		{
			if(hand == Hand.None)
			{
				// Cancels any pending EnableAnimator so goopAnim stays off while grabbing. The arm
				// is chosen only once per grab, because hand stays set until release.
				StopAllCoroutines();
				goopAnim.enabled = false;
				
				if(obj.x < transform.position.x)
				{
					joiner.parent = rightGrab.transform;
					joiner.position = rightGrab.transform.position;
					// The grabbing hand moves 8 forward in z. On the other paths each hand's z
					// drops back to its base only when its target is at y -2 or lower.
					rightHand.localPosition = new Vector3(rightHand.localPosition.x, rightHand.localPosition.y, rightZ + 8);
					GetComponent<BodyRotator>().rightHand.isMoving = true;
					hand = Hand.Right;
				}
				else
				{
					joiner.parent = leftGrab.transform;
					joiner.position = leftGrab.transform.position;
					leftHand.localPosition = new Vector3(leftHand.localPosition.x, leftHand.localPosition.y, leftZ + 8);
					GetComponent<BodyRotator>().leftHand.isMoving = true;
					hand = Hand.Left;
				}
			}
			
			Vector3 realObj = obj;
			if(hand == Hand.Right)
			{
				if(Time.time - tapStartTime < windupTime)
				{
					Vector2 realPoz = new Vector2(realObj.x, realObj.y);
					realObj = RotateAround(realObj, rightHome.position, -windupAngle);
					// hitDir is the offset from the rotated aim point to the real touch point. It
					// keeps its last value once the windup ends.
					hitDir = realPoz - new Vector2(realObj.x, realObj.y);
				}

				rightTarget.position = Vector2.Lerp(rightTarget.position, realObj, 0.35f * Time.timeScale);

				if(leftTarget.transform.position.y <= -2) leftHand.localPosition = new Vector3(leftHand.localPosition.x, leftHand.localPosition.y, leftZ);
				else leftHand.localPosition = new Vector3(leftHand.localPosition.x, leftHand.localPosition.y, leftZ + 8);
				leftTarget.position = Vector2.Lerp(leftTarget.position, leftHome.position, 0.2f * Time.timeScale);
			}
			else
			{
				if(Time.time - tapStartTime < windupTime)
				{
					Vector2 realPoz = new Vector2(realObj.x, realObj.y);
					realObj = RotateAround(realObj, leftHome.position, windupAngle);
					hitDir = realPoz - new Vector2(realObj.x, realObj.y);
				}

				if(rightTarget.transform.position.y <= -2) rightHand.localPosition = new Vector3(rightHand.localPosition.x, rightHand.localPosition.y, rightZ);
				else rightHand.localPosition = new Vector3(rightHand.localPosition.x, rightHand.localPosition.y, rightZ + 8);
				rightTarget.position = Vector2.Lerp(rightTarget.position, rightHome.position, 0.2f * Time.timeScale);
				
				leftTarget.position = Vector2.Lerp(leftTarget.position, realObj, 0.35f * Time.timeScale);
			}
		}
		else
		{
			// Release path: joiner is detached, the active hand is cleared, and both targets ease
			// home at 0.2 per frame, scaled by timeScale.
			joiner.parent = null;
			if(hand == Hand.Right)
			{
				StartCoroutine(EnableAnimator(0.35f));
				hand = Hand.None;
				GetComponent<BodyRotator>().rightHand.isMoving = false;
			}
			else if(hand == Hand.Left)
			{
				StartCoroutine(EnableAnimator(0.35f));
				hand = Hand.None;
				GetComponent<BodyRotator>().leftHand.isMoving = false;
			}
			
			if(rightTarget.transform.position.y <= -2) rightHand.localPosition = new Vector3(rightHand.localPosition.x, rightHand.localPosition.y, rightZ);
			else rightHand.localPosition = new Vector3(rightHand.localPosition.x, rightHand.localPosition.y, rightZ + 8);
			rightTarget.position = Vector2.Lerp(rightTarget.position, rightHome.position, 0.2f * Time.timeScale);
			
			if(leftTarget.transform.position.y <= -2) leftHand.localPosition = new Vector3(leftHand.localPosition.x, leftHand.localPosition.y, leftZ);
			else leftHand.localPosition = new Vector3(leftHand.localPosition.x, leftHand.localPosition.y, leftZ + 8);
			leftTarget.position = Vector2.Lerp(leftTarget.position, leftHome.position, 0.2f * Time.timeScale);
		}
	}
	
	public IEnumerator EnableAnimator(float time = 0f)
	{
		if(time > 0f)
		{
			yield return new WaitForSeconds(time);
		}
		goopAnim.enabled = true;
	}
}
