/*
 * Describes a group of heavy copters for a wave: a count, a Vector2 range of units carried per
 * copter, and the airborne unit types with weights to pick from. The four-argument constructor
 * keeps the arrays it is given, as the wave copy constructors use it. The two-argument constructor
 * builds them from saved tutorial flags. Unlike Copters, it has no spawn-delay range.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeavyCopters
{
    private int _count;
    public Vector2 _unitsInCopter;
    private AirbornUnits[] _unitsToSpawn;
    private float[] _unitsToSpawnWeight;

    private bool _isSimpleSpawnUnits;

    public HeavyCopters(int Count, Vector2 UnitsInCopter, AirbornUnits[] UnitsToSpawn, float[] UnitsToSpawnWeight)
    {
        _count = Count;
        _unitsInCopter = UnitsInCopter;
        _unitsToSpawn = UnitsToSpawn;
        _unitsToSpawnWeight = UnitsToSpawnWeight;
    }

    /// <summary>
    /// Only types whose tutorial flag is saved as true are listed. If there are none, both arrays
    /// are empty.
    /// </summary>
    public HeavyCopters(int Count, Vector2 UnitsInCopter)
    {
        _count = Count;
        _unitsInCopter = UnitsInCopter;
        _isSimpleSpawnUnits = true;
        FillArrays();
    }

    public int Count
    {
        get { return _count; }
        set { _count = value; }
    }

    /// <summary>
    /// A new random count on every read; the cast truncates the float draw, so y is hardly ever
    /// reached: (1,3) gives 1 or 2.
    /// </summary>
    public int UnitsInCopter
    {
        get { return (int)Random.Range(_unitsInCopter.x, _unitsInCopter.y); }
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
        List<AirbornUnits> units = CheckOpenToSpawnUnits();
        _unitsToSpawn = units.ToArray();
        for (int i = 0; i < units.Count; i++)
        {
            // Each listed type gets the same weight of 5, which keeps both arrays the same length.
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
            // HasKey is checked before GetBool, so a type whose key was never saved is left out.
            // For example, with no "PistolerTutorial" key, Pistoler is not listed.
            if (ObscuredPrefs.HasKey(item.ToString() + "Tutorial") && ObscuredPrefs.GetBool(item.ToString() + "Tutorial"))
            {
                result.Add(item);
            }
        }
        return result;
    }
}
