using UnityEngine;

/// <summary>
/// While enabled, pulses the colour of the text mesh on the same object between the text's own
/// colour and pulseColor, once per period; disabling puts the text's own colour back. The offer
/// timers switch it on when little time is left.
/// </summary>
public class PulsingTextColor : MonoBehaviour
{
    [SerializeField]
    private Color _pulseColor = Color.red;

    [SerializeField]
    private float _period = 1f;

    private tk2dTextMesh _text;
    private Color _baseColor;
    private float _time;

    private void OnEnable()
    {
        _text = GetComponent<tk2dTextMesh>();
        _baseColor = _text.color;
        _time = 0f;
    }

    private void Update()
    {
        _time += Time.deltaTime;
        // 0 at the start of each period, the full pulse colour halfway through.
        float t = (1f - Mathf.Cos(_time / _period * 2f * Mathf.PI)) / 2f;
        _text.color = Color.Lerp(_baseColor, _pulseColor, t);
    }

    private void OnDisable()
    {
        if (_text != null)
        {
            _text.color = _baseColor;
        }
    }
}
