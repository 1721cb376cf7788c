/*
 * Enumerates four button corners as the left and right sides crossed with up and down.
 */
using UnityEngine;

public enum ButtonPosition
{
    LeftUp,
    LeftDown,
    RightUp,
    RightDown
}
