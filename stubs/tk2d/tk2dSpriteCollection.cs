// Stands in for 2D Toolkit (tk2d): sprite collections (tk2dSpriteCollectionData, tk2dSpriteDefinition) and tk2dSystem resource loading.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

/// <summary>Names to ids. A placeholder answers any name: a new name gets the next id and keeps it.</summary>
internal sealed class tk2dSpriteNameTable
{
    /// <summary>Used by sprites that have no collection.</summary>
    internal static readonly tk2dSpriteNameTable Shared = new tk2dSpriteNameTable();

    private readonly List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition>();
    private readonly Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.Ordinal);

    internal int Count { get { return definitions.Count; } }

    internal tk2dSpriteDefinition[] ToArray() { return definitions.ToArray(); }

    internal int GetSpriteIdByName(string name)
    {
        if (name == null) return -1;
        int id;
        if (!ids.TryGetValue(name, out id))
        {
            id = definitions.Count;
            definitions.Add(new tk2dSpriteDefinition { name = name });
            ids[name] = id;
        }
        return id;
    }

    internal tk2dSpriteDefinition GetDefinition(int id)
    {
        return id >= 0 && id < definitions.Count ? definitions[id] : null;
    }
}

/// <summary>A placeholder collection: it has no art, and answers any sprite name with a stable id.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
    private tk2dSpriteNameTable table = new tk2dSpriteNameTable(); // not readonly, so a copy made by Instantiate shares it

    internal tk2dSpriteNameTable Table { get { return table; } }

    /// <summary>The sprites named so far, in id order.</summary>
    public tk2dSpriteDefinition[] spriteDefinitions { get { return table.ToArray(); } }

    /// <summary>The number of sprites, at least 1, so a random pick in [0, Count) is always possible.</summary>
    public int Count { get { return Math.Max(1, table.Count); } }

    public int GetSpriteIdByName(string name)
    {
        return table.GetSpriteIdByName(name);
    }
}

public static class tk2dSystem
{
    private static readonly Dictionary<string, UnityEngine.Object> loaded = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// tk2d loads collections and animation libraries by name. Here the first request for a name
    /// makes a placeholder: an object of that name carrying a T, kept across scene loads; later
    /// requests answer the same one.
    /// </summary>
    public static T LoadResourceByName<T>(string name) where T : UnityEngine.Object
    {
        string key = typeof(T).FullName + "|" + name;
        UnityEngine.Object found;
        if (loaded.TryGetValue(key, out found) && found != null) return (T)found;

        GameObject go = new GameObject(name);
        UnityEngine.Object.DontDestroyOnLoad(go);
        UnityEngine.Object made = typeof(T) == typeof(GameObject) ? go : (UnityEngine.Object)go.AddComponent(typeof(T));
        loaded[key] = made;
        return (T)made;
    }
}
