/*
 * Steers a spear toward a target every frame, turning it to face the target. Once within 1.5 units
 * on the XY plane, it has its Pygmy owner deal damage and destroys itself. InitFlyLogic sets the
 * target, speed and owner and starts the flight.
 */
using UnityEngine;

public class SpearFlyLogic : MonoBehaviour {
	private float speed;

	private Transform target;

	private Pygmy owner;

	private float collisionThreshhold = 1.5f;

	public void InitFlyLogic(Transform _target, float _speed, Pygmy _owner)
	{
		target = _target;
		speed = _speed;
		owner = _owner;
		StartCoroutine(FlyToTarget());
	}

	private System.Collections.IEnumerator FlyToTarget()
	{
		while (true)
		{
			if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(target.position.x, target.position.y)) < collisionThreshhold)
			{
				owner.DealDamage();
				Destroy(base.gameObject);
				break;
			}
			Vector2 vector = new Vector2(1f, 0f);
			Vector2 normalized = ((Vector2)target.position - (Vector2)transform.position).normalized;
			// The angle against +x is negated when the target is below, giving a signed heading.
			// The spear then moves speed units per second along its own right vector.
			float z = Vector2.Angle(vector, normalized);
			if (target.position.y < transform.position.y)
			{
				z = 0f - z;
			}
			transform.eulerAngles = new Vector3(0f, 0f, z);
			transform.Translate(transform.right * speed * Time.deltaTime, Space.World);
			yield return null;
		}
	}
}
