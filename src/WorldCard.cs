/*
 * Groups the UI of one world card: its world type, name text, background sprite, lock parts and
 * lock text, and button.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WorldCard
{
	public WorldType WorldType;

	public tk2dTextMesh WorldName;
	public tk2dSprite WorldBackGround;

	public GameObject LockParts;
	public tk2dTextMesh LockText;
	public GameObject Button;
}
