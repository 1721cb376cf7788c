using System;

/// <summary>
/// The states a unit can be in. Each unit holds one object per state and keeps the current one
/// as an IUnitState; a unit is in its awake state from the moment it is enabled.
/// </summary>
public static class Unit
{
    /// <summary>
    /// What every unit state is, so a unit can hold its current state in one field.
    /// </summary>
    public interface IUnitState
    {
    }

    /// <summary>
    /// The state a unit enters when it is enabled, before it has been given a path.
    /// </summary>
    [Serializable]
    public class AwakeState : IUnitState
    {
    }

    /// <summary>
    /// A unit standing where it is.
    /// </summary>
    [Serializable]
    public class DefaultState : IUnitState
    {
    }

    /// <summary>
    /// A unit walking its path.
    /// </summary>
    [Serializable]
    public class MoveState : IUnitState
    {
    }

    /// <summary>
    /// An airborne unit coming down on its parachute.
    /// </summary>
    [Serializable]
    public class FlightState : IUnitState
    {
    }

    /// <summary>
    /// An airborne unit shooting on its way down.
    /// </summary>
    [Serializable]
    public class FlightAttackState : IUnitState
    {
    }
}
