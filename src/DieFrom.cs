/*
 * Enumerates two death causes, Trindun and HealsEnd, with values 0 and 1.
 */
using UnityEngine;

public enum DieFrom
{
    Trindun,
    HealsEnd
}
