/*
 * Builder that fills one TutorialPopup from a PopupData entry: text steps assign the text mesh and
 * apply localization by the given id, sprite steps set the sprite on the referenced tk2d sprite,
 * and extra steps place, scale and optionally animate the main image. OK handlers are tracked in a
 * static table keyed by button and shared by every builder, so a button reused by successive
 * tutorial popups keeps only the newest handler. PopupId is fixed at construction and is what the
 * controller uses to pick the data entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialPopupBuilder : PopupBuilder
{
    private readonly TutorialPopup popup;

    /// <summary>
    /// Static so that a later builder can unhook the handler an earlier builder attached to the
    /// same scene button.
    /// </summary>
    private static readonly Dictionary<tk2dUIItem, Action> okHandlers = new Dictionary<tk2dUIItem, Action>();

    public TutorialPopupBuilder(int popupId)
    {
        PopupId = popupId;
        popup = new TutorialPopup();
    }

    public static Vector3 PositionZero
    {
        get { return new Vector3(0f, 0.8f, -0.01f); }
    }

    public int PopupId { get; private set; }

    public override IPopup GetPopup()
    {
        return popup;
    }

    public override void HeadlineAdd(TextData textData)
    {
        popup.Headline = textData.textMesh;
        // The id is set before ApplyLocalization so the text resolves for this entry rather than
        // the changer's previous id.
        textData.LocalizationTextChanger.id = textData.Id;
        textData.LocalizationTextChanger.ApplyLocalization();
    }

    public override void MainImageSprAdd(SpriteDate spriteDate)
    {
        spriteDate.Sprite.SetSprite(spriteDate.UnitCollectionName, spriteDate.UnitSpriteName);
    }

    public override void MessageTextAdd(TextData textData)
    {
        popup.MessageText = textData.textMesh;
        textData.LocalizationTextChanger.id = textData.Id;
        textData.LocalizationTextChanger.ApplyLocalization();
    }

    public override void OkButtonAdd(tk2dUIItem button, Action onClickAction)
    {
        // The handler added here earlier to the same button is removed first, so a button reused
        // across popups runs only the latest one.
        Action previous;
        if (okHandlers.TryGetValue(button, out previous))
        {
            button.OnClick -= previous;
        }
        button.OnClick += onClickAction;
        okHandlers[button] = onClickAction;
    }

    public override void CancelButtonAdd(tk2dUIItem button, Action onClickAction)
    {
        // No earlier handler is removed here, so each call adds one more subscriber to the button.
        button.OnClick += onClickAction;
    }

    public override void DarkBackGroundSprAdd(SpriteDate spriteDate)
    {
        spriteDate.Sprite.SetSprite(spriteDate.UnitCollectionName, spriteDate.UnitSpriteName);
    }

    public override void BackGroundSprAdd(SpriteDate spriteDate)
    {
        spriteDate.Sprite.SetSprite(spriteDate.UnitCollectionName, spriteDate.UnitSpriteName);
    }

    public override void TipTellerSprAdd(SpriteDate spriteDate)
    {
        spriteDate.Sprite.SetSprite(spriteDate.UnitCollectionName, spriteDate.UnitSpriteName);
    }

    public override void TipObecjtAdd(GameObject gameObject)
    {
        popup.TipObject = gameObject;
    }

    public void ImageScaleAdd(PopupData popupData)
    {
        // Scale comes straight from the data entry and replaces whatever scale the sprite had.
        popupData.MainPopupSprite.Sprite.scale = popupData.Scale;
    }

    public void ImagePositionAdd(PopupData popupData)
    {
       popupData.MainPopupSprite.Sprite.transform.localPosition = popupData.Position;
    }

    /// <summary>
    /// The library is assigned before Play so the clip name is looked up in the given animation.
    /// </summary>
    public void AnimImage(tk2dUISpriteAnimator Animator, tk2dSpriteAnimation Tk2dSpriteAnimation, string ClipName)
    {
     Animator.Library = Tk2dSpriteAnimation;
     Animator.Play(ClipName);
    }
}
