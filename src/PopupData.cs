/*
 * Holds serializable settings for one popup: its object, sprite assets, optional animator clip,
 * and scale and position defaults.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class PopupData : APopupData
{
    public GameObject Popup;
    public SpriteDate DarkSprite;
    public SpriteDate TipTellerSprite;
    public SpriteDate BackGroundSprite;
    public bool HaveClip;
    public tk2dUISpriteAnimator UISpriteAnimator;
    public tk2dSpriteAnimation SpriteAnimation;
    public string SpriteClip;
    /// <summary>
    /// Starts at 1 on every axis unless assigned.
    /// </summary>
    public Vector3 Scale = Vector3.one;
    public Vector3 Position = TutorialPopupBuilder.PositionZero;
}
