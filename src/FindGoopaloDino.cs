/*
 * Relays trigger enter and exit on the dino's attack point to Dino's attack-point handlers.
 */
using UnityEngine;

public class FindGoopaloDino : MonoBehaviour
{
	public Dino dino;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		dino.OnAttackPointEnter(coll);
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		dino.OnAttackPointLeave(collision);
	}
}
