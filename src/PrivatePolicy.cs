/*
 * Calls the menu controller with five seconds, plays a click sound, then opens a fixed external
 * web page.
 */
using UnityEngine;

public class PrivatePolicy : MonoBehaviour
{
    [SerializeField]
    private MenuController _menucontroller;

    private void OpenLink()
    {
        _menucontroller.DelayBeforFirstClick(5f);
        SoundManager.PlaySFX("ButtonClick");
        Application.OpenURL("https://docs.example/document/privacy-policy/edit?usp=sharing");
    }
}
