using UnityEngine;

/// <summary>
/// Defines one parameterless OnDestraction callback for implementers to handle.
/// </summary>
public interface IDestroy
{
    void OnDestraction();
}
