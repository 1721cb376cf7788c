/*
 * Serializable link between a localization id, a text mesh and its changer.
 */
using System;
[Serializable]
public class TextData
{
    public string Id;
    public tk2dTextMesh textMesh;
    public LocalizationTextChanger LocalizationTextChanger;
}
