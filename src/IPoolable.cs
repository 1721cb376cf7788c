using System;

/// <summary>
/// Exposes one parameterless Action event, OnDestroyEvent, that callers can subscribe to.
/// </summary>
public interface IPoolable
{
    event Action OnDestroyEvent; 
}
