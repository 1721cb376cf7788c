/*
 * Builds the backdrop for a level in the current world. Spawn first destroys the previous props,
 * space foreground and stars, then branches on PlayerData's world to a per-world routine. City and
 * water share the sky, clouds, props, defenses/covers and rocks steps; water swaps the foreground
 * sprite for a wave prefab, and space uses stars plus a foreground prefab instead. Level data
 * comes from EnvironmentData, which also holds the lists of spawned rocks and defenses/covers so
 * the next spawn can remove them. Stone, defense and cover tutorials are queued at most once ever,
 * using ObscuredPrefs flags and self-removing handlers on gameController.ObjectsTutorial.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class SpawnEnvironment : MonoBehaviour
{
	/// <summary>
	/// Must be set before spawning clouds, defenses or rocks, because those steps register clouds
	/// and tutorials on it.
	/// </summary>
	public GameController gameController;
	bool spawn_delay_flag = true;
	
	/// <summary>
	/// In city levels this is the sprite that gets restyled. Rocks and defenses/covers are parented
	/// to it, and instantiated stars and foreground prefabs are placed under its parent.
	/// </summary>
	public GameObject foreground;
	public GameObject sky;
	public GameObject cloud_prefab;
	
	public GameObject def_prefab;
	public GameObject cover_prefab;
	
	public GameObject propsAnchor;

	/// <summary>
	/// Holds whichever space or water foreground instance was spawned last, so the next Spawn call
	/// can destroy it.
	/// </summary>
	public GameObject _spaceForground;
	public GameObject _spaceStars;

	
	/// <summary>
	/// Fixed pool of clouds: as many are enabled as the level has cloud entries, and the rest are
	/// disabled.
	/// </summary>
	public GameObject[] cloudObjects;
	
	/// <summary>
	/// Holds the instantiated props object, not the prefab asset, so that Destroy removes the scene
	/// copy.
	/// </summary>
	public GameObject currPropPrefab;

    /// <summary>
    /// Searched by name for defenses/covers. When a sprite is missing from the default collection,
    /// index 1 is the fallback for defenses and index 0 for covers.
    /// </summary>
    public tk2dSpriteCollectionData[] collections;

	/// <summary>
	/// Looking for the GameController component
	/// </summary>
	/// <returns><c>true</c> if it finds the controller</returns>
	bool FindGameController()
	{
		gameController = GetComponent<GameController>();
		Debug.Log(gameController);
		if (gameController != null)
		{
			return true;	
		}
		return false;
	}

	/// <summary>
	/// Spawns the environment.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	public void Spawn(int levelID,int waveId = -1)
    {
        // Destroy is deferred to the end of the frame, so the old objects still exist while the
        // new ones are being built.
        if (currPropPrefab != null)
        {
            Destroy(currPropPrefab);

        }
        if (_spaceForground != null)
            Destroy(_spaceForground);

        if (_spaceStars != null)
            Destroy(_spaceStars);

        switch (PlayerData.Instance.CurrentWorld)
        {
            case WorldType.CityWorld:
                SpawnCityWorld(levelID);
                foreground.SetActive(true);
                break;
            case WorldType.SpaceWorld:
                foreground.SetActive(false);
                for (int i = 0; i < cloudObjects.Length; i++)
                {
                    cloudObjects[i].SetActive(false);
                }
                SpawnSpaceWorld(levelID);
                break;
                
            case WorldType.WaterWorld:
				// With the default waveId of -1 the water level is Low. Otherwise the wave data is
				// cast to WaterWave, which throws if that wave is another kind.
				if(waveId == -1){
					SpawnWaterWorld(levelID,WaterType.Low);
				}else{
					WaterWave waterWave = (WaterWave)Waves.Instance.GetWaveData(waveId);
					SpawnWaterWorld(levelID,waterWave.waterType);
				}
                foreground.SetActive(false);
                break;

            default:
                // Previous props and foregrounds have already been destroyed at this point, so an
                // unknown world is left with nothing new spawned.
                Debug.LogError("Spawn for" + PlayerData.Instance.CurrentWorld + " did`t setted");
                break;
        }
    }

    private void SpawnCityWorld(int levelID)
    {
        SpawnSky(levelID);
        SpawnForeground(levelID);
        SpawnClouds(levelID);
        SpawnProps(levelID);
        SpawnDefsAndCovers(levelID);
        SpawnRock(levelID);
    }

    private void SpawnSpaceWorld(int levelID)
    {
        SpawnSky(levelID);
        SpawnStars(levelID);
        SpawnForgroundSpace(levelID);
    }
	
	private void SpawnWaterWorld(int levelID,WaterType waterType)
    {
        SpawnSky(levelID);
		SpawnForgroundWater(levelID,waterType);
        SpawnClouds(levelID);
        SpawnProps(levelID);
        SpawnDefsAndCovers(levelID);
        SpawnRock(levelID);
    }

    /// <summary>
    /// Spawns the sky.
    /// </summary>
    /// <param name="level">Level.</param>
    void SpawnSky(int level)
    {
        // Sky data is keyed by both level and world, so the same level number can look different
        // in each world.
        EnviSky sky_data = EnvironmentData.Instance.GetSky(level, PlayerData.Instance.CurrentWorld);

        var sprite = sky.GetComponent<tk2dSprite>();
        sprite.SetSprite(sky_data.spriteName);
        sprite.color = sky_data.color;
        sprite.scale = sky_data.spriteScale;
    }

	void SpawnStars(int level)
    {
        var starsPrefabName = EnvironmentData.Instance.GetStars(level);

        // Tries a level-specific prefab first; for level 3 in SpaceWorld the path ends in
        // "_SpaceWorld_3". If it is missing, the generic Stars prefab is loaded instead.
        GameObject starsPrefab = Resources.Load(string.Format("StoryModePrefabs/SpaceWorld/{0}_{1}_{2}", starsPrefabName, PlayerData.Instance.CurrentWorld.ToString(), level)) as GameObject;
		
		if (starsPrefab == null)
            starsPrefab = Resources.Load("StoryModePrefabs/SpaceWorld/Stars") as GameObject;
		

        // Placed beside the foreground under its parent, because the foreground itself is hidden
        // in space.
        GameObject gameObj = Instantiate(starsPrefab, foreground.transform.parent);
        _spaceStars = gameObj;
    }

    /// <summary>
    /// Spawns the foreground.
    /// </summary>
    /// <param name="level">Level.</param>
    void SpawnForeground(int level)
    {
        EnviForeground foreground_data = EnvironmentData.Instance.GetForeground(level);

        var sprite = foreground.GetComponent<tk2dSprite>();

        sprite.SetSprite(foreground_data.spriteName);
        sprite.color = foreground_data.color;
        sprite.scale = foreground_data.spriteScale;
        foreground.transform.localPosition = foreground_data.startPos;
        // Keeps the data's x and y but forces z to -0.9, whatever depth the data holds.
        foreground.transform.localPosition = new Vector3(foreground.transform.localPosition.x, foreground.transform.localPosition.y, -0.9f);
    }

	void SpawnForgroundWater(int level,WaterType waterType)
    {
		// With no water there is nothing to spawn, and _spaceForground stays destroyed from Spawn.
		if(waterType == WaterType.None){
			return;
		}

		Debug.Log("WATER TYPE RIGHT NOW<<<<<<<<<<<<<<<<<<<<<< " + waterType.ToString());
        EnviForgroundWater foreground_data = EnvironmentData.Instance.GetStoryWaterForeground(level);

        GameObject cityPrefab = null;
        GameObject gameObj = null;

		// The prefab name comes from the enum name, so WaterType.Low loads
		// "StoryModePrefabs/WaterWorld/WavesLow".
		cityPrefab = Resources.Load("StoryModePrefabs/WaterWorld/Waves"+waterType.ToString()) as GameObject;

		gameObj  = Instantiate(cityPrefab, foreground.transform.parent);

        _spaceForground = gameObj;
    }

    void SpawnForgroundSpace(int level)
    {
        EnviForgroundSpace foreground_data = EnvironmentData.Instance.GetStorySpaceForeground(level);

        GameObject cityPrefab = null;
        GameObject gameObj = null;

        // Without level data the generic Earch prefab is used at its default pose.
        if (foreground_data == null)
        {
            cityPrefab = Resources.Load("StoryModePrefabs/SpaceWorld/Earch") as GameObject;

            gameObj = Instantiate(cityPrefab, foreground.transform.parent);

            _spaceForground = gameObj;
            return;
        }
        else
        {
            cityPrefab = Resources.Load(string.Format("StoryModePrefabs/SpaceWorld/{0}_{1}_{2}", foreground_data.PrefabName, PlayerData.Instance.CurrentWorld.ToString(), level)) as GameObject;
        }
        // A level that has data but no matching prefab also falls back to Earch.
        if (cityPrefab == null)
            cityPrefab = Resources.Load("StoryModePrefabs/SpaceWorld/Earch") as GameObject;

        gameObj = Instantiate(cityPrefab, foreground_data.Position, Quaternion.identity, foreground.transform.parent);
        // A zero scale in the data counts as unset and becomes a unit scale.
        if (!foreground_data.Scale.Equals(Vector3.zero))
            gameObj.transform.localScale = foreground_data.Scale;
        else
            gameObj.transform.localScale = Vector3.one;
        // The world position is then fixed at (0, -14, -0.76), replacing the data Position passed
        // to Instantiate.
        gameObj.transform.position = new Vector3(0, -14, -.76f);
        _spaceForground = gameObj;
    }

	private void SpawnProps(int level)
	{

		//load props from resources;
		string path = string.Format("{0}Prefabs/{1}/{2}","StoryMode","CityWorld",level);
		// The path always uses the CityWorld folder, so level 5 loads
		// "StoryModePrefabs/CityWorld/5". If no such resource exists, nothing is spawned and no
		// prop remains.
		UnityEngine.Object propResource = Resources.Load(path);
		if(propResource != null){
			if(currPropPrefab != null){
				Destroy(currPropPrefab);
			}
			currPropPrefab = Instantiate(propResource) as GameObject;
			// Setting transform.parent keeps the world pose, so the prefab's saved position stays
			// in world space.
			currPropPrefab.transform.parent = propsAnchor.transform;
		}
	}
	
	
	/// <summary>
	/// Spawns the clouds.
	/// </summary>
	/// <param name="level">Level.</param>
	void SpawnClouds(int level)
	{
		EnviCloud[] cloud_data = EnvironmentData.Instance.GetClouds (level);
		
		// For example, two cloud entries with four pooled objects enable clouds 0 and 1 and
		// disable clouds 2 and 3; null data disables all of them.
		for (int i=0;i<cloudObjects.Length;i++)
		{
			if ((cloud_data != null) && (i < cloud_data.Length))
			{
				cloudObjects[i].SetActive(true);
				cloudObjects[i].transform.localPosition = cloud_data[i].startPos;
				cloudObjects[i].transform.localScale = cloud_data[i].scale;
				
				var sprite = cloudObjects[i].GetComponent<tk2dSprite>();
				sprite.SetSprite(cloud_data[i].spriteName);
				sprite.color = cloud_data[i].color;
				
				cloudObjects[i].GetComponent<Cloud>().cloudSpeed =cloud_data[i].moveSpeed;
				gameController.clouds.Add(cloudObjects[i].GetComponent<Cloud>());
			}
			else
			{
				cloudObjects[i].SetActive(false);
				// Disabled clouds are also taken out of the controller's cloud list so they are no
				// longer treated as active.
				gameController.clouds.Remove(cloudObjects[i].GetComponent<Cloud>());
			}
		}
	}


	
	public void SpawnRock(int levelID)
	{
		//delete old
		List<GameObject> oldRocks = EnvironmentData.Instance.oldStone;
		if(oldRocks != null){
			foreach (GameObject s in oldRocks) {
				try{
					Destroy(s);
				}catch{
					Debug.Log("object not found");
				}
			}
			oldRocks.Clear();
		}else{
			EnvironmentData.Instance.oldStone = new List<GameObject>();
			oldRocks = EnvironmentData.Instance.oldStone;
		}

		//create new


		EnviStone[] stoneData = EnvironmentData.Instance.GetStones(levelID);
		// The flag is saved as soon as the handler is queued, so the stone tutorial is never
		// queued again, even if it never runs.
		if(stoneData.Length > 0 && !ObscuredPrefs.HasKey("StonesTutorial"))
		{
			gameController.ObjectsTutorial +=new GameController.Tutorials(StoneTutorial);
			ObscuredPrefs.SetBool("StonesTutorial",true);
		}
		GameObject stoneObj;
		foreach(EnviStone stone in stoneData){
			// An empty prefab name falls back to the "Rock" resource; any other name loads from
			// the Stones folder.
			if(string.IsNullOrEmpty(stone.PrefabName)){
				stoneObj = Resources.Load("Rock") as GameObject;
			}else{
				stoneObj = Resources.Load("Stones/" +stone.PrefabName) as GameObject;
			}
			GameObject myStone =  Instantiate(stoneObj, stone.startPos , Quaternion.identity);
			
			// Identity rotation and zero scale mean "not set", so the prefab's own values are
			// kept.
			if(stone.rotation != Quaternion.identity){
				myStone.transform.localRotation  =  stone.rotation;
			}
			if(stone.scale != Vector3.zero){
				myStone.transform.localScale = stone.scale;
			}	
			oldRocks.Add(myStone);
			// SetParent keeps the world pose, so startPos works as a world position even after
			// parenting.
			myStone.transform.SetParent(foreground.transform);
		}	
	}
	
	
	/// <summary>
	/// Spawns the defenses and covers.
	/// </summary>
	/// <param name="level">Level.</param>
	void SpawnDefsAndCovers(int level)
	{
		
		// Unlike rocks, old defenses and covers are removed with DestroyImmediate, so they are
		// gone before the new ones are created in the same frame.
		List<GameObject> def_and_covers = EnvironmentData.Instance.olddefandCovers;
		
		if ((def_and_covers == null)) {
			EnvironmentData.Instance.olddefandCovers = new List<GameObject>();
			def_and_covers = EnvironmentData.Instance.olddefandCovers;
		}else{
			for (int i = 0; i<def_and_covers.Count;i++) {
				DestroyImmediate(def_and_covers[i]);
			}
			def_and_covers.Clear();
		}
		
		EnviDefAndCover [] data = EnvironmentData.Instance.GetDefAndCovers(level);
		
		if ((data != null) && (data.Length > 0))
		{
			for (int i=0;i<data.Length;i++)
			{
				GameObject obj;
				if(data[i].isDef)
				{
					// Same once-only pattern as stones: the flag is set as the tutorial handler is
					// queued.
					if(!ObscuredPrefs.HasKey("DefensesTutorial"))
					{
						gameController.ObjectsTutorial +=new GameController.Tutorials(DefenceTutorial);
						ObscuredPrefs.SetBool("DefensesTutorial",true);
					}
					obj = Instantiate<GameObject>(def_prefab);

					
				}
				else
				{
					
					if(!ObscuredPrefs.HasKey("CoversTutorial"))
					{
						gameController.ObjectsTutorial +=new GameController.Tutorials(CoverTutorial);
						ObscuredPrefs.SetBool("CoversTutorial",true);
					}
					obj = Instantiate<GameObject>(cover_prefab);

				}
				
				def_and_covers.Add(obj);
				
				// Forces z to -3 and writes the result back into data[i] before applying it.
				data[i].startPos = new Vector3(data[i].startPos.x,data[i].startPos.y,-3);
				// The object has no parent yet, so these local values are world values, and
				// SetParent with true keeps them.
				obj.transform.localPosition = data[i].startPos;
				obj.transform.localRotation = data[i].rotation;
				obj.transform.localScale = data[i].scale;
				obj.SetActive(true);
                tk2dSprite sprite = obj.GetComponent<tk2dSprite>();
                // A named collection is used when found in collections; an unknown name falls back
                // to the sprite's current collection. With no collection name, SetSprite is tried
                // on the current collection and, if it fails, retried on collections[1] for
                // defenses or collections[0] for covers.
                if (data[i].collectionName != null)
                {
                    tk2dSpriteCollectionData spriteCollection = null;
                    for (int j = 0; j < collections.Length; j++)
                    {
                        if (collections[j].name == data[i].collectionName)
                        {
                            spriteCollection = collections[j];
                            break;
                        }
                    }
                    if (spriteCollection != null)
                    {
                        sprite.SetSprite(spriteCollection, data[i].spriteName);
                    }
                    else
                    {
                        sprite.SetSprite(data[i].spriteName);
                    }
                }
                else if (!sprite.SetSprite(data[i].spriteName))
                {
                    if (data[i].isDef)
                    {
                        sprite.SetSprite(collections[1], data[i].spriteName);
                    }
                    else
                    {
                        sprite.SetSprite(collections[0], data[i].spriteName);
                    }
                }
                sprite.color = data[i].color;
				obj.transform.SetParent(foreground.transform,true);
			}
		}	
	}

	/// <summary>
	/// Runs the stones tutorial command against the scene's TutorialReceiver, then unsubscribes.
	/// Removing with a new delegate works because delegates compare equal when they share the same
	/// target and method.
	/// </summary>
	void StoneTutorial()
	{
		CommandInvoker  commandInvoker = new CommandInvoker();
		TutorialReceiver receiver =FindObjectOfType<TutorialReceiver>();
		ICommand command = new StonesCmd(receiver);
		commandInvoker.SetCommand(command);
		commandInvoker.Run();
		gameController.ObjectsTutorial -=new GameController.Tutorials(StoneTutorial);
	}

	/// <summary>
	/// Same run-once flow as StoneTutorial, but with the defenses command.
	/// </summary>
	void DefenceTutorial()
	{	
		CommandInvoker  commandInvoker = new CommandInvoker();
		TutorialReceiver receiver =FindObjectOfType<TutorialReceiver>();
		ICommand command = new DefensesCmd(receiver);
		commandInvoker.SetCommand(command);
		commandInvoker.Run();
		gameController.ObjectsTutorial -=new GameController.Tutorials(DefenceTutorial);
	}
	
	/// <summary>
	/// Same run-once flow as StoneTutorial, but with the covers command.
	/// </summary>
	void CoverTutorial()
	{
		CommandInvoker  commandInvoker = new CommandInvoker();
		TutorialReceiver receiver =FindObjectOfType<TutorialReceiver>();
		ICommand command = new CoversCmd(receiver);
		commandInvoker.SetCommand(command);
		commandInvoker.Run();
		gameController.ObjectsTutorial -=new GameController.Tutorials(CoverTutorial);
	}

	
}
