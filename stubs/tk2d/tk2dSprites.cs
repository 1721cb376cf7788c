// Stands in for 2D Toolkit (tk2d): sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dTiledSprite) that keep their state.
using UnityEngine;

/// <summary>A sprite keeps its collection, sprite id, colour, scale, flip and sorting order. Nothing is drawn.</summary>
public abstract class tk2dBaseSprite : MonoBehaviour
{
    // Not serialized on purpose: without scene data there is nothing for the loader to fill here.
    private tk2dSpriteCollectionData collection;
    private int _spriteId;
    private Color _color = Color.white;
    private Vector3 _scale = Vector3.one;
    private int _sortingOrder;

    /// <summary>The collection; null means the shared placeholder table, which also answers any name.</summary>
    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
        set { collection = value; }
    }

    internal tk2dSpriteNameTable Table
    {
        get { return collection != null ? collection.Table : tk2dSpriteNameTable.Shared; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    /// <summary>The current sprite's definition (its name), or null when the id names none.</summary>
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return Table.GetDefinition(_spriteId); }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    /// <summary>As in tk2d, a flip is the sign of the scale on that axis.</summary>
    public bool FlipX
    {
        get { return _scale.x < 0; }
        set { if (value != FlipX) _scale = new Vector3(-_scale.x, _scale.y, _scale.z); }
    }

    public bool FlipY
    {
        get { return _scale.y < 0; }
        set { if (value != FlipY) _scale = new Vector3(_scale.x, -_scale.y, _scale.z); }
    }

    /// <summary>Kept here and copied to a Renderer on the same object, if it has one.</summary>
    public int SortingOrder
    {
        get { return _sortingOrder; }
        set
        {
            _sortingOrder = value;
            foreach (Renderer r in GetComponents<Renderer>()) r.sortingOrder = value; // GetComponent would add one to a placeholder
        }
    }

    public int GetSpriteIdByName(string name)
    {
        return Table.GetSpriteIdByName(name);
    }

    public void SetSprite(int newSpriteId)
    {
        _spriteId = newSpriteId;
    }

    /// <summary>A placeholder collection knows every name, so this always succeeds (tk2d returns false for an unknown name).</summary>
    public bool SetSprite(string spriteName)
    {
        int id = GetSpriteIdByName(spriteName);
        if (id < 0) return false;
        _spriteId = id;
        return true;
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        _spriteId = newSpriteId;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        collection = newCollection;
        return SetSprite(spriteName);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    /// <summary>Size in pixels; tk2d's default is 50 x 50.</summary>
    public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dTiledSprite : tk2dBaseSprite
{
    /// <summary>Size in pixels; tk2d's default is 50 x 50.</summary>
    public Vector2 dimensions = new Vector2(50, 50);
}
