/*
 * Moves the bomb to the goop's bomb target at a constant speed, then explodes it. It damages the
 * nearer bottom corner of the goop if that corner is close enough, and destroys the bomb once the
 * explosion animation ends.
 */
using UnityEngine;
using DG.Tweening;

public class Bomb : MonoBehaviour
{
	public tk2dSpriteAnimator explosion;
	public tk2dSpriteAnimator bomb;

	float hitDistance = 5;

	public Bomb ()
	{
	}

#region Methods

	public void Shot(GameController gc, int damage, bool isLeft)
	{
		transform.DOMove (gc.bombTransform.position, 15).SetSpeedBased().SetEase (Ease.Linear).OnComplete (() => {
			explosion.gameObject.SetActive (true);
			bomb.gameObject.SetActive (false);

			explosion.Play();

			SoundManager.PlaySFX("Bomb");

			float distLeft = Vector2.Distance((Vector2)gc.goopController.BottomLeftPoint.position, (Vector2)transform.position);
			float distRight = Vector2.Distance((Vector2)gc.goopController.BottomRightPoint.position, (Vector2)transform.position);

			// Only the nearer corner can be hit. At distances 3 (left) and 4 (right) the left
			// corner takes damage. At 6 and 7 neither does.
			if(distLeft < distRight && distLeft <= hitDistance)
				gc.GoopGetDamage(damage, HitReactionType.BottomLeftBig, false);
			else if(distRight <= hitDistance)
				gc.GoopGetDamage(damage, HitReactionType.BottomRightBig, false);

			explosion.AnimationCompleted += (a, b) => {
				Destroy(this.gameObject);
			};
		});
	}

#endregion
}
