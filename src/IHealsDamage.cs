using UnityEngine;

/// <summary>
/// Defines one method that takes an int damage amount when a unit is clicked.
/// </summary>
public interface IHealsDamage
{
    void UnitClicked(int damage);
}
