using UnityEngine;

/// <summary>
/// Two-bone arm of the creature: the upper arm (this transform, length d1) and the forearm
/// (length d2) turn so the hand reaches toward targetPos. numdenom tells how far the target is
/// for the arm: up to 1 it can be reached, above 1 it is out of reach and the body has to lean.
/// </summary>
public class IK : MonoBehaviour
{
    public Transform targetPos;
    public Transform forearm;
    public float d1 = 1f;
    public float d2 = 1f;
    public HandSide side;

    /// <summary>
    /// The cosine of the upper arm's turn away from the target line, (d1² + dist² - d2²) /
    /// (2 d1 dist); above 1 when the target is farther than d1 + d2.
    /// </summary>
    [HideInInspector] public float numdenom;

    /// <summary>
    /// Where the shoulder stood when the arm started, in world space.
    /// </summary>
    [HideInInspector] public Vector3 startPos;

    /// <summary>
    /// Set while the hand is reaching for a tap, and cleared when it goes back home.
    /// </summary>
    [HideInInspector] public bool isMoving;

    private void Start()
    {
        startPos = transform.position;
    }

    private void LateUpdate()
    {
        if (targetPos == null || d1 <= 0f || d2 <= 0f)
        {
            return;
        }

        Vector2 toTarget = targetPos.position - transform.position;
        float dist = Mathf.Max(toTarget.magnitude, 0.0001f);
        numdenom = (d1 * d1 + dist * dist - d2 * d2) / (2f * d1 * dist);

        // An out-of-reach target gets a straight arm pointing at it.
        float shoulderTurn = Mathf.Acos(Mathf.Clamp(numdenom, -1f, 1f)) * Mathf.Rad2Deg;
        float elbowCos = (d1 * d1 + d2 * d2 - dist * dist) / (2f * d1 * d2);
        float elbowBend = 180f - Mathf.Acos(Mathf.Clamp(elbowCos, -1f, 1f)) * Mathf.Rad2Deg;
        // The front arm bends its elbow down, the back arm up, so the two do not cross.
        float bendSign = side == HandSide.Back ? -1f : 1f;

        float toTargetAngle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, toTargetAngle + bendSign * shoulderTurn);
        if (forearm != null)
        {
            forearm.localRotation = Quaternion.Euler(0f, 0f, -bendSign * elbowBend);
        }
    }
}
