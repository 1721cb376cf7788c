/*
 * Abstract IPopup holding settable references to the tk2d text, sprite and button parts of a
 * popup; the default Show stops game time by zeroing timeScale and Close sets it back to 1.
 */
using UnityEngine;
public abstract class Popup : IPopup
{
    public tk2dTextMesh Headline
    {
        get; set;
    }

    public tk2dSprite MainImageSpr
    {
        get; set;
    }

    public tk2dTextMesh MessageText
    {
        get; set;
    }

    public tk2dUIItem OkButton
    {
        get; set;
    }

    public tk2dUIItem CancelButton
    {
        get; set;
    }

    public tk2dSprite DarkBackGroundSpr
    {
        get; set;
    }

    public tk2dSprite BackGroundSpr
    {
        get; set;
    }


    public virtual void Show()
    {
        Time.timeScale = 0;
    }

    public virtual void Close()
    {
        Time.timeScale = 1;
    }

}
