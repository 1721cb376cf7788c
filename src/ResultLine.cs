/*
 * Holds the UI of one result row: its name id, container, name text, two icons, a bonus text and a
 * score text.
 */
using UnityEngine;

[System.Serializable]
public class ResultLine
{
    public LineName LineName;
    public GameObject LineCounteiner;
    public tk2dTextMesh LineNameText;

    public tk2dSprite FirstIcon;
    public tk2dTextMesh BonusText;
    public tk2dTextMesh Score;
    public tk2dSprite SecondIcon;
}
