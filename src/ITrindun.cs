using UnityEngine;

/// <summary>
/// Exposes a settable punched flag, an attack type and a punch attack on a UnitControl.
/// </summary>
public interface ITrindun
{
    bool IsPunched { get; set; }

    TrindunAttackType TrindunAttackType { get; }

    void PunchAttack(UnitControl enemy, bool NeedRotate);

}
