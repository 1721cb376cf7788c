/*
 * Holds one level's progress within a world type. Its open state, stars, level score and
 * open-animation flag are kept in ObscuredPrefs under keys built from the world type and level
 * number. The two-argument constructor loads any saved values, the setters of those four
 * properties save at once, and OpenNextLevel opens an entry of PlayerData's current level array.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LevelModel
{
    int _levelNumber;
    bool _isOpen;
    public WorldType levelType;
    int starCount;
    string _iconName;
        
    public int LevelScore
    {
        get { return levelScore; }
        set
        {
            levelScore = value;
            // Example: level 5 of world type W is saved under "W.5_levelScore". The key uses
            // LevelNumber at the moment of writing, so changing LevelNumber first sends later
            // writes to other keys.
            ObscuredPrefs.SetInt(string.Format("{0}.{1}_levelScore", levelType, LevelNumber), value);
        }
    }

    public bool IsLevelOpenAnimShowed
    { 
        get { return isLevelOpenAnimShowed; }
        set
        {
            isLevelOpenAnimShowed = value;
            ObscuredPrefs.SetBool(string.Format("{0}.{1}_isLevelOpenAnimShowed", levelType, LevelNumber), isLevelOpenAnimShowed); 
        }
    }

    int levelScore;
    bool isLevelOpenAnimShowed;
    /// <summary>
    /// Kept only in memory; the two-argument constructor sets it to 0 and nothing here saves it.
    /// </summary>
    float _score;

    public float Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
        }
    }

    public LevelModel(int _levelNumber, WorldType _levelType)
    {
        _iconName = string.Empty;

        // Takes the icon of the first booster whose LvlToUnlock equals this level number; with no
        // match it stays empty.
        foreach (var key in BoostersModel.Instance.BoosterDatas)
        {
            if (key.Value.LvlToUnlock == _levelNumber)
            {
                _iconName = key.Value.BoosterIcon;
                break;
            }
        }


        this._levelNumber = _levelNumber;
        this.levelType = _levelType;

        // Level 1 opens through the IsOpen setter, so its flag is saved every time it is built.
        // Other levels stay closed unless a saved flag exists.
        if (this._levelNumber == 1)
        {
            IsOpen = true;
        }
        else if (ObscuredPrefs.HasKey(string.Format("{0}.{1}", levelType.ToString(), LevelNumber)))
        {
            _isOpen = ObscuredPrefs.GetBool(string.Format("{0}.{1}", levelType.ToString(), LevelNumber));
        }

        if (ObscuredPrefs.HasKey(string.Format("{0}.{1}_stars", levelType, LevelNumber)))
        {
            starCount = ObscuredPrefs.GetInt(string.Format("{0}.{1}_stars", levelType, LevelNumber));
        }
        if (ObscuredPrefs.HasKey(string.Format("{0}.{1}_levelScore", levelType, LevelNumber)))
        {
            levelScore = ObscuredPrefs.GetInt(string.Format("{0}.{1}_levelScore", levelType, LevelNumber));
        }
        if (ObscuredPrefs.HasKey(string.Format("{0}.{1}_isLevelOpenAnimShowed", levelType, LevelNumber)))
        {
            isLevelOpenAnimShowed = ObscuredPrefs.GetBool(string.Format("{0}.{1}_isLevelOpenAnimShowed", levelType, LevelNumber));
        }
        _score = 0;
    }

    public LevelModel()
    {
	    // Integer Random.Range excludes the upper bound, so the number is 0 to 99 and the stars 0
	    // to 3. levelType keeps its default value.
	    _levelNumber = Random.Range(0, 100);
	    _isOpen = true;
	    if (_isOpen)
	    {
		    starCount = Random.Range(0, 4); 
	    }
	    else
	    {
		    starCount = 0;
	    }
    }

    public int LevelNumber
    {
        get
        {
	        return _levelNumber;
        }
        set
        {
	        _levelNumber = value;
        }
    }

    public int StarCount
    {
        get
        {
	        return starCount;
        }
        set
        {
	        starCount = value;
	        ObscuredPrefs.SetInt(string.Format("{0}.{1}_stars", levelType, LevelNumber), value);
        }
    }

    public string IconName
    {
        get
        {
            return _iconName;
        }
        set
        {
            _iconName = value;
        }
    }

    public bool IsOpen
    {
        get
        {
	        return _isOpen;
        }
        set
        {
	        _isOpen = value;
	        ObscuredPrefs.SetBool(string.Format("{0}.{1}", levelType.ToString(), LevelNumber), value);
        }
    }

    public void OpenNextLevel()
    {
        // LevelNumber is used directly as the array index. With 10 levels, a number of 10 returns
        // at once, while 9 opens index 9 unless it is already open. The IsOpen setter also saves
        // the change.
        if (_levelNumber > PlayerData.Instance.GetCurrentLevels().Length - 1 || PlayerData.Instance.GetCurrentLevels()[LevelNumber].IsOpen)
            return;

        PlayerData.Instance.GetCurrentLevels()[LevelNumber].IsOpen = true;
    }
}
