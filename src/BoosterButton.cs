/*
 * Holds the scene parts of one booster button: the button object, a coin transform and two text
 * meshes, one of them the price.
 */
using UnityEngine;

[System.Serializable]
public class BoosterButton
{
    public GameObject Button;
    public Transform Coin;
    public tk2dTextMesh ButtonText;
    public tk2dTextMesh Price;
}
