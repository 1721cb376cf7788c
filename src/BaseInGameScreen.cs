/*
 * Declares the open, close and show-animation contract that in-game screen components implement.
 */
using UnityEngine.UI;

public abstract class BaseInGameScreen : UnityEngine.MonoBehaviour, ICloseWindow
{
    public abstract void Open();

    public abstract void Close();

    protected abstract void ShowAnim();
}
