using UnityEngine;

/// <summary>
/// Defines a pair of methods that put an implementer into and out of a frozen state.
/// </summary>
public interface IFreez
{
    void Freez();

    void UnFreez();
}
