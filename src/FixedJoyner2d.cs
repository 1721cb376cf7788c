/*
 * Lets a pointer-following object catch an enemy unit during a swipe, carry it and throw it.
 * LateUpdate enables its circle collider only in the camera's swipe phase, or always in FuryMode,
 * and records each frame's displacement into a five-slot history. The collision and trigger
 * callbacks use that history to catch a unit with an added TargetJoint2D or to knock other bodies
 * away. dropUnit releases the held unit with a throw along the last movement. PhysicalCam.canCatch
 * is shared with the camera and is cleared on each catch and drop.
 */
using UnityEngine;

public class FixedJoyner2d : MonoBehaviour
{
    [SerializeField]
    private TargetJoint2D target;
    private GameObject attachedObject;
    private UnitControl unitControll;
    private Vector2 poz;
    private Vector2 prevPosition = new Vector2(0f, 0f);

    [SerializeField]
    private PhysCamera PhysicalCam;
    /// <summary>
    /// Newest displacement first. Each entry is the previous position minus the current one, so it
    /// points against the motion.
    /// </summary>
    private Vector2[] lastdeltaPoz = new Vector2[5] { new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f) };

    public bool FuryMode {get; set;}

    public bool areHandSpeedZero{
        // True when the last frame's movement was under 0.3 world units.
        get{return lastdeltaPoz[0].magnitude < 0.3f;}
    }

    // Objects Interaction
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // A collision catches only when nothing is held, and only non-civilian units with a
        // StoneModeCharge of at least 1. Unlike the trigger path, it also starts the unit's death
        // sequence.
        if (target)
        {
            return;
        }
        if (PhysicalCam.canCatch && !PhysicalCam.isMiss)
        {
            unitControll = collision.gameObject.GetComponentInParent<UnitControl>();
            if (!unitControll || unitControll.EnemyType.Equals(EnemyType.Civilian) || unitControll.StoneModeCharge < 1)
            {
                return;
            }
            target = collision.gameObject.GetComponentInParent<phy2d>().gameObject.AddComponent<TargetJoint2D>();
            unitControll.start_death_sequence();
            unitControll.StoneModeActive = true;
            unitControll.GoingToDie = false;
            target.autoConfigureTarget = false;
            PhysicalCam.canCatch = false;
        }
        if (target != null)
        {
            attachedObject = target.gameObject;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // FuryMode never catches. Each non-civilian unit touched gets a hit and an impulse, but
        // nothing happens while the newest history entry is zero.
        if (FuryMode)
        {
            unitControll = collision.gameObject.GetComponentInParent<UnitControl>();
            if (lastdeltaPoz[0].Equals(Vector2.zero)) return;
            if (unitControll == null) return;
            if (unitControll.EnemyType.Equals(EnemyType.Civilian)) return;

            if (unitControll.Health > 0f && !(unitControll is Rock))
            {
                unitControll.PlayHitSound();
                unitControll.UnitSwiped();
            }

            var body = collision.gameObject.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                // Force is the displacement times -50. Moving 1 unit right in a frame stores
                // (-1,0) and pushes the body by (50,0), along the swipe. The clamp keeps the
                // torque factor within 0 to 1.
                body.AddForce(lastdeltaPoz[0] * -50f, ForceMode2D.Impulse);
                body.AddTorque(Mathf.Clamp(lastdeltaPoz[0].magnitude, -1f, 1f) * -unitControll.GetSwipeForceMultiplier, ForceMode2D.Impulse);
            }

            return;
        }

        // Catches when nothing is held or the held unit has no charge left. Otherwise the else
        // branch knocks other bodies aside while carrying.
        if (!target || !unitControll || unitControll.StoneModeCharge < 1)
        {
            if (!PhysicalCam.canCatch || PhysicalCam.isMiss)
            {
                return;
            }
            unitControll = collision.gameObject.GetComponentInParent<UnitControl>();
            if (unitControll == null)
            {
                return;
            }
            // Civilians, minibosses and helmeted units are swiped but never caught.
            if (unitControll.EnemyType.Equals(EnemyType.Civilian) || unitControll.EnemyType.Equals(EnemyType.MiniBoss) || unitControll.hasHelmet)
            {
                unitControll.UnitSwiped();
                return;
            }
            phy2d component = collision.gameObject.GetComponentInParent<phy2d>();
            if (!component)
            {
                return;
            }
            target = component.gameObject.AddComponent<TargetJoint2D>();
            target.autoConfigureTarget = false;
            if (unitControll.Health > 0f)
            {
                unitControll.UnitSwiped();
            }
            // Clearing the history and resetting prevPosition makes the first carry frame measure
            // movement from the catch point.
            for (var i = 0; i < lastdeltaPoz.Length; i++)
            {
                lastdeltaPoz[i] = Vector2.zero;
            }
            prevPosition = gameObject.transform.position;
            unitControll.StoneModeActive = true;
            unitControll.CanDamageOther = true;
            unitControll.GoingToDie = false;
            if (target != null)
            {
                attachedObject = target.gameObject;
                PhysicalCam.canCatch = false;
            }
        }
        else
        {
            if (PhysicalCam.isMiss)
            {
                return;
            }
            var body = collision.gameObject.GetComponent<Rigidbody2D>();
            // Skips bodies belonging to the held unit, so the carried unit is not pushed by its
            // own parts.
            if (body != null && body.GetComponentInParent<UnitControl>() != unitControll)
            {
                body.AddForce(lastdeltaPoz[0] * -50f, ForceMode2D.Impulse);
                body.AddTorque(Mathf.Clamp(lastdeltaPoz[0].magnitude, -1f, 1f) * -unitControll.GetSwipeForceMultiplier, ForceMode2D.Impulse);
            }
        }
    }

    private void LateUpdate()
    {
        if (!FuryMode)
        {
            GetComponent<CircleCollider2D>().enabled = PhysicalCam.swipePhase;
        }
        else
        {
            GetComponent<CircleCollider2D>().enabled = true;
            if (Input.mousePresent)
            {
                poz = Input.mousePosition;
            }
            else if (Input.touchCount > 0)
            {
                poz = Input.GetTouch(0).position;
            }
            // In FuryMode, catching is blocked and any held unit is dropped each frame.
            PhysicalCam.canCatch = false;
            if (target != null)
            {
                dropUnit(false);
            }
        }
        if (PhysicalCam.swipePhase && target != null)
        {
            if (unitControll.StoneModeCharge > 0)
            {
                target.target = gameObject.transform.position;
                // Snaps the unit to this object's position plus a third of the last displacement,
                // so it trails the motion. Moving 0.6 right puts it 0.2 to the left. z is fixed at
                // -5.
                attachedObject.transform.position = (Vector2)gameObject.transform.position + lastdeltaPoz[0] / 3f;
                attachedObject.transform.position = new Vector3(attachedObject.transform.position.x, attachedObject.transform.position.y, -5f);
            } else {
                // A held unit whose charge has run out is flagged to the camera and dropped.
                PhysicalCam.pickedUpTargetDied = true;
                dropUnit(false);
            }
        }
        else if (target != null)
        {
            dropUnit(false);
        }
        // Runs every frame, whether holding or not, so the history is current when a catch or
        // throw reads it.
        PushDeltaPosition(prevPosition - (Vector2)gameObject.transform.position);
        prevPosition = gameObject.transform.position;
        if (!PhysicalCam.swipePhase && !FuryMode)
        {
            target = null;
        }
        else if (Input.mousePresent)
        {
            poz = Input.mousePosition;
        }
        else if (Input.touchCount > 0)
        {
            poz = Input.GetTouch(0).position;
        }
    }

    /// <summary>
    /// Resets this object's transform to the origin with no parent and disables the joint. Then it
    /// either pushes the unit down by 50 or throws it along the last movement with six times the
    /// swipe multiplier. With no target it only clears the state.
    /// </summary>
    public void dropUnit(bool down)
    {
        if (target != null)
        {
            unitControll.StoneModeActive = false;
            gameObject.transform.parent = null;
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.rotation = Quaternion.identity;

            target.enabled = false;
            var body = target.gameObject.GetComponent<Rigidbody2D>();
            if (down)
            {
                body.GetComponent<UnitControl>().PushDown(50f);
            }
            else
            {
                body.AddForce(lastdeltaPoz[0] * -unitControll.GetSwipeForceMultiplier * 6f, ForceMode2D.Impulse);
                body.AddTorque(Mathf.Clamp(lastdeltaPoz[0].magnitude, -1f, 1f) * -unitControll.GetSwipeForceMultiplier, ForceMode2D.Impulse);
            }
        }
        target = null;
        PhysicalCam.canCatch = false;
    }

    private void PushDeltaPosition(Vector2 vect)
    {
        // Shifts slots 0 to 3 into 1 to 4, dropping the oldest, then stores the new displacement
        // in slot 0.
        for (int i = 4; i > 0; i--)
        {
            lastdeltaPoz[i] = lastdeltaPoz[i - 1];
        }
        lastdeltaPoz[0] = vect;
    }
}
