using UnityEngine;

/// <summary>
/// Defines one internal method that builds a popup from a PopupBuilder.
/// </summary>
internal interface IPopupController
{
    void ConstructPopup(PopupBuilder builder);
}
