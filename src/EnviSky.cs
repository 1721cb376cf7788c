/*
 * Plain data holder for a sky sprite's name, scale and tint.
 */
using UnityEngine;


public class EnviSky 
{
    public string spriteName { get; set; }
    public Vector3 spriteScale { get; set; }
    public Color color { get; set; }

    public EnviSky()
    { }
}
