/*
 * Eases the target 20% toward any collider staying in this 2D trigger, and 20% back toward home in
 * each FixedUpdate that finds no stay callback since the previous one.
 */
using UnityEngine;

public class ArmTrigger : MonoBehaviour
{
    public Transform home;
    public Transform target;

    void OnTriggerStay2D(Collider2D other)
    {
        trigger = true;
        if (other)
            target.position = Vector2.Lerp(target.position, other.transform.position, 0.2f);
        else
            target.position = Vector2.Lerp(target.position, home.position, 0.2f);

    }
    void FixedUpdate()
    {
        if (!trigger)
        {
            target.position = Vector2.Lerp(target.position, home.position, 0.2f);
        }
        else trigger = false;
    }
    bool trigger;

    void Update()
    {

    }
}
