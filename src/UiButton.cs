using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the four booster buttons on the in-game canvas. UIManager switches it on after a
/// cooldown and off while its booster runs; Hided is set while something on the field covers it.
/// </summary>
public class UiButton : MonoBehaviour
{
    /// <summary>
    /// The corner of the screen the button stands in, as laid out in the scene.
    /// </summary>
    public ButtonPosition position;

    [SerializeField] private Button _button;
    [SerializeField] private tk2dTextMesh _countText;

    [HideInInspector]
    public bool Hided;

    private Coroutine _cooldown;

    public bool IsOn
    {
        get { return _button.interactable; }
    }

    /// <summary>
    /// Switches the button on after delay seconds of game time; a covered button stays off.
    /// </summary>
    public void On(float delay)
    {
        StopCooldown();
        if (delay <= 0f || !gameObject.activeInHierarchy)
        {
            _button.interactable = !Hided;
            return;
        }
        _cooldown = StartCoroutine(Cooldown(delay));
    }

    public void Off()
    {
        StopCooldown();
        _button.interactable = false;
    }

    public void SetCount(uint count)
    {
        _countText.text = count.ToString();
    }

    private IEnumerator Cooldown(float delay)
    {
        yield return new WaitForSeconds(delay);
        _cooldown = null;
        _button.interactable = !Hided;
    }

    private void StopCooldown()
    {
        if (_cooldown != null)
        {
            StopCoroutine(_cooldown);
            _cooldown = null;
        }
    }
}
