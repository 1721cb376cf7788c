/*
 * Plain data holder for one sprite taken from a named collection, with placement, rotation, tint
 * and the isDef flag.
 */
using UnityEngine;


public class EnviDefAndCover
{
    public string spriteName { get; set; }
    public string collectionName { get; set; }
    public Vector3 startPos { get; set; }
    public Vector3 scale { get; set; }
    public Quaternion rotation { get; set; }
    public Color color { get; set; }
    public bool isDef { get; set; }

        public EnviDefAndCover()
        { }
    }
