/*
 * Enumerates ten emotion states, from Quiet (0) to Tears (9).
 */
using UnityEngine;

public enum Emotion
{
    Quiet,
    Angry,
    Cheerful,
    Scared,
    BeatedUp,
    Severe,
    Sad,
    Happy,
    Trap,
    Tears
}
