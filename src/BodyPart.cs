/*
 * Enumerates twelve body part slots, from Body and Head to the mustache halves.
 */
using UnityEngine;

public enum BodyPart
{
    Body,
    Head,
    HandUpLeft,
    HandDownLeft,
    HandUpRight,
    HandDownRight,
    ArmLeft,
    ArmRight,
    Hat,
    Hair,
    MustacheLeft,
    MustacheRight
}
