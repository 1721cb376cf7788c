using System;
using UnityEngine;

/// <summary>
/// Base for the main menu's pages and windows, each of which supplies its own Open and show
/// animation. OpenMenu shows the page and runs Open; Close hides it, runs the callback OpenMenu was
/// given and tells the menu controller, which goes back a page when the closed one was current.
/// </summary>
public abstract class MenuPage : MonoBehaviour, ICloseWindow
{
    /// <summary>
    /// The scene's menu controller. The scene sets it; MenuController also sets it on its own pages.
    /// </summary>
    public MenuController menuController;

    private Action _onClose;

    /// <summary>
    /// onClose runs once, when this page is next closed; null for none.
    /// </summary>
    public void OpenMenu(Action onClose)
    {
        _onClose = onClose;
        gameObject.SetActive(true);
        Open();
    }

    protected abstract void Open();

    public virtual void Close()
    {
        gameObject.SetActive(false);
        Action onClose = _onClose;
        _onClose = null;
        if (onClose != null)
        {
            onClose();
        }
        if (menuController != null)
        {
            menuController.PageClosed(this);
        }
    }

    public abstract void ShowAnim();
}
