/*
 * Pairs a scene container object with a float speed multiplier.
 */
using UnityEngine;

[System.Serializable]
public class ParalaxCountainer {
    public float SpeedMultiplier;
    public GameObject Countainer;
}
