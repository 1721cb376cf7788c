/*
 * Passes each trigger entry to SwordsmanRider's CheckGoopaloHit, skipping it while IsAttacked is
 * true.
 */
using UnityEngine;

public class FindGoopaloBody : MonoBehaviour
{
	public Swordsman SwordsmanRider;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (!SwordsmanRider.IsAttacked)
		{
			SwordsmanRider.CheckGoopaloHit(coll);
		}
	}
}
