/*
 * Relays trigger enter and exit events on this collider to the PygmyGod's attack-point enter and
 * leave handlers.
 */
using UnityEngine;

public class FindGoopaloPygmyGod : MonoBehaviour
{
	public PygmyGod god;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		god.OnAttackPointEnter(coll);
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		god.OnAttackPointLeave(collision);
	}
}
