/*
 * Abstract popup builder: subclasses must return the popup they assemble, and every Add step is an
 * empty virtual, so a subclass overrides only the parts it fills in while callers can invoke any
 * step.
 */
using System;
using UnityEngine;
public abstract class PopupBuilder
{
    public abstract IPopup GetPopup();

    public virtual void HeadlineAdd(TextData textData)
    {
    }

    public virtual void MainImageSprAdd(SpriteDate spriteDate)
    {
    }


    public virtual void MessageTextAdd(TextData textData)
    {

    }

    public virtual void OkButtonAdd(tk2dUIItem button, Action onClickAction)
    {

    }

    public virtual void CancelButtonAdd(tk2dUIItem button, Action onClickAction)
    {
    }

    public virtual void DarkBackGroundSprAdd(SpriteDate spriteDate)
    {

    }

    public virtual void BackGroundSprAdd(SpriteDate spriteDate)
    {

    }

    public virtual void TipTellerSprAdd(SpriteDate spriteDate)
    {
    }

    public virtual void TipObecjtAdd(GameObject gameObject)
    {
    }
}
