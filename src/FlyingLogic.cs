/*
 * Moves a projectile each frame toward a target unit until it is within 1 unit. On arrival, a
 * Shooter projectile clicks the target and a HeavyShooter projectile explodes over an area. If the
 * target is destroyed or no longer alive, the projectile is destroyed instead.
 */
using System.Collections;
using UnityEngine;

public class FlyingLogic : MonoBehaviour
{
	private Transform _objectTofly;

	private float _expRadius;

	private TrindunAttackType _trindunAttackType;

	public void FlyToTarget(ITrindun trindun, Transform objectToFly, bool speedIsGrow)
	{
		StartCoroutine(FlyToObject(trindun, objectToFly, speedIsGrow));
	}

	private IEnumerator FlyToObject(ITrindun trindun, Transform objectToFly, bool speedIsGrow)
	{
		_objectTofly = objectToFly;
		_trindunAttackType = trindun.TrindunAttackType;
		_expRadius = 2f;
		bool speedIsGroow = speedIsGrow;
		int speed = 1;
		float SpeedBostModificator = 20f;
		Vector2 flyingObjV2 = new Vector2(base.transform.position.x, base.transform.position.y);
		Vector2 objectToFlyV2 = new Vector2(_objectTofly.position.x, _objectTofly.position.y);
		float distance = Vector2.Distance(flyingObjV2, objectToFlyV2);
		float bulletSpeed = 25f;
		// Distance is re-measured each frame, so the projectile follows a moving target.
		while (distance > 1f)
		{
			if (!_objectTofly || !_objectTofly.GetComponent<UnitControl>().IsAlive)
			{
				UnityEngine.Object.Destroy(base.gameObject);
				yield break;
			}
			flyingObjV2 = new Vector2(base.transform.position.x, base.transform.position.y);
			objectToFlyV2 = new Vector2(_objectTofly.position.x, _objectTofly.position.y);
			distance = Vector2.Distance(flyingObjV2, objectToFlyV2);
			Vector2 directionNormalizaited = (objectToFlyV2 - flyingObjV2).normalized;
			if (speedIsGroow)
			{
				// The speed value counts frames from 1, giving speed² / 20. Frame 10 moves at 5
				// units per second and frame 20 at 20. Without growth the speed stays at 25.
				bulletSpeed = Mathf.Pow(speed, 2f) / SpeedBostModificator;
			}
			base.transform.LookAt(_objectTofly);
			base.transform.position += new Vector3(directionNormalizaited.x, directionNormalizaited.y) * bulletSpeed * Time.deltaTime;
			speed++;
			yield return new WaitForEndOfFrame();
		}
		if (!_objectTofly || !_objectTofly.GetComponent<UnitControl>().IsAlive)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			yield break;
		}
		// The hit point is the target position sampled on the last frame.
		OnHitObject(objectToFlyV2);
	}

	private void OnHitObject(Vector2 hitPosition)
	{
		if (_trindunAttackType == TrindunAttackType.Shooter)
		{
			_objectTofly.GetComponent<UnitControl>().UnitClicked();
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			// Attack types other than Shooter and HeavyShooter return without effect.
			if (_trindunAttackType != TrindunAttackType.HeavyShooter)
			{
				return;
			}

			// Needs child 0 as the flying visual and child 1 as the explosion, which has a
			// tk2dSpriteAnimator.
			base.transform.GetChild(0).gameObject.SetActive(false);
			GameObject explosive = base.transform.GetChild(1).gameObject;
			explosive.transform.eulerAngles = Vector3.zero;
			explosive.SetActive(true);
			explosive.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
			{
				explosive.SetActive(false);
			};
			SoundManager.PlaySFX("Bomb", false, 0f, float.MaxValue, float.MaxValue);
			// Within a radius of 2, every non-civilian unit with phy2d is pushed, and
			// ExplodingUnits are also clicked.
			Collider2D[] colliders = Physics2D.OverlapCircleAll(hitPosition, _expRadius);
			foreach (Collider2D hit in colliders)
			{
				UnitControl unit = hit.GetComponent<UnitControl>();
				if (unit && !unit.EnemyType.Equals(EnemyType.Civilian))
				{
					phy2d phy = unit.GetComponent<phy2d>();
					if (phy)
					{
						phy.try_explosion(hitPosition, _expRadius);
					}
					if (unit.EnemyType.Equals(EnemyType.ExplodingUnits))
					{
						unit.UnitClicked();
					}
				}
			}
			// The 2 s delay leaves time for the explosion to play.
			UnityEngine.Object.Destroy(base.gameObject, 2f);
		}
	}
}
