using UnityEngine;

/// <summary>
/// A rock of the scenery, placed by SpawnEnvironment from the "Rock" prefab. It is no enemy: it
/// is never alive, so taps and swipes do not kill it and it counts for nothing, but the creature
/// can grab it and throw it into units like a dead body until its stone charges run out.
/// </summary>
public class Rock : UnitControl
{
    /// <summary>
    /// Throws a rock from a prefab that sets no charges can still make: each hit costs 2.
    /// </summary>
    private const int DefaultStoneModeCharge = 4;

    private void Awake()
    {
        Health = 0;
        IsAlive = false;
        // A heavy body: a thrown rock breaks any unit it hits, as hard technique does.
        EnemyType = EnemyType.HardTechnique;
        if (stoneModeCharge < 1)
        {
            stoneModeCharge = DefaultStoneModeCharge;
        }
    }

    /// <summary>
    /// A rock ignores being swiped; it only moves when thrown.
    /// </summary>
    public override void UnitSwiped(bool isSecondary = false)
    {
    }

    /// <summary>
    /// Grabbing starts the death sequence of a unit; a rock only gets a free body for the throw.
    /// It belongs to the scenery, so nothing of it is destroyed here.
    /// </summary>
    public override void start_death_sequence()
    {
        stop_movement();
        GetComponent<Rigidbody2D>().isKinematic = false;
    }

    /// <summary>
    /// A rock is not in the game's unit lists, so it is only removed.
    /// </summary>
    public override void OnDestraction()
    {
        Destroy(gameObject);
    }
}
