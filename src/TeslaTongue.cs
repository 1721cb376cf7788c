/*
 * Forwards trigger contacts on this extra collider to the linked Tesla, and clears the shared
 * AlreadySwiped flag 0.1 seconds after each processed stay contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class TeslaTongue : MonoBehaviour {

    [SerializeField] Tesla tesla;

    void OnTriggerEnter2D(Collider2D coll)
    {
        tesla.ColliderEnter(coll);
    }

    IEnumerator OnTriggerStay2D(Collider2D coll)
    {
        if (!tesla.ColliderStay(coll)) yield break;

        yield return new WaitForSeconds(0.1f);
        tesla.AlreadySwiped = false;
    }

}
