/*
 * Holds the per-battle state of a scene: dictionaries of live units for each unit kind, UI text
 * meshes and animations, booster flags, counters and score tallies. Several property setters act
 * as the point where game events reach the player's saved totals: they add the difference between
 * the new and old value to a PlayerData.Instance field and refresh on-screen text. Spawning starts
 * in SpawnUnitOnScene, which may first run a one-time magic-bot tutorial command and then sends
 * the request to a spawn routine chosen by the world type of the wave in Waves.CurrentUsedWaveId.
 * The UnitsLeftToSpaw* methods derive remaining counts from a target minus CreatedObjects, with
 * the three trindun dictionaries added back.
 */
using Assets.Scripts.Phys;
using CodeStage.AntiCheat.ObscuredTypes;
using DefaultNamespace;
using DG.Tweening;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class GameController : MonoBehaviour, IGoogleAnalytics
{
    public GameObject hiestMenu;

    public Animator[] IngameAnimations;
    [HideInInspector]
    public char[] winOrLose = new char[5];
    public GameObject AddTimer;
    public tk2dTextMesh AddTimeText;
    public InGameTimer inGameTimer;
    [HideInInspector]
    public NotificationWindowController notificationController;

    [SerializeField]
    private Transform _notAUnits;
    /// <summary>
    /// Read-only access to the serialized _notAUnits transform; it is assigned in the Inspector,
    /// not by this code, so it is null if left unset there.
    /// </summary>
    public Transform NotAUnits
    {
        get
        {
                return _notAUnits;
        }
    }

    public tk2dTextMesh counterReverse;
    private TutorialController _tutorialController;

    TutorialPopupController _tutorialPopupController;

    private RandomVideo _randomVideo;

    public Animation mainCameraAnim;
    public tk2dCamera mainCamera;
    private float SPEED_UP = 1.5f;

    private float spAttackDelay = 5f;
    private bool isNotification;
    /// <summary>
    /// Each dictionary maps an int key to live units of one kind; the value type does not always
    /// match the name, e.g. _horses holds Swordsman, _pygmyDemons holds PygmyGod and _crabSmall
    /// holds Crab, so code reading them gets those types.
    /// </summary>
    private Dictionary<int, Pistoler> _pistolers = new Dictionary<int, Pistoler>();
    private Dictionary<int, Rifleman> _riflemans = new Dictionary<int, Rifleman>();
    private Dictionary<int, TntMan> _tntMans = new Dictionary<int, TntMan>();
    private Dictionary<int, LightTank> _lightTanks = new Dictionary<int, LightTank>();
    private Dictionary<int, HeavyTank> _heavyTanks = new Dictionary<int, HeavyTank>();
    private Dictionary<int, Zeppelin> _zeppelins = new Dictionary<int, Zeppelin>();
    private Dictionary<int, Swordsman> _swordsmans = new Dictionary<int, Swordsman>();
    private Dictionary<int, Wolf> _wolves = new Dictionary<int, Wolf>();
    private Dictionary<int, Swordsman> _horses = new Dictionary<int, Swordsman>();
    private Dictionary<int, Copter> _copters = new Dictionary<int, Copter>();
    private Dictionary<int, HeavyCopter> HeavyCopters = new Dictionary<int, HeavyCopter>();
    private Dictionary<int, Missile> _missiles = new Dictionary<int, Missile>();
    private Dictionary<int, BomberPlaner> _planers = new Dictionary<int, BomberPlaner>();
    /// <summary>
    /// The trindun, space trindun and water trindun dictionaries are public and their counts feed
    /// directly into the three UnitsLeftToSpaw* results, so adding or removing entries changes
    /// those counts.
    /// </summary>
    public Dictionary<int, Trindun> _trinduns = new Dictionary<int, Trindun>();
    public Dictionary<int, SpaceTrindun> _spaceTrinduns = new Dictionary<int, SpaceTrindun>();
    public Dictionary<int, WaterTrindun> _waterTrinduns = new Dictionary<int, WaterTrindun>();
    public Dictionary<int, Cow> _cows = new Dictionary<int, Cow>();
    private Dictionary<int, Bee> _bees = new Dictionary<int, Bee>();
    private Dictionary<int, Piranha> _piranhas = new Dictionary<int, Piranha>();
    private Dictionary<int, BeesTroop> _beesTroops = new Dictionary<int, BeesTroop>();
    private Dictionary<int, PiranhaTroop> _piranhaTroops = new Dictionary<int, PiranhaTroop>();
    private Dictionary<int, SpaceShip> _spaceShips = new Dictionary<int, SpaceShip>();
    private Dictionary<int, MeteoriteSmall> _meteoritesSmall = new Dictionary<int, MeteoriteSmall>();
    private Dictionary<int, MeteoriteMedium> _meteoritesMedium = new Dictionary<int, MeteoriteMedium>();
    private Dictionary<int, MeteoriteBig> _meteoritesBig = new Dictionary<int, MeteoriteBig>();
    private Dictionary<int, Submarine> _submarines = new Dictionary<int, Submarine>();
    private Dictionary<int, SubmarineBoss> _submarineBosses = new Dictionary<int, SubmarineBoss>();
    private Dictionary<int, Torpede> _torpedes = new Dictionary<int, Torpede>();
    private Dictionary<int, KatyushaRocket> _katyushaRockets = new Dictionary<int, KatyushaRocket>();
    private Dictionary<int, SpaceRifleman> _SpaceRiflemans = new Dictionary<int, SpaceRifleman>();
    private Dictionary<int, SpacePistoler> _SpacePistolers = new Dictionary<int, SpacePistoler>();
    private Dictionary<int, SpaceTntMan> _SpaceTntMans = new Dictionary<int, SpaceTntMan>();
    private Dictionary<int, SpaceSwordsman> _SpaceSwordsmans = new Dictionary<int, SpaceSwordsman>();
    private Dictionary<int, SmallShip> _smallShips = new Dictionary<int, SmallShip>();
    private Dictionary<int, BigShip> _bigShips = new Dictionary<int, BigShip>();
    private Dictionary<int, SpaceZeppelin> _spaceZeppelins = new Dictionary<int, SpaceZeppelin>();
    private Dictionary<int, WaterRifleman> _waterRiflemans = new Dictionary<int, WaterRifleman>();
    private Dictionary<int, WaterPistoler> _waterPistolers = new Dictionary<int, WaterPistoler>();
    private Dictionary<int, WaterTntMan> _waterTntMans = new Dictionary<int, WaterTntMan>();
    private Dictionary<int, WaterSwordsman> _waterSwordsmans = new Dictionary<int, WaterSwordsman>();
    private Dictionary<int, SpaceMissile> _spaceMissile = new Dictionary<int, SpaceMissile>();

    private Dictionary<int, Biker> _bikers = new Dictionary<int, Biker>();
    private Dictionary<int, Sniper> _snipers = new Dictionary<int, Sniper>();
    private Dictionary<int, Dino> _dinos = new Dictionary<int, Dino>();
    private Dictionary<int, MeteoriteBoss> _meteoriteBosses = new Dictionary<int, MeteoriteBoss>();
    private Dictionary<int, Tesla> _teslas = new Dictionary<int, Tesla>();
    private Dictionary<int, Crab> _crabs = new Dictionary<int, Crab>();
    private Dictionary<int, Katyusha> _katyushas = new Dictionary<int, Katyusha>();
    private Dictionary<int, PygmyGod> _pygmyGods = new Dictionary<int, PygmyGod>();
    private Dictionary<int, Pygmy> _pygmis = new Dictionary<int, Pygmy>();
    private Dictionary<int, PygmyGod> _pygmyDemons = new Dictionary<int, PygmyGod>();
    private Dictionary<int, Crab> _crabSmall = new Dictionary<int, Crab>();


    public bool TrindunDead;

    private GameObject _trindunBody;
    private PlayerData _playerData;

    public Tutorials ObjectsTutorial;
    private Coroutine _spawnCorutine;

    public List<GameObject> UnitsPull;

    [SerializeField] private GameObject shiningPrefab;
    private DateTime timer = DateTime.MinValue;
    private bool showNarrative;
    public int timeParamsCounter = 1;
    public Transform cityBackgroundNear, cityBackgroundMidle, cityBackgroundFar, spaceBackgroundEarth;
    private parallax[] _parallaxs;

    public bool isGameEnd;
    private bool isActivatingFury;
    private bool isActivatingImmortal;
    private bool isActivatingNuclear;
    private bool isActivatingFreeze;
    public Animation goopAnim;
    public tk2dSprite weaponSprite;
    public NuclearEffect nuclearEffect;
    public ParticleSystem brushEffect;
    public ParticleSystem globeEffect;
    public Transform bombTransform;
    public bool isIronMan;
    public bool inSuper;
    public GameObject[] normalBody;
    public GameObject[] ironManBody;
    public GoopaloController goopController;
    public GameObject shield;
    public GameObject fury;
    [SerializeField] private GameObject _l_mace;
    [SerializeField] private GameObject _r_mace;
    private CapsuleCollider2D _lMaceCollider;
    private CapsuleCollider2D _rMaceCollider;
    private bool firstHit = true;

    public tk2dSprite healthSprite;

    private int healthTextValue;

    [SerializeField] private tk2dTextMesh _healthText;
    [SerializeField] private tk2dTextMesh _healthTextDark;

    private Animation _healsValueAnim;
    private int trindunHealthTextValue;

    public tk2dSpriteAnimator assetLoadAnimator;

    public tk2dTextMesh TrindunHealth;
    public tk2dTextMesh TrindunHealthD;
    public GameObject TrindunUi;
    public tk2dSprite TrindunSpriteUi;
    public tk2dSprite TrindunHeart;

    [SerializeField] private tk2dTextMesh _killedCountUi;
    [SerializeField] private tk2dTextMesh _killingCountUi;

    private Animation _killedCountAnim;

    public Animation WaveAnim;

    [SerializeField] private tk2dTextMesh _waveText;

    public tk2dTextMesh WaveCountUi;
    public GameObject waveGo;

    public GameObject TimeGO;

    public tk2dTextMesh TimeText;
    public GameObject ScoreGO;

    [SerializeField] private Animation _comboAnim;

    public GameObject TrindunInviteLeftAnim;
    public GameObject TrindunInviteRightAnim;

    public GameObject SpaceTrindunInviteLeftAnim;
    public GameObject SpaceTrindunInviteRightAnim;

    public GameObject WaterTrindunInviteLeftAnim;
    public GameObject WaterTrindunInviteRightAnim;

    public Transform CurrentTrindunInvite;
    public bool UnitDied;

    [SerializeField]
    private PoolController poolController;
    private Coroutine _firstClickCorutine;

    public Transform[] zonePointsX;
    public Transform[] zonePointsY;
    public Transform[] downLeftNearPath;
    public Transform[] downLeftFarPath;
    public Transform[] downRightNearPath;
    public Transform[] downRightFarPath;
    public Transform[] upLeftPath;
    public Transform[] upRightPath;
    public Transform[] upZone;

    /// <summary>
    /// Exposed as-is through SpawnedUnits, so callers share and can modify this same dictionary
    /// instance.
    /// </summary>
    private Dictionary<int, UnitControl> _spawnedUnits = new Dictionary<int, UnitControl>();
    public ActionBooster actionBooster;
    public bool actionBoosterSpawned;
    public Dictionary<string, int> supersFromBooster = new Dictionary<string, int>();

    private List<BoosterData> _boosterDatas = new List<BoosterData>();
    private bool PopupIsClosed;

    [SerializeField]
    private GameObject _survivalFastTravelButtonsHolder;
    [SerializeField]
    private GameObject _timeFastTravelButtonsHolder;


    int reverseCounter;
    int timeModeCounter;

    public bool needStart;
    public bool isInitialized = true;

    public int TimeModeEnemyCounter
    {
        get;
        set;
    }

    private GoogleAnalyticsV4 _googleAnalytics;

    [HideInInspector]
    public float waterCurrent;
    public GameObject waterLine;
    public NarrativeController NarrativeController;
    public bool SkipRandomVideo;
    public bool roundFinished;
    float TimeBeforeShowWinScreen = 3;
    float DELAY_FOR_LOSE_ANIMATION = 2;

    private GameObject modeController;
    private StoryLevelData storyLevelData;
    private SurvivalLevelData survivalLevelData;
    private TimeLevelData timeLevelData;

    [SerializeField]
    private FixedJoyner2d fixedJoiner;

    public GameObject ToShake;
    public GameObject NotToShake;

    public List<Cloud> clouds = new List<Cloud>();

    /// <summary>
    /// Its Count is subtracted in every UnitsLeftToSpaw* method, so each entry lowers the remaining
    /// count by one.
    /// </summary>
    public Dictionary<int, UnityEngine.GameObject> CreatedObjects = new Dictionary<int, UnityEngine.GameObject>();

    public Action OnGoopaloDie;

    public Action<int> OnNuclearUse;

    public CustomWaypoints waypoints;

    /// <summary>
    /// Static, so the value is shared by every GameController instance and survives while the class
    /// is loaded, not just one scene's controller.
    /// </summary>
    public static FrezableObjects Frezable;
    public static UnFrezableObjects UnFrezable;
    /// <summary>
    /// Starts at 0 and is incremented at the top of each SpawnUnitOnScene call, before the
    /// world-type check, so the first call sees 1 and a call that logs an unknown world still
    /// consumes a number.
    /// </summary>
    int UnitId;
    public bool spawn;
    public bool levelReady;

    [SerializeField] private GameObject _blackAntiClickWindow;

    [HideInInspector]
    public int lastChanceUseCount;

    [HideInInspector]
    public int tapCount;

    [HideInInspector]
    public int swipeCount;

    [HideInInspector]
    public int enemiesCount;

    [HideInInspector]
    public int spawnedCount;

    private int _killed;
    [HideInInspector]
    private int killedWithCombo;
    private int killedWithSuper;

    public Action<float> ScoreChanged;

    /// <summary>
    /// Every booster starts enabled (true) here; the dictionary is built per instance, so changes
    /// affect only this controller.
    /// </summary>
    private Dictionary<Booster, bool> _actionBoostersToUse = new Dictionary<Booster, bool>()
    {
        {Booster.Immortal, true},
        {Booster.Clock, true},
        {Booster.Fury, true},
        {Booster.Nuclear, true},
        {Booster.AddTimeSmall, true},
        {Booster.Bomb, true},
        {Booster.HealsUp, true},
        {Booster.ReduceTimeSmall, true},
        {Booster.SkipOne, true},
        {Booster.AddTimeMid, true},
        {Booster.AddTimeBig, true},
        {Booster.MidBomb, true},
        {Booster.BigBomb, true},
        {Booster.ReduceTimeMid, true},
        {Booster.ReduceTimeBig, true},
        {Booster.RandomBooster, true},
        {Booster.Armor, true},
        {Booster.SkipTwo, true},
        {Booster.SkipThree, true},
    };

    /// <summary>
    /// Starts empty; reading a booster that was never added would throw KeyNotFoundException with
    /// the indexer.
    /// </summary>
    private Dictionary<Booster, float> _actionBoostersChances = new Dictionary<Booster, float>();

    private int unlockedBoostersCount;
    private int weightReduce = 50;
    public bool BoosterUndyingActivated;
    /// <summary>
    /// Field initializers run when the component instance is created, so BoostersModel.Instance
    /// must already exist at that point, and these readonly copies do not follow later changes to
    /// the model.
    /// </summary>
    private readonly float _immortalSeconds = BoostersModel.Instance.ImmortalSeconds;
    private readonly float _furySeconds = BoostersModel.Instance.FurySeconds;

    public IEnumerator ImmortalRepickController;
    public Coroutine FuryRepickController;

    private readonly float _freezeTime = BoostersModel.Instance.FreezTime;
    private int freezeCount;
    public bool NuclearActive;
    private Coroutine AirCheckCorutine;
    private int survivalBotKilledNumbers;
    private float gameTime;
    public int trindunHealth;
    private int _goopaloCurrentHealth;
    private int _goopaloCurrentArmor;
    public bool cutscene;
    private bool _canTap;

    /// <summary>
    /// Expression-bodied, so each read performs a fresh Waves.Instance lookup for the current wave
    /// id rather than caching the world type.
    /// </summary>
    private WorldType _currentWorldType => Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId).WorldType;
    /// <summary>
    /// Lazily cached: the first read calls Resources.FindObjectsOfTypeAll, which in Unity also
    /// returns inactive objects and loaded assets, and later reads return that same array, so
    /// parallax objects created afterward are not included.
    /// </summary>
    public parallax[] Parallaxs
    {
        get
        {
            if (_parallaxs != null)
            {
                return _parallaxs;
            }

            _parallaxs = Resources.FindObjectsOfTypeAll<parallax>();

            return _parallaxs;
        }
    }

    /// <summary>
    /// True while any one of the four activation flags is set; all four must be false for it to
    /// report false.
    /// </summary>
    public bool isActivatingBooster
    {
        get { return
            isActivatingFury ||
            isActivatingImmortal ||
            isActivatingNuclear ||
            isActivatingFreeze;
        }
    }

    /// <summary>
    /// The setter updates only _healthText; _healthTextDark is not touched here.
    /// </summary>
    public int HealthTextValue
    {
        get
        {
            return healthTextValue;
        }
        set
        {
            healthTextValue = value;

            _healthText.text = value.ToString();
        }
    }

    public int TrindunHealthTextValue
    {
        get
        {
            return trindunHealthTextValue;
        }
        set
        {
            trindunHealthTextValue = value;

            TrindunHealth.text = value.ToString();
        }
    }

    public GameObject SurvivalFastTravelButtonsHolder
    {
        get { return _survivalFastTravelButtonsHolder; }
    }

    public GameObject TimeFastTravelButtonsHolder
    {
        get { return _timeFastTravelButtonsHolder; }
    }

    /// <summary>
    /// Negative values are dropped entirely: the stored value and the label both stay as they were,
    /// e.g. setting -1 when the counter is 0 keeps 0 and "(0)", while setting 3 shows "(3)".
    /// </summary>
    public int ReverseCounter
    {
        get { return reverseCounter; }
        set
        {
            if (value >= 0)
            {
                reverseCounter = value;
            }
            else
            {
                return;
            }
            counterReverse.text = string.Format("({0})", reverseCounter);
        }
    }

    public int TimeModeCounter
    {
        get { return timeModeCounter; }
        // Writes to the same counterReverse label as ReverseCounter, so whichever of the two was
        // set last decides the displayed text.
        set
        {
            if (value >= 0)
            {
                timeModeCounter = value;
            }
            else
            {
                return;
            }
            counterReverse.text = string.Format("({0})", timeModeCounter);
        }
    }

    public GoogleAnalyticsV4 GoogleAnalytics()
    {
        return _googleAnalytics;
    }

    /// <summary>
    /// A direct cast of _gameModeController: it throws InvalidCastException when the active
    /// controller is a different mode type, and returns null when no controller is set.
    /// </summary>
    public SurvivalModeController SurvivalModeController
    {
        get
        {
            return ((SurvivalModeController)_gameModeController);
        }
    }

    public SurvivalLevelData SurvivalLevelData
    {
        get
        {
            return survivalLevelData;
        }
    }

    /// <summary>
    /// Same cast pattern as SurvivalModeController, so it is only usable while a TimeModeController
    /// is the active mode controller.
    /// </summary>
    public TimeModeController TimeModeController
    {
        get
        {
            return ((TimeModeController)_gameModeController);
        }
    }

    public TimeLevelData TimeLevelData
    {
        get
        {
            return timeLevelData;
        }
    }

    private IGameModeController _gameModeController;

    /// <summary>
    /// The setter adds one super kill per assignment regardless of how much the value changes, and
    /// the KilledWithSuper++ goes through that property's setter, adding 1 to SuperScore. Freeze
    /// and nuclear kills are tallied independently, while fury kills count only when nuclear is not
    /// active. Example: _killed 4, set to 6 with only fury active gives SuperScore +1, FuryKills +1
    /// and TotalScore +2.
    /// </summary>
    public int Killed
    {
        get
        {
            return _killed;
        }
        set
        {
            if (BoosterFuryActivated || FreezeActive || NuclearActive)
            {
                KilledWithSuper++;
            }

            if (FreezeActive)
            {
                PlayerData.Instance.FreezeKills++;
            }

            if (NuclearActive)
            {
                PlayerData.Instance.NuclearKills++;
            }
            else if (BoosterFuryActivated)
            {
                PlayerData.Instance.FuryKills++;
            }
            // Only the difference is added, so assigning a smaller value lowers TotalScore and
            // reassigning the same value adds 0.
            PlayerData.Instance.TotalScore += value - _killed;

            _killed = value;
        }
    }

    /// <summary>
    /// Every assignment restarts _comboAnim with PlayMode.StopAll, even when the value does not
    /// change, and ComboScore receives the difference, e.g. 3 to 5 adds 2.
    /// </summary>
    public int KilledWithCombo
    {
        get
        {
            return killedWithCombo;
        }
        set
        {
            _comboAnim.Play(PlayMode.StopAll);
            PlayerData.Instance.ComboScore += value - killedWithCombo;
            killedWithCombo = value;
        }
    }

    [HideInInspector]
    public int KilledWithSuper
    {
        get
        {
            return killedWithSuper;
        }
        // Like the other score setters, it forwards only the delta to
        // PlayerData.Instance.SuperScore before storing the new value.
        set
        {
            PlayerData.Instance.SuperScore += value - killedWithSuper;
            killedWithSuper = value;
        }
    }

    private bool _magicUnitSpawned;
    public bool MagicUnitSpawned { get { return _magicUnitSpawned; } set { _magicUnitSpawned = value; } }

    public LoadScreenWindow loadingScreen;

    public SpawnEnvironment spawnEnvironment;

    public FixedJoyner2d FixedJoiner { get { return fixedJoiner; } }

    public Dictionary<int, UnitControl> SpawnedUnits { get { return _spawnedUnits; } }

    /// <summary>
    /// Example: NeedToKill 20, CreatedObjects 8, one trindun entry and none of the other two kinds
    /// gives 20 - 8 + 1 = 13; nothing clamps the result, so it goes negative once CreatedObjects
    /// outgrows the target plus trinduns.
    /// </summary>
    public int UnitsLeftToSpawn()
    {
        return NeedToKill - CreatedObjects.Count + _trinduns.Count + _spaceTrinduns.Count + _waterTrinduns.Count;
    }

    /// <summary>
    /// Same arithmetic as UnitsLeftToSpawn with ReverseCounter as the target, e.g. counter 5 with 5
    /// created objects and no trinduns gives 0.
    /// </summary>
    public int UnitsLeftToSpawWithReversedCounter()
    {
        return ReverseCounter - CreatedObjects.Count + _trinduns.Count + _spaceTrinduns.Count + _waterTrinduns.Count;
    }
        
    /// <summary>
    /// Same arithmetic with TimeModeEnemyCounter as the target.
    /// </summary>
    public int UnitsLeftToSpawWithTimeModeCounter()
    {
        return TimeModeEnemyCounter - CreatedObjects.Count + _trinduns.Count + _spaceTrinduns.Count + _waterTrinduns.Count;
    }

    private int survivalScore;
    private int timeScore;
    private int score;
    private int scoreAdding;
    private bool isBossWave;
    private int needToKill;
    private Coroutine corutine;

    /// <summary>
    /// Spawns one unit with an explicit side (isLeft) and height (isUp) and the given stats, helmet
    /// and magic flags.
    /// </summary>
    public void SpawnUnitOnScene(UnitType unitType, Stats stats, bool isMagic, bool isLeft, bool isUp, bool hasHelmet)
    {
        UnitId++;

        // The tutorial runs only for a magic unit and only while the "MagicBotTutorial" key is
        // absent from ObscuredPrefs; the key is set right after, so later magic spawns skip it
        // across sessions as long as the saved prefs persist.
        if (!ObscuredPrefs.HasKey("MagicBotTutorial") && isMagic)
        {
            CommandInvoker invoker = new CommandInvoker();

            // FindObjectOfType returns the first active TutorialReceiver in the scene; the command
            // is built and run at once through the invoker.
            TutorialReceiver receiver = FindObjectOfType<TutorialReceiver>();

            ICommand showMagicGoblinCmd = new MagicBotCmd(receiver);
            invoker.SetCommand(showMagicGoblinCmd);
            invoker.Run();

            ObscuredPrefs.SetBool("MagicBotTutorial", true);
        }

        // The world type comes from the current wave, so one call routes to exactly one of the
        // classic, space or water spawn routines with the same arguments.
        switch (_currentWorldType)
        {
            case WorldType.CityWorld:
                SpawnClassicUnitOnScene(unitType, stats, isMagic, isLeft, isUp, hasHelmet);
                break;
            case WorldType.SpaceWorld:
                SpawnSpaceUnitOnScene(unitType, stats, isMagic, isLeft, isUp, hasHelmet);
                break;
            case WorldType.WaterWorld:
                SpawnWaterUnitOnScene(unitType, stats, isMagic, isLeft, isUp, hasHelmet);
                break;
            default:
                // An unhandled world type only logs an error; no unit is spawned, though UnitId
                // was already incremented.
                Debug.LogError($"For Current {_currentWorldType}SpawnUnitOnScene Did`t Setted");
                break;

        }
    }

    /// <summary>
    /// Overload for callers that do not pick a side: each direction flag is chosen independently at
    /// random.
    /// </summary>
    public void SpawnUnitOnScene(UnitType unitType, Stats stats, bool isMagic, bool hasHelmet)
    {
        // Random.Range with int arguments excludes the upper bound, so it yields 0 or 1, and
        // Convert.ToBoolean maps those to false or true with roughly equal odds.
        bool isLeft = Convert.ToBoolean(Random.Range(0, 2));
        bool isUp = Convert.ToBoolean(Random.Range(0, 2));

        SpawnUnitOnScene(unitType, stats, isMagic, isLeft, isUp, hasHelmet);
    }

    /// <summary>
    /// Only time mode clears the unit's isNeedToAtackGoopalo flag; in every other mode the flag is
    /// left at whatever value it already had.
    /// </summary>
    private void CheckThatIsNeedToAttackGoopalo(UnitControl control)
    {
        if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            control.isNeedToAtackGoopalo = false;
        }
    }
}
