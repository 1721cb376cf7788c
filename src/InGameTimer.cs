/*
 * Counts whole seconds up or down by starting a new one-second coroutine on each tick. The value
 * is kept in Timer, and every change is written to an optional text mesh. The numerator field
 * always holds the most recent tick, so StopTimer can stop it. Call an Init overload first to set
 * the start value and the target text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class InGameTimer : MonoBehaviour
{
    float _time = 0;
    const int SECONDS_IN_MINUTE = 60;
    IEnumerator numerator;

    public tk2dTextMesh ChangedText { get; set; }
    /// <summary>
    /// The text receives the raw float value, not the minutes:seconds form.
    /// </summary>
    public float Timer { get { return _time; } set { _time = value;
        if (ChangedText != null)
        {
            ChangedText.text = _time.ToString();
                Debug.Log("NOW SET NEW VALUE");
        } } }

    /// <summary>
    /// For example, Timer 125.7 truncates to 125, which gives 2 minutes and 5 seconds and the
    /// string "2:5". Seconds are not zero-padded.
    /// </summary>
    string ConvertToTimerView()
    {
        int overallSeconds = (int)Timer;
        int minutes = overallSeconds / SECONDS_IN_MINUTE;
        int seconds = overallSeconds - (SECONDS_IN_MINUTE * minutes);

        return string.Format("{0}:{1}", minutes, seconds);
    }

    /// <summary>
    /// Resets only the value; any previously set ChangedText stays attached.
    /// </summary>
    public void Init()
    {
        _time = 0f;
    }
    public void Init(tk2dTextMesh changedText)
    {
        _time = 0f;
        ChangedText = changedText;
    }

    public void Init(float time, tk2dTextMesh changedText)
    {
        _time = time;
        ChangedText = changedText;
    }

    public void StartTimer(Action onComplete)
    {
        numerator = TimerTickToZero(onComplete);
        StartCoroutine(numerator);
    }

    public void StartTimer()
    {
        numerator = TimerTickToInfinity();
        StartCoroutine(numerator);
    }

    /// <summary>
    /// Starting from 3, onComplete fires after the third second, when Timer reaches 0. A start
    /// value of 0 or less completes after the first tick.
    /// </summary>
    public IEnumerator TimerTickToZero(Action onComplete)
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("TIMER DECREMENT");
        Timer--;
        if (Timer <= 0)
        {
            onComplete();
            StopTimer();
        }
        else
        {
            numerator = TimerTickToZero(onComplete);
            StartCoroutine(numerator);
        }
    }

    private IEnumerator TimerTickToInfinity()
    {
        Debug.Log("SECON TICK");
        yield return new WaitForSeconds(1f);
        Timer++;
        numerator = TimerTickToInfinity();
        StartCoroutine(numerator);
    }

    public void StopTimer()
    {
        StopCoroutine(numerator);
    }
}
