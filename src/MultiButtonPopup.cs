/*
 * A popup variant with a list of action buttons; Show freezes game time and Close restores it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiButtonPopup : Popup
{
    public List<tk2dUIItem> ActionButton { get; set; }

    public override void Show()
    {
        Time.timeScale = 0;
    }

    public override void Close()
    {
        Time.timeScale = 1;
    }
}
