/*
 * Controls a troop of child bees. It places them in a jittered square grid around a random spawn
 * point, then flies the whole group toward a point just above the "BeeHitZone" object.
 * InitializeControl runs the layout steps in order: size the grid, build cell offsets, scale them
 * to world positions, add jitter, mark corner cells, then assign bees from the centre outward.
 * BeesTroopMove steps the troop each frame until it has no children left. It then updates the game
 * counters for the current mode and destroys the troop's parent object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeesTroop : UnitControl
{
	/// <summary>
	/// A cell's state is stored in the z component of _positionArrayWithState.
	/// </summary>
	private enum PositionIs
	{
		Empty,
		Cutted,
		Filled,
	}

	private float _speedModifierByX = 3;

	private GameObject goopaloHead;

	private bool _rotateDown = true;
	private bool _left;
	private float _angleZ;
	private float _angleY;
	/// <summary>
	/// Grid spacing in world units between neighbouring cells, before jitter.
	/// </summary>
	private float DistanceBetweenBee = 0.6f;

	/// <summary>
	/// Cell offsets from the centre in cell units; for a side of 5 each component runs from -2 to
	/// 2.
	/// </summary>
	private Vector2[,] _multipliers2DArray;
	private Vector2[,] _positionsArray;
	private Vector3[,] _positionArrayWithState;

	/// <summary>
	/// ArrayLenght sets this to 2 once the grid side goes past 7; MakeCirclePositions reads it.
	/// </summary>
	private int _cutsCornerBy = 1;

	/// <summary>
	/// Bee.Freez and Bee.UnFreez set this. Its setter needs an AudioSource on the troop.
	/// </summary>
	public bool IsFreez
	{
		get { return isFreez; }
		set
		{
			isFreez = value;
			if (value)
			{
				GetComponent<AudioSource>().Pause();
			}
			else
			{
				GetComponent<AudioSource>().UnPause();
			}
		}
	}

	protected override void InitializeControl()
	{
		List<Vector3> spawnPoints = waypoint.GetBeesTroopSpawnPoints;
		// The integer Random.Range excludes its upper bound, so the index is always valid for a
		// non-empty list.
		int randomSpawnPosition = UnityEngine.Random.Range(0, spawnPoints.Count);

		List<UnitControl> troopUnits = new List<UnitControl>();

		UnitName = "BeesTroop";

		SoundManager.PlaySFXLoop(gameObject, SoundManager.LoadFromGroup("BeeIdle"));

		// Every direct child is taken as a bee; GetComponent adds null for a child without a
		// UnitControl.
		foreach (Transform chield in transform ){
			troopUnits.Add(chield.GetComponent<UnitControl>());
        }

		goopaloHead = GameObject.FindGameObjectWithTag("BeeHitZone");

		transform.position = spawnPoints[randomSpawnPosition];
		IsAlive = true;

		UnitParent = transform.parent.gameObject;

		// The troop's speed comes from its first child's BeeStats, so the troop needs at least one
		// child.
		BeeStats beeStats = (BeeStats)((transform.GetChild(0)).GetComponent<UnitControl>().Stats);

		moveSpeedModifier = beeStats.speed;

		moveSpeed *= moveSpeedModifier;

		_multipliers2DArray = GenerateMultipliers2DArray(ArrayLenght(troopUnits.Count));

		_positionsArray = GeneratePointsInSpase(transform.position, _multipliers2DArray, DistanceBetweenBee);

		_positionsArray = AddChaosToArrayPositions(_positionsArray, 0.15f);

		_positionArrayWithState = MakeCirclePositions(_positionsArray);

		FillArrayByUnits(_positionArrayWithState, troopUnits);

		StartCoroutine(BeesTroopMove());
	}

	/// <summary>
	/// Returns the smallest odd grid side whose usable cells (side squared minus a deduction that
	/// grows by 4 each step) exceed the bee count. bees is pre-incremented on every check. With 4
	/// bees, 5 &lt; 5 fails and the side is 3. With 5 bees it grows to 5, giving 17 cells.
	/// </summary>
	private int ArrayLenght(int bees)
	{
		int justModifier = 4;
		int modifierCycle = justModifier;
		int arraySize = 3;
		int positionInArray = arraySize * arraySize - modifierCycle;

		while (positionInArray < ++bees)
		{
			modifierCycle += justModifier;
			arraySize += 2;
			positionInArray = arraySize * arraySize - modifierCycle;

			if (arraySize>7)
            {
				_cutsCornerBy = 2;
            }
		}

		return arraySize;
	}

	private IEnumerator BeesTroopMove()
	{
		while (true)
		{
			// Dying bees are reparented elsewhere, so childCount falls to 0 once every bee has
			// died.
			if (transform.childCount <= 0)
			{
				// destroy troops
				GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);
				GameController.Killed++;

				switch (PlayerData.Instance.CurrentGameMode)
				{
					case GameModeType.StoryMode:
						GameController.NeedToKill--;
						break;
					case GameModeType.TimeMode:
						GameController.TimeModeEnemyCounter--;
						GameController.NeedToKill--;
						GameController.TimeModeCounter--;
						GameController.ReverseCounter -= 1;
						break;
					default:
						GameController.NeedToKill++;
						GameController.ReverseCounter -= 1;
						break;
				}

				// UnitParent is this troop's parent, so destroying it also removes the troop.
				Destroy(UnitParent.gameObject);
				yield break;
			}

			if (!goopaloHead)
			{
				yield return new WaitForSeconds(1f);
				continue;
			}

			if (isFreez)
			{
				yield return new WaitUntil(() => !isFreez);
				continue;
			}

			if (GameController.roundFinished)
			{
				yield return new WaitUntil(() => !GameController.roundFinished);
				continue;
			}

			Vector2 flyingObjV2 = new Vector2(transform.position.x, transform.position.y);

			float makeBeesTroopLittleUperOnGoopaloHead = 0.75f;
			Vector2 objectToFlyV2 = new Vector2(goopaloHead.transform.position.x, goopaloHead.transform.position.y+ makeBeesTroopLittleUperOnGoopaloHead);

			float distance = Vector2.SqrMagnitude(objectToFlyV2 - flyingObjV2);

			// A squared distance of 0.25 means within 0.5 units; the troop then holds and rechecks
			// every 0.1 seconds.
			if (distance < 0.25f)
			{
				yield return new WaitForSeconds(0.1f);
				continue;
			}

			Vector2 directionNormalizaited = (objectToFlyV2 - flyingObjV2).normalized;

			transform.position += new Vector3(directionNormalizaited.x, directionNormalizaited.y, 0) * moveSpeed * Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// ArrayLenght only produces odd sides. An even side logs a message and returns null.
	/// </summary>
	private Vector2[,] GenerateMultipliers2DArray(int arraySize) 
	{

		Vector2[,] multipliers2DArray= new Vector2[arraySize, arraySize];

		if (arraySize%2 ==0)
        {
			Debug.Log("array must be odd!");
			return null;
		}

		int startPosition = (arraySize-1) / 2 * (-1);

		for(int i = 0; i < arraySize; i++)
        {
			for (int j = 0; j < arraySize; j++)
			{
				// i maps to x and j to y; for a side of 3 the offsets run from (-1,-1) to (1,1).
				multipliers2DArray[i, j] = new Vector2(startPosition+ i, startPosition + j);
			}
		}

		return multipliers2DArray;
	}

	private Vector2[,] GeneratePointsInSpase(Vector2 spawnPoint, Vector2[,] multipliersArray, float distanceBetweenPoints)
	{

		Vector2[,] positionsArray = new Vector2[(multipliersArray.GetLength(0)), (multipliersArray.GetLength(1))];

		

		for (int i = 0; i < multipliersArray.GetLength(0); i++)
		{
			for (int j = 0; j < multipliersArray.GetLength(1); j++)
			{
				// Example: spawn (10, 0), offset (1, -2) and spacing 0.6 give (10.6, -1.2).
				positionsArray[i, j] = new Vector2(spawnPoint.x + multipliersArray[i, j].x* distanceBetweenPoints, spawnPoint.y + multipliersArray[i, j].y* distanceBetweenPoints);

			}
		}
		return positionsArray;
	}

	private Vector2[,] AddChaosToArrayPositions(Vector2[,] positionsArray, float chaosValue)
	{
		// result refers to the same array, so the jitter also changes the array passed in.
		Vector2[,] result = positionsArray;

		for (int i = 0; i < positionsArray.GetLength(0); i++)
		{
			for (int j = 0; j < positionsArray.GetLength(1); j++)
			{
				float randomX = UnityEngine.Random.Range(-chaosValue, chaosValue);
				float randomY = UnityEngine.Random.Range(-chaosValue, chaosValue);

				result[i,j] += new Vector2(randomX,randomY);
			}
		}

		return result;
	}

	private Vector3[,] MakeCirclePositions(Vector2[,] positionsArray)
    {
		Vector3[,] result = new Vector3[positionsArray.GetLength(0), positionsArray.GetLength(1)];

		// Half the side, for example 2 for a side of 5.
		int max = (positionsArray.GetLength(0)-1) / 2;

		for (int i = 0; i < positionsArray.GetLength(0); i++)
		{
			for (int j = 0; j < positionsArray.GetLength(1); j++)
			{
				if (_cutsCornerBy == 2) {
					if ((int)Mathf.Abs(_multipliers2DArray[i, j].x) == max - 1 || (int)Mathf.Abs(_multipliers2DArray[i, j].y) == max - 1)
					{
						if ((int)Mathf.Abs(_multipliers2DArray[i, j].x)!= (int)Mathf.Abs(_multipliers2DArray[i, j].y)){
						result[i, j] = new Vector3(positionsArray[i, j].x, positionsArray[i, j].y, (float)PositionIs.Cutted);
						}
					}
				}

				// Only the four outer corners, where both |x| and |y| equal max, end up Cutted;
				// every other cell is written Empty here.
				if ((int)Mathf.Abs(_multipliers2DArray[i, j].x) == max && (int)Mathf.Abs(_multipliers2DArray[i, j].y) == max)
				{
					result[i, j] = new Vector3(positionsArray[i, j].x, positionsArray[i, j].y, (float)PositionIs.Cutted);
				}
                else
                {
					result[i, j] = new Vector3(positionsArray[i, j].x, positionsArray[i, j].y, (float)PositionIs.Empty);
				}	
			}
		}
		return result;
	}

	/// <summary>
	/// Places bees from the last one backward. The first bee takes the centre cell. After that,
	/// whenever the pool is empty, depth grows by one and every Empty cell with |x| &lt;= depth or
	/// |y| &lt;= depth joins the pool. That region is a cross-shaped band, not a ring. Bees then
	/// take random cells from the pool. Cutted corners are never pooled.
	/// </summary>
	private void FillArrayByUnits(Vector3[,] spawnsGrid, List<UnitControl> units)
    {

		int unitsCount = units.Count;
		int tempInt = (spawnsGrid.GetLength(0) - 1) / 2;
		// The centre cell is never a corner, so it starts Empty.
		int positionState = (int) spawnsGrid[tempInt,tempInt].z;

		List<Vector2> leftPositionsInDepth = new List<Vector2>();

		int depth = 0;

		for (int i = unitsCount - 1; i >= 0; i--)
		{
			
			if (positionState == (float)PositionIs.Empty)
			{
				units[i].transform.position = new Vector3(spawnsGrid[tempInt, tempInt].x, spawnsGrid[tempInt, tempInt].y, units[i].transform.position.z);
				spawnsGrid[tempInt, tempInt].z = (float)PositionIs.Filled;
				positionState = (int)spawnsGrid[tempInt, tempInt].z;
				
			}
			else if(leftPositionsInDepth.Count>0)
			{
				int randomInt = UnityEngine.Random.Range(0, leftPositionsInDepth.Count);
				units[i].transform.position = leftPositionsInDepth[randomInt];
				leftPositionsInDepth.RemoveAt(randomInt);
			}else
			{
				depth++;
				leftPositionsInDepth.Clear();
				for (int j = 0; j < spawnsGrid.GetLength(0); j++)
				{
					for (int k = 0; k < spawnsGrid.GetLength(1); k++)
					{
						int localPositionState = (int)spawnsGrid[j, k].z;

						if ((int) Mathf.Abs(_multipliers2DArray[j, k].x) <= depth || (int)Mathf.Abs(_multipliers2DArray[j, k].y) <= depth)
						{
							if (localPositionState == (int)PositionIs.Empty)
							{
								// The pool holds Vector2 values, so bees placed from it get z 0,
								// while the centre bee keeps its own z.
								leftPositionsInDepth.Add(spawnsGrid[j, k]);
								// Cells are marked Filled when pooled, so a deeper pass never adds
								// them again.
								spawnsGrid[j, k].z = (int)PositionIs.Filled;
							}
						}
					}
				}

				int randomInt = UnityEngine.Random.Range(0, leftPositionsInDepth.Count);
				units[i].transform.position = leftPositionsInDepth[randomInt];
				leftPositionsInDepth.RemoveAt(randomInt);
			} 
		}
	}

	/// <summary>
	/// Clicks on the troop itself do nothing; each bee handles its own clicks.
	/// </summary>
	public override  void UnitClicked()
	{

	}
}
