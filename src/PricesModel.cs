/*
 * Holds the game's fixed prices, rewards and score coefficients in one object, reached through a
 * lazily created shared instance. The constructor fills every table once. After that, most members
 * just return stored values or pick a constant from a switch on an enum. Two lookups depend on
 * outside state or first use: the health price reads the player's current health level from
 * PlayerData, and the store amounts table is filled on its first read.
 */
using System;
using System.Collections.Generic;

public class PricesModel {
	/// <summary>
	/// Set by the Instance getter on first access. The constructor is public, so other separate
	/// instances can still be created.
	/// </summary>
	private static PricesModel _instance;
	public const int PRICE_FOR_INVITE = 500;

	private int _skinPrice;
	public Dictionary<GoopaloSkin, SkinPrice> GoopaloSkinPrice;

	private int _timeModeUnlockkPrice;
	private int _surveUnlickPrice;

	private uint _loteryBuyCost;
	private uint _loteryBuyReward;
	private uint _loteryADSReward;

	private int _baseGoopHealth;
	private int _healthCoef;
	public int MaxGoopaloHealth;
	/// <summary>
	/// Eleven prices, each double the one before, indexed by the player's health level (0 to 10).
	/// The last index matches MaxGoopaloHealth.
	/// </summary>
	private readonly int[] _healthPrice;

	/// <summary>
	/// Returned by reference from LastChanceRizeSurvivalPrice, so a caller that writes into the
	/// array changes the prices for every later reader.
	/// </summary>
	private int[] _lastChanceRizeSurvivalPrice;

	private int _coinsVideoReward;

	private float _storyKilledCoef;
	private readonly float _storyComboCoef;
	private readonly float _storySuperCoef;

	private float _timeModeKilledCoef;
	private readonly float _timeModeComboCoef;
	private readonly float _timeModeSuperCoef;

	private float _survivalKilledCoef;
	private readonly float _survivalComboCoef;
	private readonly float _survivalSuperCoef;

	public const int FB_ACCORN_FOR_LOGIN = 5;

	private Dictionary<ProductID, int> _storeCoinsAmount;

	public const int Return3Gold = 2000;
	public const int Return7Gold = 5000;
	public const int Return12Gold = 8000;

	public readonly int[] SkipSurvivalWaves;
	public readonly int[] TimeAddTime;

	private readonly int _acornsForFacebookShare;

	public ChapterReward[] chapterRewards;

	private int freeCoinsByTutor;


	/// <summary>
	/// Every value is set here and none is changed elsewhere in the class, so the getters below
	/// always return these constants.
	/// </summary>
	public PricesModel () {
		_skinPrice = 4000;

		GoopaloSkinPrice = new Dictionary<GoopaloSkin, SkinPrice> () {
			{ GoopaloSkin.vysh, new SkinPrice(0, 0) },
			{ GoopaloSkin.gycyl, new SkinPrice(300, 0) },
			{ GoopaloSkin.china, new SkinPrice(4000, 0) },
			{ GoopaloSkin.cowboy, new SkinPrice(4000, 0) },
			{ GoopaloSkin.godzila, new SkinPrice(0, 10) },
			{ GoopaloSkin.santa, new SkinPrice(7000, 0) },
			{ GoopaloSkin.kingkong, new SkinPrice(0, 10) },
			{ GoopaloSkin.Sceleton, new SkinPrice(0, 30) },
		};

		_timeModeUnlockkPrice = 20000;
		_surveUnlickPrice = 10000;

		// Evaluates to 600, stored as uint like the two lottery rewards.
		_loteryBuyCost = 100 * 6;
		_loteryBuyReward = 4;
		_loteryADSReward = 2;

		_baseGoopHealth = 30;
		_healthCoef = 10;
		MaxGoopaloHealth = 10;

		_healthPrice = new int[] {  750,
			1500,
			3000,
			6000,
			12000,
			24000,
			48000,
			96000,
			192000,
			384000,
			768000 };

		// Mixes the shared gold constants with literals, giving 2000, 8000, 16000, 32000.
		_lastChanceRizeSurvivalPrice = new int[] {
		Return3Gold,
		Return12Gold,
		16000,
		32000 };

		_coinsVideoReward = 200;

		// Every coefficient is 1f. The non-readonly ones could be reassigned inside the class, but
		// no method here does so.
		_storyKilledCoef = 1f;
		_storyComboCoef = 1f;
		_storySuperCoef = 1f;

		_timeModeKilledCoef = 1f;
		_timeModeComboCoef = 1f;
		_timeModeSuperCoef = 1f;

		_survivalKilledCoef = 1f;
		_survivalComboCoef = 1f;
		_survivalSuperCoef = 1f;

		_storeCoinsAmount = new Dictionary<ProductID, int> ();

		// readonly fixes only the array reference. Callers can still overwrite the elements.
		SkipSurvivalWaves = new int[] { 1, 2 };
		TimeAddTime = new int[] { 1, 2 };

		_acornsForFacebookShare = 3;

		chapterRewards = new ChapterReward[] {
			new ChapterReward("First", 1000, 1, 2),
			new ChapterReward("Secondt", 1250, 1, 3),
			new ChapterReward("Third", 1500, 1, 5),
			new ChapterReward("Fourth", PricesModel.Return3Gold, 2, 6),
			new ChapterReward("Fifth", 2500, 2, 8),
			new ChapterReward("Sixth", 3000, 2, 10),
			new ChapterReward("Seventh", 3500, 3, 12),
			new ChapterReward("Eight", PricesModel.Return7Gold, 3, 14),
			new ChapterReward("Ninth", 7500, 5, 15),
		};

		freeCoinsByTutor = 750;
	}

	/// <summary>
	/// Creates the instance on the first read and returns the same object afterwards. There is no
	/// locking, so the null check assumes single-threaded access.
	/// </summary>
	public static PricesModel Instance {
		get {
			if (_instance == null) {
				_instance = new PricesModel ();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Every defined booster costs 200. Any other enum value, such as an undefined cast, throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public uint GetBoosterPrice (Booster booster) {
		switch (booster) {
			case Booster.Immortal:
				return 200;
			case Booster.Clock:
				return 200;
			case Booster.Nuclear:
				return 200;
			case Booster.Fury:
				return 200;
			case Booster.TrindunTeleport:
				return 200;
			case Booster.TrindunAngry:
				return 200;
			case Booster.BoostersChanceUp:
				return 200;
			case Booster.Armor:
				return 200;
			default:
				throw new ArgumentOutOfRangeException ("booster", booster, null);
		}
	}

	/// <summary>
	/// Immortal is the only booster with a zero unlock price. Unknown values throw as in
	/// GetBoosterPrice.
	/// </summary>
	public uint GetBoosterUnlockPrice (Booster booster) {
		switch (booster) {
			case Booster.Immortal:
				return 0;
			case Booster.Clock:
				return 9000;
			case Booster.Nuclear:
				return 4500;
			case Booster.Fury:
				return 8000;
			case Booster.TrindunTeleport:
				return 5500;
			case Booster.TrindunAngry:
				return 7000;
			case Booster.BoostersChanceUp:
				return 10000;
			case Booster.Armor:
				return 6500;
			default:
				throw new ArgumentOutOfRangeException ("booster", booster, null);
		}
	}

	/// <summary>
	/// Builds a new array on each call, so callers may modify it freely. The four main boosters get
	/// ten entries, the three in the middle get six entries, and Armor gets ten entries whose
	/// second value is already non-zero.
	/// </summary>
	public int[] GetBoosterCurrentMaxUpgradeMax (Booster booster) {
		switch (booster) {
			case Booster.Immortal:
				return new int[] { 0, 0, 750, 1500, 3000, 6000, 12000, 24000, 48000, 96000 };
			case Booster.Clock:
				return new int[] { 0, 0, 750, 1500, 3000, 6000, 12000, 24000, 48000, 96000 };
			case Booster.Nuclear:
				return new int[] { 0, 0, 750, 1500, 3000, 6000, 12000, 24000, 48000, 96000 };
			case Booster.Fury:
				return new int[] { 0, 0, 750, 1500, 3000, 6000, 12000, 24000, 48000, 96000 };
			case Booster.TrindunTeleport:
				return new int[] { 0, 0, 750, 3000, 12000, 48000 };
			case Booster.TrindunAngry:
				return new int[] { 0, 0, 750, 3000, 12000, 48000 };
			case Booster.BoostersChanceUp:
				return new int[] { 0, 0, 750, 3000, 12000, 48000 };
			case Booster.Armor:
				return new int[] { 0, 750, 1500, 3000, 6000, 12000, 24000, 48000, 96000, 192000 };
			default:
				throw new ArgumentOutOfRangeException ("booster", booster, null);
		}
	}

	public int SkinPrice {
		get {
			return _skinPrice;
		}
	}

	public int TimeModeUnlockPrice {
		get {
			return _timeModeUnlockkPrice;
		}
	}

	public int SurveUnlickPrice {
		get {
			return _surveUnlickPrice;
		}
	}

	public uint LoteryBuyCost {
		get { return _loteryBuyCost; }
	}

	public uint LoteryBuyReward {
		get { return _loteryBuyReward; }
	}

	public uint LoteryADSReward {
		get { return _loteryADSReward; }
	}

	public int BaseGoopaloHeals {
		get { return _baseGoopHealth; }
	}

	public int HealthCoef {
		get { return _healthCoef; }
	}

	public int GetCurrentHealthPrice () {
		// Uses the player's health level directly as the index. For example, level 2 gives 3000. A
		// level below 0 or above 10 throws IndexOutOfRangeException.
		return _healthPrice [PlayerData.Instance.GoopaloHealth];
	}

	public int[] LastChanceRizeSurvivalPrice {
		get { return _lastChanceRizeSurvivalPrice; }
	}

	public int CoinsVideoReward {
		get { return _coinsVideoReward; }
	}

	public float StoryKilledCoef {
		get { return _storyKilledCoef; }
	}

	public float StoryComboCoef {
		get { return _storyComboCoef; }
	}

	public float StorySuperCoef {
		get { return _storySuperCoef; }
	}

	public float TimeModeKilledCoef {
		get { return _timeModeKilledCoef; }
	}

	public float TimeModeComboCoef {
		get { return _timeModeComboCoef; }
	}

	public float TimeModeSuperCoef {
		get { return _timeModeSuperCoef; }
	}

	public float SurvivalKilledCoef {
		get { return _survivalKilledCoef; }
	}

	public float SurvivalComboCoef {
		get { return _survivalComboCoef; }
	}

	public float SurvivalSuperCoef {
		get { return _survivalSuperCoef; }
	}

	public Dictionary<ProductID, int> StoreCoinsAmount {
		get {
			// The table is filled only when empty, so the first read populates it and later reads
			// return the same dictionary. If a caller adds any entry first, the fill is skipped
			// entirely. If a caller clears it, the next read refills it.
			if (_storeCoinsAmount.Count > 0) {
				return _storeCoinsAmount;
			}

			// Add would throw on a duplicate key, but the Count check above ensures the table is
			// empty when these run.
			_storeCoinsAmount.Add (ProductID.coins_very_small, 10000);
			_storeCoinsAmount.Add (ProductID.coins_small, 50000);
			_storeCoinsAmount.Add (ProductID.coins_medium, 140000);
			_storeCoinsAmount.Add (ProductID.coins_big, 400000);
			_storeCoinsAmount.Add (ProductID.coins_very_big, 2000000);

			_storeCoinsAmount.Add (ProductID.acorns_small, 10);
			_storeCoinsAmount.Add (ProductID.acorns_medium, 30);
			_storeCoinsAmount.Add (ProductID.acorns_big, 100);

			return _storeCoinsAmount;
		}
	}

	/// <summary>
	/// The time-mode variants cost the same as their plain counterparts: 8000 for the first and
	/// 16000 for the second. Unknown values throw.
	/// </summary>
	public uint GetFasetTravelPrice (FastTravel fastTravel) {
		switch (fastTravel) {
			case FastTravel.FirstFastTravel:
				return 8000;
			case FastTravel.SecondFastTravel:
				return 16000;
			case FastTravel.TimeFirstFastTravel:
				return 8000;
			case FastTravel.TimeSecondFastTravel:
				return 16000;
			default:
				throw new ArgumentOutOfRangeException ("fastTravel", fastTravel, null);
		}
	}

	public int AcornsForFacebookShare {
		get { return _acornsForFacebookShare; }
	}

	public int FreeCoinsByTutor {
		get { return this.freeCoinsByTutor; }
	}
}
