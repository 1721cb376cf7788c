using UnityEngine;

/// <summary>
/// Defines a single parameterless Close method for closable windows.
/// </summary>
public interface ICloseWindow
{
    void Close();
}
