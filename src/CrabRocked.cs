/*
 * Flies a rocket launched by Crab upward, waits, then drops it onto a target marker and explodes.
 * Init starts FlyTo upward; on arrival, WaitBeforFall counts the delay, moves the rocket over the
 * marker's X, flips the sprite and starts FlyTo downward, which ends in Exploude. The static
 * GameController freeze events pause both the movement and the looping sound. After the explosion
 * the object deactivates with its scale restored, so Crab's queue can launch it again.
 */
using DG.Tweening;
using Rnd = System.Random;
using UnityEngine;
using System;
using System.Collections;

public class CrabRocked : MonoBehaviour, IDestroy, IFreez
{
    private GameController _gameController;
    private int _damage;
    private Transform _hitPosition;
    private float _delayBeforeFall;
    private tk2dSprite _sprite;
    private Vector3 _startScale;
    /// <summary>
    /// The goop takes damage only when it is within 4 units of the blast point.
    /// </summary>
    private const float _exploadRadius = 4;
    private const float _speedMultiplier = 20;
    private const float _fallSpeedMultiplier = 50;
    /// <summary>
    /// Used both as the rise height and as the rise speed.
    /// </summary>
    private const float _flyUpToPosition = 20;

    private AudioSource _audioSource;
    public void Init(GameController gameController, int damage, Transform hitPosition, float fallDelay)
    {
        _gameController = gameController;
        GameController.Frezable += Freez;
        GameController.UnFrezable += UnFreez;
        _damage = damage;
        _hitPosition = hitPosition;
        _delayBeforeFall = fallDelay;
        _sprite = GetComponent<tk2dSprite>();
        _startScale = _sprite.scale;
        _audioSource = SoundManager.PlaySFXLoop(gameObject, SoundManager.LoadFromGroup("CrabRockedStart"), true);
        StartCoroutine(FlyTo(Vector2.up, new Vector2(transform.position.x, transform.position.y + _flyUpToPosition), _flyUpToPosition, () =>
        {
            StartCoroutine(WaitBeforFall());
        }));
    }
    /// <summary>
    /// Moves one step per fixed update and restarts itself until it is within 3 units of the
    /// position, so the rocket stops short: rising toward a point 20 units up, it finishes once it
    /// has passed 17.
    /// </summary>
    private IEnumerator FlyTo(Vector2 direction, Vector2 position, float speed, Action OnComplete)
    {
        var distance = Vector2.Distance(transform.position, position);
        if (distance < 3)
        {
            OnComplete();
            yield break;
        }
        transform.Translate(direction * speed * Time.deltaTime);
        if (_isFreez)
        {
            yield return new WaitWhile(() => _isFreez);
        }
        yield return new WaitForFixedUpdate();
        StartCoroutine(FlyTo(direction, position, speed, OnComplete));
    }
    /// <summary>
    /// The timer advances only on frames that are not frozen, so a freeze stretches the wait rather
    /// than shortening it.
    /// </summary>
    private IEnumerator WaitBeforFall()
    {
        _audioSource.Stop();
        var partsCount = 100.0f;
        var partOfDelay = _delayBeforeFall / partsCount;

        var currentTime = 0.0f;
        Debug.Log("Time before cor: " + Time.time);
        while (currentTime < _delayBeforeFall)
        {
            if (_isFreez)
            {
                yield return new WaitWhile(() => _isFreez);
            }

            currentTime += Time.deltaTime;
            
            yield return null;
        }
        Debug.Log("Time after cor: " + Time.time);
        _audioSource = SoundManager.PlaySFXLoop(gameObject, SoundManager.LoadFromGroup("CrabRockedFall"), true);
        transform.position = new Vector3(_hitPosition.position.x, transform.position.y, transform.position.z);
        // Negating the Y scale points the sprite downward; Exploude later restores _startScale.
        _sprite.scale = new Vector3(_sprite.scale.x, _sprite.scale.y * -1, _sprite.scale.z);
        StartCoroutine(FlyTo(Vector2.down, _hitPosition.position, _fallSpeedMultiplier, Exploude));
    }

    /// <summary>
    /// Hides the rocket by setting its scale to zero, hides its marker and plays the child
    /// explosion. The goop is damaged when close enough, with the hit reaction chosen by which side
    /// of it the rocket landed on.
    /// </summary>
    private void Exploude()
    {
        var target = GameObject.FindGameObjectWithTag("GoopaloBodyCenter");
        _sprite.scale = Vector3.zero;
        _audioSource.Stop();

        _hitPosition.gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
        var anim = transform.GetChild(0).GetComponent<tk2dSpriteAnimator>();
        anim.Play("explosion_02");
        SoundManager.PlaySFX("Bomb");
        anim.AnimationCompleted = (a, b) =>
        {
            anim.AnimationCompleted = null;
            _sprite.scale = _startScale;
            _audioSource.Stop();
            anim.gameObject.SetActive(false);
            gameObject.SetActive(false);
        };

        var distance = Vector2.Distance(transform.position, target.transform.position);
        if (distance < _exploadRadius)
        {
            _gameController.GoopGetDamage(_damage, transform.position.x < target.transform.position.x? HitReactionType.AlwaysLeft : HitReactionType.AlwaysRight);
        }
    }

    /// <summary>
    /// Detaches from the static freeze events, so a destroyed rocket is no longer called.
    /// </summary>
    void OnDestroy()
    {
        GameController.Frezable -= Freez;
        GameController.UnFrezable -= UnFreez;
    }


    public void OnDestraction()
    {
        Debug.Log("Tried destroy roscked");
    
    }
    #region Freezing

    bool _isFreez;

    /// <summary>
    /// Sets the flag that both coroutines wait on and pauses the current loop sound.
    /// </summary>
    public void Freez()
    {
        _isFreez = true;
        if (_audioSource)
        {
            _audioSource.Pause();
        }
    }
    public void UnFreez()
    {
        _isFreez = false;
        if (_audioSource)
        {
            _audioSource.UnPause();
        }
    }
    #endregion
}
