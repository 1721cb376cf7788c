/*
 * Leans and tilts movePoint toward whichever arm the BodyTrigger on the same object reports, and
 * eases it back to its start pose when no hand is active. Update reads that hand each frame and
 * passes the matching IK to Move. Move picks one of three actions: a small fixed lean, a larger
 * lean scaled by the arm's reach, or a slow return. Each rotation step turns a z angle above 180
 * into a negative one before lerping, so 350 blends as -10 and the body does not swing the long
 * way round.
 */
using UnityEngine;

public class BodyRotator : MonoBehaviour {
    public Vector3 startWorldPosition;
	public IK leftHand, rightHand;
	public Transform movePoint;
    private Vector3 startPosition;
	private Vector3 startRotation;
	[Range(0, 90)]
	public float maxAngle = 45;
	[Range(0, 100)]
	public float maxHorizontalDistance = 5;
	[Range(0, 100)]
	public float maxVerticalDistance = 2;
	
	void Start () {
        startPosition = movePoint.localPosition;
        startWorldPosition = movePoint.position;
        // Kept in the same signed form the lerps use, so a start z of 355 is stored as -5.
        startRotation = movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f ? new Vector3(0, 0, 360) : Vector3.zero);
	}
	
	void Update () {
        if (movePoint != null)
        {
            var hand = GetComponent<BodyTrigger>().hand;
            if(hand == Hand.Left) 
            {
                Move(leftHand);
            } else if (hand == Hand.Right)
            {
                Move(rightHand);
            } else
            {   
                GoBack();
            }

            
        }
    }
	
	void Move(IK hand) {
            float numdenom = hand.numdenom;
            var maxD = Mathf.Max(0, Mathf.Abs(hand.targetPos.position.x - hand.transform.position.x));
            // Distance from the IK target to the IK's start position, divided by d1+d2. With d1+d2
            // = 4 and the target 3 units away this is 0.75, which takes the small-lean branch.
            float distanceToDefualt = Vector2.Distance(new Vector2(hand.targetPos.position.x, hand.targetPos.position.y), new Vector2(hand.startPos.x, hand.startPos.y)) / (hand.d1+hand.d2);
            if (distanceToDefualt < 1.1f)
            {
                if (hand.targetPos.position.x < startWorldPosition.x)
                {
                    // A target x exactly equal to startWorldPosition.x matches neither branch, so
                    // the pose holds for that frame. Every lerp factor is scaled by
                    // Time.timeScale, so nothing moves at timeScale 0.
                    movePoint.localPosition = Vector3.Lerp(movePoint.localPosition, startPosition + new Vector3(-0.9f, 0, 0), 0.2f * Time.timeScale);
                    movePoint.localEulerAngles = Vector3.Lerp(movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f ? new Vector3(0, 0, 360) : Vector3.zero), startRotation + new Vector3(0, 0, 1.4f), 0.2f * Time.timeScale);
                }
                else if (hand.targetPos.position.x > startWorldPosition.x)
                {
                    movePoint.localPosition = Vector3.Lerp(movePoint.localPosition, startPosition + new Vector3(0.9f, 0, 0), 0.2f * Time.timeScale);
                    movePoint.localEulerAngles = Vector3.Lerp(movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f ? new Vector3(0, 0, 360) : Vector3.zero), startRotation + new Vector3(0, 0, -1.4f), 0.2f * Time.timeScale);
                }
            } else if (numdenom > 1)
            {
                // The lean speed grows with the horizontal hand offset maxD and with numdenom-1.
                // For example, maxD 2 and numdenom 1.5 give a position factor of 0.03 per frame
                // and an angle factor of about 0.021, because the angle uses the square root of
                // maxD.
                if (hand.targetPos.position.x < hand.transform.position.x)
                {
                    movePoint.localPosition = Vector3.Lerp(movePoint.localPosition, startPosition + new Vector3(-maxHorizontalDistance, 0, 0), 0.03f * maxD * (numdenom - 1) * Time.timeScale);

                    movePoint.localEulerAngles = Vector3.Lerp(movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f ? new Vector3(0, 0, 360) : Vector3.zero), startRotation + new Vector3(0, 0, maxAngle), 0.03f * Mathf.Sqrt(maxD) * (numdenom - 1) * Time.timeScale);
                }
                else if (hand.targetPos.position.x > hand.transform.position.x)
                {
                    movePoint.localPosition = Vector3.Lerp(movePoint.localPosition, startPosition + new Vector3(maxHorizontalDistance, 0, 0), 0.03f * maxD * (numdenom - 1) * Time.timeScale);

                    movePoint.localEulerAngles = Vector3.Lerp(movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f ? new Vector3(0, 0, 360) : Vector3.zero), startRotation + new Vector3(0, 0, -maxAngle), 0.03f * Mathf.Sqrt(maxD) * (numdenom - 1) * Time.timeScale);
                }
            }
            else if (numdenom < 0.8f)
            {
                // A numdenom below 0.8 eases back slowly. A numdenom from 0.8 to 1 leaves the pose
                // unchanged for that frame.
                movePoint.localPosition = Vector3.Lerp(movePoint.localPosition, startPosition, 0.02f * Time.timeScale);

                movePoint.localEulerAngles = Vector3.Lerp(movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f ? new Vector3(0, 0, 360) : Vector3.zero), startRotation, 0.02f * Time.timeScale);
            }
	}

	/// <summary>
	/// Returns at 0.1 per frame, five times the 0.02 used inside Move, so releasing a tap resets
	/// the body faster.
	/// </summary>
	void GoBack() {
		movePoint.localPosition = Vector3.Lerp(movePoint.localPosition, startPosition, 0.1f * Time.timeScale);
		movePoint.localEulerAngles = Vector3.Lerp(movePoint.localEulerAngles - (movePoint.localEulerAngles.z > 180f? new Vector3(0, 0, 360): Vector3.zero), startRotation, 0.1f * Time.timeScale);
    }
}
