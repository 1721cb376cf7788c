/*
 * Plays a one-shot explosion. Play resets the children, starts the explosion animation and a
 * linear 180° spin of effect. The first animation event hides the explosion and flings each fire
 * outward with stars. When the spin completes, the whole object is hidden. Each Play subscribes
 * the event handler, and the handler removes itself.
 */
using UnityEngine;
using DG.Tweening;

public class NuclearEffect : MonoBehaviour
{
    public tk2dSpriteAnimator explosion;
    public Transform effect;
    public Transform fires;
    public ParticleSystem stars;

    void Init()
    {
        gameObject.SetActive(true);
        foreach(Transform item in fires)
        {
            item.localPosition = Vector3.zero;
        }
        fires.gameObject.SetActive(false);
        explosion.gameObject.SetActive(true);
        effect.gameObject.SetActive(true);

        explosion.Stop();
       
    }

    public void Play()
    {
        Init();
        // The tween is speed-based, so 200 means degrees per second and the 180° turn takes 0.9 s.
        effect.DOBlendableLocalRotateBy(new Vector3(0, 0, -180), 200, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetSpeedBased().OnComplete(RotateComplete);
        explosion.Play();
        explosion.AnimationEventTriggered += ExplosionComplete;

    }

    void FiresAnim()
    {
        fires.gameObject.SetActive(true);
        foreach(Transform fire in fires)
        {
            var target =  fire.localPosition + fire.right * 20;
            // Each fire moves 20 units along its right vector at 20 units per second, about one
            // second. A random delay of up to 0.05 s staggers the fires.
            fire.DOLocalMove(target, 20).SetSpeedBased().SetDelay(Random.Range(0,0.05f));
        }
        stars.Play();
    }

    void ExplosionComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame)
    {
        explosion.AnimationEventTriggered -= ExplosionComplete;
        explosion.gameObject.SetActive(false);

        FiresAnim();

    }

    void RotateComplete()
    {
        effect.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
