/*
 * Enumerates exit choices: None (0), Exit (1) and Next (2).
 */
using UnityEngine;

public enum ExitType
{
    None,
    Exit,
    Next
}
