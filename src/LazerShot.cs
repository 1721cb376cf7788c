/*
 * Moves a projectile in a straight world-space line at a fixed speed. When it touches a collider
 * tagged GoopaloBody, it damages the hero with a small knock-back away from the shot's side and
 * hides itself. InitMove must be called to activate it; it starts the movement coroutine and a
 * three-second lifetime. OnComplete is invoked on a hit, on timeout or through OnDestraction.
 */
using UnityEngine;
using System.Collections;

public class LazerShot : MonoBehaviour, IDestroy
{
    GameController _gameController;
    Vector3 _normalizedDirection;
    float _speed;
    Coroutine MoveCorutine;
    Coroutine DisableAfterTimeCorutine;
    int _damage;
    System.Action OnComplete;

    public void InitMove(GameController gameController, Vector3 position, Vector3 rotation, Vector3 normalizedDirection, float speed, int damage, System.Action OnComplete = null)
    {
        _gameController = gameController;
        _normalizedDirection = normalizedDirection;
        _speed = speed;
        transform.position = position;
        _damage = damage;
        transform.eulerAngles = rotation;
        gameObject.SetActive(true);
        MoveCorutine = StartCoroutine(Move());
        // Assigning OnComplete after StartCoroutine works because neither coroutine reads it
        // before its first yield.
        this.OnComplete = OnComplete;
        DisableAfterTimeCorutine = StartCoroutine(DisableAfterTime());
    }

    public void OnDestraction()
    {
        if(OnComplete != null){
            OnComplete();
        }
    }

    /// <summary>
    /// After three seconds movement stops, but the object stays active unless the OnComplete
    /// receiver hides it.
    /// </summary>
    IEnumerator DisableAfterTime()
    {
        yield return new WaitForSeconds(3);
        StopCoroutine(MoveCorutine);
        if(OnComplete != null){
            OnComplete();
        }
    }

    IEnumerator Move()
    {
        while (true)
        {

            transform.Translate(_normalizedDirection * _speed * Time.deltaTime, Space.World);
            yield return null;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("GoopaloBody"))
        {
            StopCoroutine(MoveCorutine);
            StopCoroutine(DisableAfterTimeCorutine);
            HitReactionType reaction;
            // A hero to the right of the shot gets UpperLeftSmall; equal or smaller x gets
            // UpperRightSmall.
            if (_gameController.goopController.transform.position.x > transform.position.x)
            {
                reaction = HitReactionType.UpperLeftSmall;
            }
            else
            {
                reaction = HitReactionType.UpperRightSmall;
            }
            _gameController.GoopGetDamage(_damage, reaction, false);
            if(OnComplete != null)
            {
                OnComplete();
            }
            gameObject.SetActive(false);
        }
    }
}
