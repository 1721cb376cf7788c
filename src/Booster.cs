/*
 * Lists every booster kind and describes one booster with BoosterData. Its static settings are
 * plain fields, while its unlock flags and charge counts live in ObscuredPrefs. Each persisted
 * property reads prefs on every get and writes then rereads on every set, under a key made from
 * BoosterName plus a fixed suffix, so BoosterName must be set and unique before any of them is
 * used. CurrentValue and MaxValue turn charge counts into a booster value from firstChargeValue
 * and otherChargesValue.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Members take implicit int values from 0 in declaration order, so inserting one shifts the value
/// of every later member.
/// </summary>
public enum Booster : int
{
	Nuclear,
	Fury,
	Immortal,
	BoostersChanceUp,
	TrindunAngry,
	TrindunTeleport,
	Armor,
	Clock,
	// In-game pickups from here on, in the order BoostersModel adds them.
	HealsUp,
	Bomb,
	MidBomb,
	BigBomb,
	SkipOne,
	SkipTwo,
	SkipThree,
	AddTimeSmall,
	AddTimeMid,
	AddTimeBig,
	ReduceTimeSmall,
	ReduceTimeMid,
	ReduceTimeBig,
	RandomBooster
}

public class BoosterData
{
	public uint Id;
	public string BoosterName; //UID для префов
	public string BoosterIcon; 
	public Booster BoosterEnum;
	public uint LvlToUnlock;//уровень, на котором выпадает
	public uint increaseByLevel;
	public uint firstChargeValue; //значение бустера первого заряда
	public uint otherChargesValue;//значение бустера всех последующих зарядов
	public string specialSymbol; //заменяемый символ для дескрипшена и тайтла

	/// <summary>
	/// The getters always reload these backing fields from prefs before returning them, so the
	/// fields hold no state of their own.
	/// </summary>
	bool _isUnlock;
	public bool IsUnlock
	{
		get 
		{
			_isUnlock = ObscuredPrefs.GetBool(BoosterName + "IsUnlock");
			return _isUnlock;
		}
		set
		{
			ObscuredPrefs.SetBool (BoosterName + "IsUnlock", value);
			_isUnlock = ObscuredPrefs.GetBool (BoosterName + "IsUnlock");
		}
	}
	
	bool _unlockebleBooster;
	public bool UnlockebleBooster
	{
		get 
		{
			_unlockebleBooster = ObscuredPrefs.GetBool(BoosterName + "UnlockebleBooster");
			return _unlockebleBooster;
		}
		set
		{
			ObscuredPrefs.SetBool (BoosterName + "UnlockebleBooster", value);
			_unlockebleBooster = ObscuredPrefs.GetBool (BoosterName + "UnlockebleBooster");
		}
	}
	public bool BadBooster;
	
	bool _firstTimeInfoShowed;
	public bool FirstTimeInfoShowed
	{
		get 
		{
			_firstTimeInfoShowed = ObscuredPrefs.GetBool(BoosterName + "FirstTimeInfoShowed");
			return _firstTimeInfoShowed;
		}
		set
		{
			ObscuredPrefs.SetBool (BoosterName + "FirstTimeInfoShowed", value);
			_firstTimeInfoShowed = ObscuredPrefs.GetBool (BoosterName + "FirstTimeInfoShowed");
		}
	}
	
	bool _surveBooster;
	public bool SurveBooster
	{
		get 
		{
			_surveBooster = ObscuredPrefs.GetBool(BoosterName + "SurveBooster");
			return _surveBooster;
		}
		set
		{
			ObscuredPrefs.SetBool (BoosterName + "SurveBooster", value);
			_surveBooster = ObscuredPrefs.GetBool (BoosterName + "SurveBooster");
		}
	}
	
	bool _timeBooster;
	public bool TimeBooster
	{
		get 
		{
			_timeBooster = ObscuredPrefs.GetBool(BoosterName + "TimeBooster");
			return _timeBooster;
		}
		set
		{
			ObscuredPrefs.SetBool (BoosterName + "TimeBooster", value);
			_timeBooster = ObscuredPrefs.GetBool (BoosterName + "TimeBooster");
		}
	}
	
	bool _bombBooster;
	public bool BombBooster
	{
		get 
		{
			_bombBooster = ObscuredPrefs.GetBool(BoosterName + "BombBooster");
			return _bombBooster;
		}
		set
		{
			ObscuredPrefs.SetBool (BoosterName + "BombBooster", value);
			_bombBooster = ObscuredPrefs.GetBool (BoosterName + "BombBooster");
		}
	}

	public uint TitleLocalizationTextId;
	public uint DescriptionLocalizationTextId;
	public SpriteData PopupSprite;
	public SpriteData InGameSprite;
	public uint NamelocalizationId;

	uint _currentMaxBoosterCount;
	public uint CurrentMaxBoosterCount
	{
		get
		{
			_currentMaxBoosterCount = ObscuredPrefs.GetUInt (BoosterName + "CurrentMaxCount");
			return _currentMaxBoosterCount;
		}
		set
		{
			ObscuredPrefs.SetUInt (BoosterName + "CurrentMaxCount", value);
			_currentMaxBoosterCount = ObscuredPrefs.GetUInt (BoosterName + "CurrentMaxCount");
		}
	}
	
	uint _maxBoosterCount;
	public uint MaxBoosterCount
	{
		get
		{
			_maxBoosterCount = ObscuredPrefs.GetUInt (BoosterName + "MaxCount");
			return _maxBoosterCount;
		}
		set
		{
			ObscuredPrefs.SetUInt (BoosterName + "MaxCount", value);
			_maxBoosterCount = ObscuredPrefs.GetUInt (BoosterName + "MaxCount");
		}
	}
	
	uint _curentBoosterCount;
	public uint CurentBoosterCount
	{
		get
		{
			_curentBoosterCount = ObscuredPrefs.GetUInt (BoosterName + "CurrentCount");
			return _curentBoosterCount;
		}
		set
		{
			// Stores at most CurrentMaxBoosterCount, compared through Mathf's float overload. With
			// a max of 3, setting 5 stores 3, and while the max is still 0 every set stores 0.
			ObscuredPrefs.SetUInt(BoosterName + "CurrentCount", (uint)Mathf.Min(value, CurrentMaxBoosterCount));
			_curentBoosterCount = ObscuredPrefs.GetUInt (BoosterName + "CurrentCount");
		}
	}
	
	public uint CurrentValue
	{
		get
		{
			// Locked or empty boosters give 0. Otherwise the first charge counts firstChargeValue
			// and each later one otherChargesValue, so 3 charges at 10 and 5 give 10 + 2 × 5 = 20.
			return IsUnlock && CurentBoosterCount > 0 ? firstChargeValue + (CurentBoosterCount - 1) * otherChargesValue : 0;
		}
	}
	
	public uint MaxValue
	{
		get
		{
			// Uses the current cap rather than the held count and ignores IsUnlock, so a locked
			// booster still reports its full value.
			return CurrentMaxBoosterCount > 0 ? firstChargeValue + (CurrentMaxBoosterCount - 1) * otherChargesValue : 0;
		}
	}
	
	public uint FastUnlockPrice;
	public uint BoosterPrice;
	public int[] BoosterMaxCountUpdatePrice;
	public float DropWeigth;

	public IntPair UnlockEpizode { get; set; }
}
