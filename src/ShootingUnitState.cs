using UnityEngine;

/// <summary>
/// Enumerates eight shooting unit states: moving to two positions, attacking, and moving home,
/// between positions or to the end.
/// </summary>
public enum ShootingUnitState
{
    MoveToFirstPosition,
    MoveToSecondPosition,
    Attack,
    MoveHomeFromFirstPosition,
    MoveFromFirstToSecondPosition,
    MoveHomeFromSecondPosition,
    MoveToEndFromFirstPosition,
    MoveToEndFromSecondPosition,
}
