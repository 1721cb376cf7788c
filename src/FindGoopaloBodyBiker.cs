/*
 * Passes every trigger entry on this collider to the biker's CheckGoopaloHit.
 */
using UnityEngine;

public class FindGoopaloBodyBiker : MonoBehaviour
{
	public Biker biker;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		biker.CheckGoopaloHit(coll);
	}
}
