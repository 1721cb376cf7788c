/*
 * Displays a health bar. Initialization sets the maximum and the colors, TakeDamage reveals the
 * bar and tweens its fill toward the new ratio, and a delayed coroutine hides it again. HideDelay
 * holds the one pending hide, and each new hit or hide request cancels it first.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class HealsBar : MonoBehaviour
{
    [SerializeField]
    private tk2dUIProgressBar _progressbar;
    [SerializeField]
    private tk2dSlicedSprite _backbroound;
    [SerializeField]
    private tk2dSlicedSprite _healsSprite;

    /// <summary>
    /// _heals is the maximum set at initialization and the divisor for the fill ratio;
    /// _currentHeals falls with each hit.
    /// </summary>
    private int _heals;
    private int _currentHeals;
    private Coroutine HideDelay;
    
    public void Initialization(Vector3 position, int maxHeals, Color32 backgroundColor, Color32 healsColor)
    {
        _progressbar.transform.position = position;
        _heals = maxHeals;
        _currentHeals = _heals;
        _backbroound.color = backgroundColor;
        _healsSprite.color = healsColor;
    }

    public void Initialization(Vector3 position, int maxHeals)
    {
        Initialization(position, maxHeals, _backbroound.color, _healsSprite.color);
    }
    public void Initialization(int maxHeals)
    {
        Initialization(transform.position, maxHeals, _backbroound.color, _healsSprite.color);
    }


    public void TakeDamage(int Damage)
    {
        if(!_progressbar.gameObject.activeInHierarchy)
        {
            _progressbar.gameObject.SetActive(true);
        }
        if(HideDelay!=null)
        {
            StopCoroutine(HideDelay);
            HideDelay = null;
        }
        _currentHeals = _currentHeals - Damage;
        // Example: with maxHeals 100, a hit of 30 leaves 70 and a target fill of 0.7.
        float progress = (float)_currentHeals / _heals;
        DOTween.To(()=> _progressbar.Value, x=> _progressbar.Value = x, progress, 0.2f).OnComplete(()=>
        {
            // Only a fill that reaches exactly zero hides the health sprite and schedules the bar
            // to hide 0.1 seconds later.
            if (_progressbar.Value == 0)
            {
                _healsSprite.gameObject.SetActive(false);
                HideHeals(0.1f);
            }
        });
    }
    private void Update()
    {
        if (gameObject.activeSelf)
        {
            // Keeps the x and y rotation but forces z to 0 every frame, so the bar stays level.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        }
    }


    public void HideHeals(float delay = 1f)
    {
        if (HideDelay != null)
        {
            StopCoroutine(HideDelay);
            HideDelay = null;
        }
        // StartCoroutine needs an active object, so an inactive bar gets no hide scheduled.
        if (gameObject.activeInHierarchy)
        {
            HideDelay = StartCoroutine(HideHealsBar(delay));
        }
    }

    IEnumerator HideHealsBar(float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        _progressbar.gameObject.SetActive(false);
        HideDelay = null;
    }
}
