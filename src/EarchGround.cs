/*
 * Burns units that touch this trigger after dying: a flame is spawned at the unit, turned along
 * its velocity, shrunk to nothing over 0.4 seconds and moved each frame by that velocity, while
 * the unit's parent object is destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class EarchGround : MonoBehaviour 
{
	[SerializeField]
	private GameObject FlameObject;
	private Transform Trash;

	// Use this for initialization
	void Start () 
	{
		// Find Trash Objects
		GameObject TrashGO = GameObject.FindGameObjectWithTag("TrashObjects");
		// With no object carrying the tag, Trash stays null and flames are created without a
		// parent.
		if(TrashGO != null)
		{
			Trash = TrashGO.transform;
		}
	}
	
	void OnTriggerEnter2D(Collider2D collision)
	{
		UnitControl UnityGetScriptFromCollider = collision.gameObject.GetComponent<UnitControl>();
		if(!UnityGetScriptFromCollider)
		{
			UnityGetScriptFromCollider = collision.gameObject.GetComponentInParent<UnitControl>();
		}

		if(!UnityGetScriptFromCollider)
			return;
			
		// Only units that are neither alive nor in stone mode are burned; all others pass through
		// untouched.
		if(UnityGetScriptFromCollider.StoneModeActive || UnityGetScriptFromCollider.IsAlive)
			return;

		Rigidbody2D RigidComp = UnityGetScriptFromCollider.GetComponent<Rigidbody2D>();
		// Velocity is copied before the unit's parent is destroyed, so the flame keeps moving with
		// it.
		Vector2 unitVelosity = RigidComp.velocity;
		GameObject clone = Instantiate(FlameObject, UnityGetScriptFromCollider.transform.position, Quaternion.identity, Trash);
		RoteteObjectToDirection(clone, unitVelosity.normalized);

		clone.transform.localScale = FlameScaleByUnit(UnityGetScriptFromCollider.ThisUnitType);
		clone.transform.DOScale(Vector3.zero, 0.4f).OnComplete(() => Destroy(clone));

		Destroy(UnityGetScriptFromCollider.UnitParent);



		StartCoroutine(MoveBurnObject(clone.transform, unitVelosity));

	}

	private System.Collections.IEnumerator MoveBurnObject(Transform flameObject, Vector3 direction)
	{
		// Stops once the scale tween has destroyed the flame; otherwise it moves one frame's worth
		// and starts a fresh coroutine for the next frame.
		if(flameObject == null)
			yield break;
		
		flameObject.position += (direction * Time.deltaTime);
		yield return null;
		StartCoroutine(MoveBurnObject(flameObject, direction));
	}



	private void RoteteObjectToDirection(GameObject GO, Vector2 normalizeDirection)
	{
		Vector2 basis = new Vector2(-1, 0);
		// Vector2.Angle is unsigned (0 to 180): velocity (1,0) gives 180 degrees, and both (0,1)
		// and (0,-1) give 90.
		float angle = Vector2.Angle(basis, normalizeDirection);
		GO.transform.localEulerAngles = new Vector3(0, 0, angle);
	}

	private Vector3 FlameScaleByUnit(UnitType enemy)// ScaleFlame
	{
		if(enemy== UnitType.SpaceShip)
		{
			return Vector3.one;
		}else{
			Debug.Log("Burn Scale did`t set to " + enemy.ToString());
		}
		return Vector3.one;
	}
}
