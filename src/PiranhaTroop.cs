/*
 * Spawns a school of piranhas, one per child object, lays them out on a jittered square grid
 * around a random spawn point, then steers the whole group toward the object tagged
 * PiranhaHitZone. InitializeControl builds the grid in a fixed order: ArrayLenght picks an odd
 * side, GenerateMultipliers2DArray makes the cell offsets, GeneratePointsInSpase scales them to
 * world points, AddChaosToArrayPositions jitters them, MakeCirclePositions marks the cell states
 * and FillArrayByUnits moves each child onto a cell. The offset grid and _cutsCornerBy are fields
 * that the later steps read, so they must be set before the states and placement are computed.
 * Movement is a coroutine that restarts itself every tick and destroys the troop once no children
 * remain.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PiranhaTroop : WaterUnitControl
{
    private GameObject GoopaloHead; //триггер для вылета из под воды для пираний 
    private bool _left;                            //направление куда лететь    
    private float _angleZ;
    private float _angleY;
    private GameObject goopaloHead;               //ссылка на гуппало
    private Vector2[,] _multipliers2DArray;        //множителбь для точки спавна для того, чтобы получить точки сетки
    private Vector2[,] _positionsArray;            //массив со своей точкой запавна каждой пираньи. позиции  
    private Vector3[,] _positionArrayWithState;
    private float _speedModifierByX = 3f;                    // длина экрана / (максимальная разница по x  * скорость ) это нужно что бы все пираньи преодолевали всевозможное расстояние за одно время 
    private bool _rotateDown = true;


    /// <summary>
    /// Grid spacing in world units; with the ±0.15 jitter added later, neighbouring points along
    /// one axis stay at least 0.3 apart.
    /// </summary>
    private float DistanceBetweenPiranha = .6f;         // на каком расстоянии будут спавниться солдаты 
    /// <summary>
    /// Raised to 2 by ArrayLenght once the grid side exceeds 7 and read by MakeCirclePositions, so
    /// ArrayLenght must run first.
    /// </summary>
    private int _cutsCornerBy = 1;
    /// <summary>
    /// Setting the flag also pauses or resumes the AudioSource on this object; the movement
    /// coroutine reads the backing field and waits while it is true.
    /// </summary>
    public bool IsFreez
    {
        get {return isFreez; }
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
       

        // A random entry of the waypoint's troop spawn list becomes the grid centre, so the list
        // must not be empty.
        List<Vector3> spawnPointsArr = waypoint.GetPiranhaTroopSpawnPoints;
        int _spawnIndex = UnityEngine.Random.Range(0, spawnPointsArr.Count);
        List<UnitControl> piranhasList = new List<UnitControl>();
        UnitName = "PiranhaTroop";

        SoundManager.PlaySFXLoop(gameObject, 
            SoundManager.LoadFromGroup("Water"), 
            true,
            float.MaxValue, 
            float.MaxValue, 
            0f, 
            null, 
            SoundDuckingSetting.DoNotDuck, 
            0f, 
            1f);

        // Every direct child counts as one piranha; its UnitControl goes into the list that
        // FillArrayByUnits later places.
        foreach (Transform tr in transform)
        {
            tr.GetComponent<UnitControl>();
            piranhasList.Add(tr.GetComponent<UnitControl>());
        }

        transform.position = spawnPointsArr[_spawnIndex];

        IsAlive = true;

        UnitParent = gameObject.transform.parent.gameObject;

        // Speed comes from the first child's stats, so that child must exist and its Stats must be
        // a PiranhaStats, or the cast throws.
        PiranhaStats unitStats = (PiranhaStats)transform.GetChild(0).GetComponent<UnitControl>().Stats;

        moveSpeedModifier = unitStats.speed;
        moveSpeed *= moveSpeedModifier;

        // Looked up once here; the movement coroutine waits while it is null.
        goopaloHead = GameObject.FindGameObjectWithTag("PiranhaHitZone");


        // The multiplier grid is stored in a field before MakeCirclePositions and FillArrayByUnits
        // run, because both index it with the same x,y as the point arrays.
        _multipliers2DArray = GenerateMultipliers2DArray(ArrayLenght(piranhasList.Count));       //множители 
        _positionsArray = GeneratePointsInSpase(transform.position, _multipliers2DArray,DistanceBetweenPiranha);    // точки spawn 
        _positionsArray = AddChaosToArrayPositions(_positionsArray,0.15f);          
        _positionArrayWithState = MakeCirclePositions(_positionsArray);
        FillArrayByUnits(_positionArrayWithState, piranhasList);
        StartCoroutine(PiranhaTroopMove());
    }

    /// <summary>
    /// Finds the smallest odd grid side whose capacity exceeds the piranha count. Capacity is the
    /// side squared minus a corner allowance that grows by 4 per step.
    /// </summary>
    private int ArrayLenght(int piranhas)
    {
        int neededMembers = 4;
        int cornerMembers = neededMembers;
        int arrayLenght = 3;
        int _left = arrayLenght * arrayLenght - cornerMembers;

        // piranhas is pre-incremented on every check, so the bar rises by one per loop. Example: 4
        // piranhas gives 5 < 5, false, so side 3. 5 piranhas gives 5 < 6, true, so side 5 with
        // capacity 25 - 8 = 17; then 17 < 7 is false and 5 is returned.
        while (_left < ++piranhas)
        {
            cornerMembers = cornerMembers + neededMembers;
            arrayLenght = arrayLenght + 2;
            _left = arrayLenght * arrayLenght - cornerMembers;
            // Side 9 and above switches _cutsCornerBy to 2.
            if (arrayLenght > 7)
            {
                _cutsCornerBy = 2;
            }
        }

        return arrayLenght;
    }

    /// <summary>
    /// The state is stored as the float z component of each grid cell, so Empty, Cutted and Filled
    /// read back as 0, 1 and 2 after an int cast.
    /// </summary>
    private enum PositionIs { Empty, Cutted, Filled} //Cutted - клетка считается обрезанной если по обе оси она равна максимальному числу 
    
    /// <summary>
    /// Each run does at most one step and then starts a fresh copy of itself, so the waiting states
    /// and the movement all end by rescheduling rather than by looping.
    /// </summary>
    private IEnumerator PiranhaTroopMove()
    {
        // With every piranha gone, the troop counts as one kill, updates the counters for the
        // current mode and destroys its parent, which ends the chain.
        if (transform.childCount <= 0)
        {
            GameController.RemoveFromCreatedUnitsCollection(UnitName, UnitId);

            ++GameController.Killed;
            switch (PlayerData.Instance.CurrentGameMode)
            {
                case GameModeType.StoryMode:
                    --GameController.NeedToKill;
                    break;

                case GameModeType.TimeMode:
                    --GameController.TimeModeCounter;
                    --GameController.NeedToKill;
                    --GameController.ReverseCounter;
                    --GameController.TimeModeEnemyCounter;
                    break;

                default:
                    ++GameController.NeedToKill;
                    --GameController.ReverseCounter;
                    break;
            }

            Destroy(UnitParent.gameObject);
            yield break;
        }

        // Without a target, the chain rechecks once per second.
        if (goopaloHead == null)
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine(PiranhaTroopMove());
            yield break;
        }

        if(isFreez)
        {
            yield return new WaitUntil(() => !isFreez);
            StartCoroutine(PiranhaTroopMove());
            yield break;
        }

        if (GameController.roundFinished)
        {
            yield return new WaitUntil(() => !GameController.roundFinished);
            StartCoroutine(PiranhaTroopMove());
            yield break;
        }

        // Positions are compared in 2D, so depth differences do not affect the distance.
        Vector2 flyingObjV2 = new Vector2(transform.position.x, transform.position.y);
        // The aim point sits 0.75 units above the hit zone's centre.
        float makePiranhaTroopLittleUperOnGoopaloHead = 0.75f;
        Vector2 objectToFlyV2 = new Vector2(goopaloHead.transform.position.x, goopaloHead.transform.position.y + makePiranhaTroopLittleUperOnGoopaloHead);

       
        float distance = Vector2.Distance(objectToFlyV2, flyingObjV2);
        // Within 0.5 units the troop stops moving and polls every 0.1 s, so it hovers at the aim
        // point until the target moves away.
        if(distance < 0.5f)
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(PiranhaTroopMove());
            yield break;
        }

        
        Vector2 directionNormalizaited = (objectToFlyV2 - flyingObjV2).normalized;

        // Moves straight toward the aim point at moveSpeed units per second; with moveSpeed 2 and
        // a 0.02 s frame it advances 0.04 units.
        transform.position += new Vector3(directionNormalizaited.x, directionNormalizaited.y) * moveSpeed * Time.deltaTime;

        // One step per fixed update, then the chain restarts.
        yield return new WaitForFixedUpdate();
        StartCoroutine(PiranhaTroopMove());
    }
    #region Алгоритм для создание сетки пираний 
    /// <summary>
    /// генерирует массив множителей для заполнения массива spawnpointsarray 
    /// </summary>
    /// <returns>The multipliers2d array.</returns>
    /// <param name="arraySizeArr"> кол во элементов для создания 2d массива</param>
    private Vector2[,] GenerateMultipliers2DArray(int arraySize)
    {
        // Returns null for an even size. ArrayLenght only yields odd sides (3, 5, 7, ...), so the
        // grid always has a single centre cell.
        Vector2[,] multipliers2DArray = new Vector2[arraySize, arraySize];
        if (arraySize % 2 == 0)       //проверка на нечетность
        {
            Debug.Log("array must be odd!");
            return null;
        }
        // Offsets run from -(n-1)/2 to +(n-1)/2 on each axis. For n = 5 the factor is -2, so cell
        // [0,0] holds (-2,-2) and the centre [2,2] holds (0,0).
        int _multipliesFator = (arraySize - 1) / 2 * -1;                        //правая сторона отрицательные числа левая положительные
        for (int x = 0; x < arraySize; x++)
            for (int y = 0; y < arraySize; y++)
                multipliers2DArray[x, y] = new Vector2(_multipliesFator + x, _multipliesFator + y);
        return multipliers2DArray;
    }
    /// <summary>
    /// первый шаг, создание координат spawn при его умножении на множители.
    /// </summary>
    /// <returns>массив spawn точнек для пиранаьих</returns>
    /// <param name="spawnPoint">вектор2 - спавн поинт onGpPlay</param>
    /// <param name="multipliersArray">слачайные множители</param>
    /// <param name="distanceBetweenPoints">расстояние между множителями</param>
    private Vector2[,] GeneratePointsInSpase(Vector2 spawnPoint, Vector2[,] multipliersArray, float distanceBetweenPoints)
    {
        Vector2[,] SpawnPointsArray = new Vector2[multipliersArray.GetLength(0), multipliersArray.GetLength(1)];
        for (int x = 0; x < multipliersArray.GetLength(0); x++)
        {
            for (int y = 0; y < multipliersArray.GetLength(1); y++)
            {
                // Each point is the spawn point plus offset times spacing; spawn (10,0), offset
                // (-2,1) and spacing 0.6 give (8.8, 0.6).
                SpawnPointsArray[x, y] = new Vector2(spawnPoint.x + (multipliersArray[x, y].x) * (distanceBetweenPoints), spawnPoint.y + (multipliersArray[x, y].y) * (distanceBetweenPoints));
            }
        }
        return SpawnPointsArray;
    }

    /// <summary>
    /// второй шаг. позиции для allspawnPoints добавляется хаос для пираний
    /// </summary>
    /// <returns>массив spawn точнек для пиранаьих</returns>
    /// <param name="arrayOfExsistingPoints"> массив spawn для пираний</param>
    /// <param name="chaosValue"> слачайное число в промежутке</param>
    private Vector2[,] AddChaosToArrayPositions(Vector2[,] positionsArray, float chaosValue)
    {
        // Arrays are reference types, so this is the same instance as the input: the points are
        // jittered in place and then returned.
        Vector2[,] addedChaosArray = positionsArray;
        for (int x = 0; x < positionsArray.GetLength(0); x++)
        {
            for (int y = 0; y < positionsArray.GetLength(1); y++)
            {
                // Each axis gets an independent offset in [-chaosValue, chaosValue]; the caller
                // passes 0.15.
                float randX = UnityEngine.Random.Range(-chaosValue, chaosValue);
                float randY = UnityEngine.Random.Range(-chaosValue, chaosValue);
                addedChaosArray[x, y] += new Vector2(randX, randY);
            }
        }
        return addedChaosArray;
    }
    /// <summary>
    /// третей шаг использовать вместо GeneratePointsInSpase
    /// </summary>
    /// <returns>массив spawn точнек для пиранаьих и их состояния</returns>
    /// <param name="positionsArray"> массив spawn для пираний</param>
    private Vector3[,] MakeCirclePositions(Vector2[,] positionsArray)
    {
        Vector3[,] circlePositionsArray = new Vector3[positionsArray.GetLength(0), positionsArray.GetLength(1)];
        // The edge offset value; the cells where both |x| and |y| equal it are the grid's four
        // corners.
        int _biggestMultiplier = (positionsArray.GetLength(0) - 1) / 2;
      
            for (int x = 0; x < positionsArray.GetLength(0); x++)
            {
                for (int y = 0; y < positionsArray.GetLength(1); y++)
                {
                    if(_cutsCornerBy == 2)
                    {
                       if((int)Mathf.Abs(_multipliers2DArray[x,y].x) == _biggestMultiplier - 1 || 
                           (int)Mathf.Abs(_multipliers2DArray[x,y].y) == _biggestMultiplier - 1 )
                        {
                        if ((int)Mathf.Abs(_multipliers2DArray[x,y].x) != (int)Mathf.Abs(_multipliers2DArray[x,y].y))
                            {
                                circlePositionsArray[x, y] = new Vector3(positionsArray[x, y].x, positionsArray[x, y].y, (float)PositionIs.Cutted);
                            }                        
                        }
                    }
                    // This if/else assigns a state to every cell. The four cells at (±edge, ±edge)
                    // become Cutted and all others Empty; for n = 5 these are the (±2,±2) cells.
                    // The offsets come from the _multipliers2DArray field.
                    if ((int)Mathf.Abs(_multipliers2DArray[x, y].x) == _biggestMultiplier && 
                        (int)Mathf.Abs(_multipliers2DArray[x, y].y) == _biggestMultiplier)
                    {
                        circlePositionsArray[x, y] = new Vector3(positionsArray[x, y].x, positionsArray[x, y].y, (float)PositionIs.Cutted);
                    }
                    else
                    {
                        circlePositionsArray[x, y] = new Vector3(positionsArray[x, y].x, positionsArray[x, y].y, (float)PositionIs.Empty);
                    }
            }
            }
            return circlePositionsArray;
    }
    /// <summary>
    /// четвертый шаг 
    /// </summary>
    /// <param name="spawnGrid"> массив spawn точнек для пиранаьих и их состояния</param>
    /// <param name="units"> лист список юнитов которые должны выстроится в сетку</param>
  

    private void FillArrayByUnits(Vector3[,] spawnsGrid, List<UnitControl> units)
    {
        int _unitCounts = units.Count;
       int centerCellMultipliesFactor = (spawnsGrid.GetLength(0) - 1) / 2;
       // The centre cell is never a corner, since the edge value is at least 1. So it starts
       // Empty, and the first unit placed goes there.
       int _state = (int)spawnsGrid[centerCellMultipliesFactor, centerCellMultipliesFactor].z;
       List<Vector2> _freePositionsArray = new List<Vector2>();
       int _ringIteration = 0;

        // Units are placed from the last list entry to the first, so the last child gets the
        // centre cell.
        for (int i = _unitCounts - 1; i >= 0; i--)
        {
            if (_state == (int)PositionIs.Empty)     // если центральная позиция пустая то 
            {
              
                // Only x and y are copied here; the unit keeps its own z.
                units[i].transform.position = new Vector3(spawnsGrid[centerCellMultipliesFactor, centerCellMultipliesFactor].x,
                                              spawnsGrid[centerCellMultipliesFactor, centerCellMultipliesFactor].y,
                                              units[i].transform.position.z);

                spawnsGrid[centerCellMultipliesFactor, centerCellMultipliesFactor].z = (float)PositionIs.Filled;
                _state = (int)spawnsGrid[centerCellMultipliesFactor, centerCellMultipliesFactor].z;
            }
            else
            {
                if (_freePositionsArray.Count > 0)      // еще остались свободные около центральной то они выбираются в приоритете 
                { 
                    int _randomPosition = UnityEngine.Random.Range(0, _freePositionsArray.Count);
                    // Assigning a Vector2 to transform.position sets z to 0, unlike the centre
                    // placement above.
                    units[i].transform.position = _freePositionsArray[_randomPosition];
                    _freePositionsArray.RemoveAt(_randomPosition);
                }
                else // если свободных около центральной не осталось то заново ищем свободные начиная с первого кольца  
                {
                    // When the pool runs dry, the ring index grows and the whole grid is rescanned
                    // for Empty cells.
                    _ringIteration++;
                    _freePositionsArray.Clear();
                    for (int x = 0; x < spawnsGrid.GetLength(0); x++)
                    {
                        for (int y = 0; y < spawnsGrid.GetLength(1); y++)
                        {
                            int _stateForSearch = (int)spawnsGrid[x, y].z;
                            // The test uses OR, so a cell qualifies when either offset is within
                            // the ring index. For n = 5 and ring 1, this covers every cell except
                            // the four (±2,±2) corners, so one scan gathers all remaining Empty
                            // cells.
                            if((int)Mathf.Abs(_multipliers2DArray[x,y].x) <= _ringIteration || (int)Mathf.Abs(_multipliers2DArray[x, y].y) <= _ringIteration)
                            {
                                if (_stateForSearch == (int)PositionIs.Empty)
                                {
                                    _freePositionsArray.Add(spawnsGrid[x, y]);
                                    // Cells are marked Filled as soon as they join the pool, not
                                    // when a unit takes them, so a later rescan never adds them
                                    // twice.
                                    spawnsGrid[x, y].z = (float)PositionIs.Filled;
                                }
                            }

                        }
                    }
                    // One pooled cell is picked at random and removed, so no two units share a
                    // point.
                    int _randomPosition = UnityEngine.Random.Range(0, _freePositionsArray.Count);
                    units[i].transform.position = _freePositionsArray[_randomPosition];
                    _freePositionsArray.RemoveAt(_randomPosition);
                }
            }
        }
    }
   
    #endregion
}
