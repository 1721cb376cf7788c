using UnityEngine;

/// <summary>
/// Removes its object once its time is up: the default lifetime from when it is added, or the
/// time last given to DestroyAfter. Loose parts and effects that leave a unit carry it so they
/// do not pile up.
/// </summary>
public class DestroyByTime : MonoBehaviour
{
    [SerializeField] private float _lifeTime = 10f;

    private float _timeLeft;

    private void Awake()
    {
        _timeLeft = _lifeTime;
    }

    /// <summary>
    /// Restarts the countdown, so the object is removed the given seconds from now.
    /// </summary>
    public void DestroyAfter(float seconds)
    {
        _timeLeft = seconds;
    }

    private void Update()
    {
        // Scaled time, so the countdown stops while the game is paused.
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
