/*
 * Plain data holder describing one cloud sprite: its name, starting placement, tint and movement
 * speed.
 */
using UnityEngine;


public class EnviCloud 
{
    public string spriteName { get; set; }
    public Vector3 startPos { get; set; }
    public Vector3 scale { get; set; }
    public Quaternion rotation { get; set; }
    public Color color { get; set; }
    public float moveSpeed { get; set; }

    public EnviCloud()
    { }
}
