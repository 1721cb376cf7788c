/*
 * Serializable pairing of a tk2d collection and sprite name with its target sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteDate
{
    public tk2dSpriteCollectionData UnitCollectionName;
    public string UnitSpriteName;

    public tk2dSprite Sprite;
}
