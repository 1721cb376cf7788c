/*
 * Abstract serializable bundle of the button, sprite, texts and callback a popup uses.
 */
using System;
using UnityEngine;
[Serializable]
public abstract class APopupData
{
 public tk2dUIItem OkButton;
 public SpriteDate MainPopupSprite;
 
 public TextData HeadlineText;
 public TextData MessageText;

 public Action OnOkButtonDown;
}
