/*
 * Holds per-level foreground data: a sprite-based entry with tint and scale, plus two prefab-based
 * variants whose name, position and scale are public fields rather than properties.
 */
using UnityEngine;

public class EnviForeground
{
    public string spriteName { get; set; }
    public Color color { get; set; }
    public Vector3 startPos { get; set; }
    public Vector3 spriteScale { get; set; }

    public EnviForeground()
    { }
}

public class EnviForgroundSpace
{
    public string PrefabName;
    public Vector3 Position;
    public Vector3 Scale;
}

public class EnviForgroundWater
{
    public string PrefabName;
    public Vector3 Position;
    public Vector3 Scale;
}
