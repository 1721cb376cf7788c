using UnityEngine;

/// <summary>
/// Defines the command contract as one parameterless Execute method.
/// </summary>
public interface ICommand
{
    void Execute();
}
