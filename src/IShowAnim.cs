using UnityEngine;

/// <summary>
/// Defines a single parameterless ShowAnim method for implementers.
/// </summary>
public interface IShowAnim
{
    void ShowAnim();
}
