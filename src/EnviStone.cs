/*
 * Describes one stone: placement, prefab or sprite with its collection name, and an array of 2D
 * path points.
 */
using UnityEngine;


public class EnviStone 
{
    public Vector3  startPos { get; set; }
    public Quaternion rotation { get; set; }
    public Vector3 scale { get; set; }
    public string PrefabName { get; set; }
    public string sprite { get; set; }
    public string collectionName { get; set; }

    public Vector2[] ColliderPath { get; set; }
    public EnviStone()
    {}
}
