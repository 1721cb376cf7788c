/*
 * Describes a group of copters for a wave. It holds how many copters there are, a Vector2 range
 * for units per copter, a range for spawn delay, and the airborne unit types with matching weights
 * to choose among. The caller can supply the arrays, or the three-argument constructor can fill
 * them from saved tutorial flags, giving every unlocked type the same weight. The range properties
 * draw a new random value on each read.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Copters
{
	private int _count;
	public Vector2 _unitsInCopter;
	public Vector2 _unitsSpawnDelay;
	private AirbornUnits[] _unitsToSpawn;
	private float[] _unitsToSpawnWeight;

	private bool _isSimpleSpawnUnits;

	public Copters(int Count, Vector2 UnitsInCopter, Vector2 UnitsSpawnDelay, AirbornUnits[] UnitsToSpawn, float[] UnitsToSpawnWeight)
	{
		_count = Count;
		_unitsInCopter = UnitsInCopter;
		_unitsSpawnDelay = UnitsSpawnDelay;
		_unitsToSpawn = UnitsToSpawn;
		_unitsToSpawnWeight = UnitsToSpawnWeight;
	}

    /// <summary>
    /// Builds the unit list from the tutorials marked as done. If none are done, both arrays are
    /// empty, not null.
    /// </summary>
    public Copters(int Count, Vector2 UnitsInCopter, Vector2 UnitsSpawnDelay)
    {
        _count = Count;
        _unitsInCopter = UnitsInCopter;
        _unitsSpawnDelay = UnitsSpawnDelay;
        _isSimpleSpawnUnits = true;
        FillArrays();
    }

    public int Count
	{
		get { return _count;  }
		set { _count = value; }
	}

	/// <summary>
	/// Each read draws a new random value; the cast truncates the float draw, so y is hardly ever
	/// reached, e.g. (2,4) gives 2 or 3.
	/// </summary>
	public int UnitsInCopter
	{
		get { return (int)Random.Range(_unitsInCopter.x, _unitsInCopter.y); }
	}

	/// <summary>
	/// Uses Unity's float Random.Range, where both ends are included, so (0.5,1.5) can return any
	/// value from 0.5 to 1.5.
	/// </summary>
	public float UnitsSpawnDelay
	{
		get { return Random.Range(_unitsSpawnDelay.x, _unitsSpawnDelay.y); }
	}

	public AirbornUnits[] UnitsToSpawn
	{
		get { return _unitsToSpawn; }       
	}

	public float[] UnitsToSpawnWeight
	{
		get { return _unitsToSpawnWeight; }
	}

    private void FillArrays()
    {
        List<float> weights = new List<float>();
        List<AirbornUnits> units  = CheckOpenToSpawnUnits();
        _unitsToSpawn = units.ToArray();
        for (int i = 0; i < units.Count; i++)
        {
            // Every unlocked type gets the same weight of 5, so the weight array always has the
            // same length as the unit array.
            weights.Add(5f);
        }
        _unitsToSpawnWeight = weights.ToArray();
    }

    private List<AirbornUnits> CheckOpenToSpawnUnits()
    {
        AirbornUnits[] unnits = new AirbornUnits[] { AirbornUnits.Swordsman, AirbornUnits.TntMan, AirbornUnits.Pistoler, AirbornUnits.Rifleman };
        List<AirbornUnits> result = new List<AirbornUnits>();
        foreach (AirbornUnits item in unnits)
        {
            // A type counts only when the key made of its name plus "Tutorial" exists in
            // ObscuredPrefs and holds true, for example "TntManTutorial".
            if (ObscuredPrefs.HasKey(item.ToString()+"Tutorial") && ObscuredPrefs.GetBool(item.ToString() + "Tutorial"))
            {
                result.Add(item);
            }
        }
        return result;
    }
}
