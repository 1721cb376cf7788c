using UnityEngine;

/// <summary>
/// Describes a popup built from tk2d parts: headline and message text, main and background sprites,
/// OK and Cancel items, plus Show and Close.
/// </summary>
public interface IPopup
{
    tk2dTextMesh Headline { get; set; }

    tk2dSprite MainImageSpr { get; set; }

    tk2dTextMesh MessageText { get; set; }

    tk2dUIItem OkButton { get; set; }

    tk2dUIItem CancelButton { get; set; }
    
    tk2dSprite DarkBackGroundSpr { get; set; }

    tk2dSprite BackGroundSpr { get; set; }

    void Show();

    void Close();

}
