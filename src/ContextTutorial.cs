/*
 * Builds a fixed table of unit sprite entries when the component starts and keeps it in a private
 * list; UnitSpriteData is the plain record each entry uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContextTutorial : MonoBehaviour
{
    private List<UnitSpriteData> UnitSprites;

    void Start ()
    {
        // Entries get IDs 0 through 8 in order, so each ID equals its list index; ID 1 is named
        // Pistoller and every other entry Swordsman, with empty collection and sprite names.
        var unitSprites = new List<UnitSpriteData>();

        unitSprites.Add(new UnitSpriteData() { ID = 0, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 1, UnitName = "Pistoller", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 2, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 3, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 4, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 5, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 6, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 7, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });
        unitSprites.Add(new UnitSpriteData() { ID = 8, UnitName = "Swordsman", UnitCollectionName = string.Empty, UnitSpriteName = string.Empty });

        // The field is assigned only after all nine entries are added, so it stays null until
        // Start has run.
        this.UnitSprites = unitSprites;
    }
}

class UnitSpriteData
{
    public int ID { get; set; }

    public string UnitName { get; set; }

    public string UnitCollectionName { get; set; }

    public string UnitSpriteName { get; set; }
}
