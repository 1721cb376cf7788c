/*
 * Enumerates four fast travel ids, with Time variants of the first and second.
 */
using UnityEngine;

public enum FastTravel
{
    FirstFastTravel,
    SecondFastTravel,
    TimeFirstFastTravel,
    TimeSecondFastTravel,
}
