/*
 * A pair of integers, set by the constructor and still changeable afterwards.
 */
using UnityEngine;

public class IntPair
{
    public IntPair(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public int x { get; set; }
    public int y { get; set; }
}
