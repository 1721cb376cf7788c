/*
 * Returns an armor piece to its starting state when destroyed. Awake records its local position
 * and rotation, and OnDestraction hides it, makes its body kinematic, zeroes its velocity and puts
 * it back at that pose.
 */
using UnityEngine;

public class ArmorPart : MonoBehaviour, IDestroy
{
	private Rigidbody2D _rigidbody2D;
	private Vector3 _startPosition;
	private Quaternion _startRotation;

	private Rigidbody2D Rigidbody2D
	{
		get
		{
			if (_rigidbody2D == null)
			{
				_rigidbody2D = GetComponent<Rigidbody2D>();
				return _rigidbody2D;
			}

			return _rigidbody2D;
		}
	}

	private void Awake()
	{
		_startPosition = transform.localPosition;
		_startRotation = transform.localRotation;
	}

	public void OnDestraction()
	{
		// Parts that are already inactive are skipped, so repeated calls do nothing.
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		gameObject.SetActive(false);
		Rigidbody2D.isKinematic = true;
		Rigidbody2D.velocity = Vector2.zero;
		transform.localPosition = _startPosition;
		transform.localRotation = _startRotation;
	}
}
