/*
 * Bundles a booster with the text meshes, sprites, colors and objects that display its unlock
 * state.
 */
using UnityEngine;

/// <summary>
/// Marks the class so Unity can serialize its public fields inline wherever an instance is held.
/// </summary>
[System.Serializable]
public class BoosterUnlockComponents
{
    public Booster Booster;
    public tk2dTextMesh BoosterNameText;
    public tk2dSprite BackGroundDSprite;
    public Color SpriteColor;
    public tk2dSprite IconSprite;
    public Color IconColor;
    public BoosterButton Button;
    public GameObject UnlockButton;
    public tk2dTextMesh UnlockText;
    public tk2dTextMesh Counter;
    public GameObject UnlockInfo;
    public GameObject Lock;
}
