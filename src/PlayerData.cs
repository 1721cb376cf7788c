using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The player's saved state. Every saved value is read from and written to ObscuredPrefs on each
/// access, under the ServerKeys or GeneralData name (or the member's own name where neither names
/// it), so a wipe with ObscuredPrefs.DeleteAll brings back the first-start defaults. Members
/// without a key (current mode, world, level, tutorial type, loading screen picks) live only for
/// this run.
/// </summary>
public class PlayerData
{
    private static PlayerData _instance;

    public static PlayerData Instance
    {
        get
        {
            // Created on first access and kept for the whole run.
            if (_instance == null)
            {
                _instance = new PlayerData();
            }
            return _instance;
        }
    }

    #region DataTweaks
    public readonly int MAX_ENERGY = 5;

    /// <summary>
    /// One energy point comes back per this span while energy is below MAX_ENERGY.
    /// </summary>
    private readonly TimeSpan _energyRestoreTime = TimeSpan.FromMinutes(30);

    /// <summary>
    /// How long the first-time offer stays buyable, counted from the first read of its end time.
    /// </summary>
    private readonly TimeSpan _firstTimeOfferDuration = TimeSpan.FromHours(12);

    /// <summary>
    /// Rewarded videos a player may watch before the cooldown; the charges come back at the start
    /// of the next day.
    /// </summary>
    public readonly int AdsPerDay = 5;

    /// <summary>
    /// Clip names on the creature's Animation, one picked at random for each moment.
    /// </summary>
    public readonly string[] GoopaloWinAnims = { "Win" };
    public readonly string[] GoopaloLoseAnims = { "Dead" };
    public readonly string[] GoopaloLoseAfterTrindunDeathAnims = { "Dead" };
    public readonly string[] GoopaloRespawnAnim = { "Respawn" };

    /// <summary>
    /// Localization ids of the loading-screen tips. No caller names them; these are the ids
    /// between 148 and 174 that no other text uses.
    /// </summary>
    public readonly string[] tipsId = {
        "149", "150", "151", "152", "153", "154", "155", "156", "157", "158", "159", "160", "161",
        "162", "163", "164", "165", "166", "167", "168", "169", "170", "171", "172", "173" };
    #endregion

    /// <summary>
    /// Raised with the new balance whenever Coins is set, which AddCoins and UseCoins go through.
    /// </summary>
    public event Action<int> CoinsChanged;

    private SetGetWorkWhithServerData _server;
    private LevelModel[] _levels;
    private Dictionary<string, string> _commonTexts;
    private Dictionary<Languages, Dictionary<string, string>> _languageTexts;

    private PlayerData()
    {
        ResetRunState();
    }

    #region Run state
    public GameModeType CurrentGameMode { get; set; }

    /// <summary>
    /// Starts at CityWorld: story levels are looked up through the current world before the
    /// level's own world is set.
    /// </summary>
    public WorldType CurrentWorld { get; set; }

    /// <summary>
    /// The world survival and time runs draw their backgrounds from; None draws one at random.
    /// </summary>
    public WorldType SurvivalType { get; set; }

    public LevelModel CurrentLevel { get; set; }

    public string CurrentLevelText { get; set; }

    public FirstLoadMenu CurrenFirstMainMenu { get; set; }

    public TutorialType TutorialType { get; set; }

    public bool IsNotEnoughCoins { get; set; }

    public bool IsNeedToStartGameAfterPopUp { get; set; }

    public bool IsMonsterTesla { get; set; }

    public bool isPlayInFirstLvl { get; set; }

    /// <summary>
    /// True until the menus mark the first load of this run as done; ResetPlayerData sets it again.
    /// </summary>
    public bool FirsLoad { get; set; }

    /// <summary>
    /// Developer switch: energy reads full and is not spent.
    /// </summary>
    public bool Cheating { get; set; }

    /// <summary>
    /// -1 means not picked yet; LoadScreenWindow picks and clears these.
    /// </summary>
    public int LoadingScreenId { get; set; }

    public int loadingTipsId { get; set; }

    private string _loadingScreenCollection;

    /// <summary>
    /// The sprite collection of the loading backgrounds. Empty means the current world's one.
    /// </summary>
    public string ReturnCurrentLoadingScreenCollection
    {
        get
        {
            if (string.IsNullOrEmpty(_loadingScreenCollection))
                return CurrentWorld + "LoadingScreenCollection";
            return _loadingScreenCollection;
        }
        set { _loadingScreenCollection = value; }
    }

    /// <summary>
    /// Drops what this run holds in memory, so the next reads come from what the prefs hold now.
    /// Nothing saved is deleted.
    /// </summary>
    public void ResetPlayerData()
    {
        ResetRunState();
        _levels = null;
        FastTravels = LoadFastTravels();
        TimeFastTravels = LoadTimeFastTravels();
    }

    private void ResetRunState()
    {
        CurrentGameMode = GameModeType.None;
        CurrentWorld = WorldType.CityWorld;
        SurvivalType = WorldType.None;
        CurrentLevel = null;
        CurrentLevelText = string.Empty;
        CurrenFirstMainMenu = FirstLoadMenu.MainMenu;
        TutorialType = TutorialType.None;
        IsNotEnoughCoins = false;
        IsNeedToStartGameAfterPopUp = false;
        IsMonsterTesla = false;
        isPlayInFirstLvl = false;
        FirsLoad = true;
        Cheating = false;
        LoadingScreenId = -1;
        loadingTipsId = -1;
        _loadingScreenCollection = string.Empty;
    }
    #endregion

    #region Server
    /// <summary>
    /// The game's server helper, on its own object that survives scene loads.
    /// </summary>
    public SetGetWorkWhithServerData server
    {
        get
        {
            if (_server == null)
            {
                GameObject serverObject = new GameObject("Server");
                UnityEngine.Object.DontDestroyOnLoad(serverObject);
                _server = serverObject.AddComponent<SetGetWorkWhithServerData>();
            }
            return _server;
        }
    }

    /// <summary>
    /// The last known connection state, kept by the server helper. True until a request fails.
    /// </summary>
    public bool Online
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.Online.ToString(), true); }
        set { ObscuredPrefs.SetBool(ServerKeys.Online.ToString(), value); }
    }

    public bool WorkOffline
    {
        get { return !Online; }
    }

    /// <summary>
    /// Statistic names keep the board's name; the server resets daily and monthly boards itself.
    /// </summary>
    public string GetLeaderboardName(LeaderboardType leaderboard)
    {
        return leaderboard.ToString();
    }
    #endregion

    #region Localization
    /// <summary>
    /// The text of the id in the current language, from the plain table Resources/localization.txt
    /// shipped with the game. An id the table has no text for shows as the id itself.
    /// </summary>
    public string GetLocalization(string id)
    {
        if (_commonTexts == null)
            LoadTexts();
        string text;
        Dictionary<string, string> languageTexts;
        if (_languageTexts.TryGetValue(Language, out languageTexts) && languageTexts.TryGetValue(id, out text))
            return text;
        if (_commonTexts.TryGetValue(id, out text))
            return text;
        return id;
    }

    public string GetLocalization(Month month)
    {
        return GetLocalization(month.ToString());
    }

    /// <summary>
    /// One "id=text" a line, "#" starts a comment, "\n" in a text is a line break. A "[Language]"
    /// line (a Languages name) starts texts for that language only; lines before any such line
    /// serve every language.
    /// </summary>
    private void LoadTexts()
    {
        _commonTexts = new Dictionary<string, string>();
        _languageTexts = new Dictionary<Languages, Dictionary<string, string>>();
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "localization.txt");
        if (!File.Exists(path))
            return;
        Dictionary<string, string> section = _commonTexts;
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Languages language;
            if (line.StartsWith("[") && line.EndsWith("]") && Enum.TryParse(line.Substring(1, line.Length - 2), out language))
            {
                if (!_languageTexts.TryGetValue(language, out section))
                    _languageTexts[language] = section = new Dictionary<string, string>();
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq <= 0)
                continue;
            section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }

    public Languages Language
    {
        get { return (Languages)ObscuredPrefs.GetInt(GeneralData.Language.ToString(), (int)Languages.English); }
        set { ObscuredPrefs.SetInt(GeneralData.Language.ToString(), (int)value); }
    }
    #endregion

    #region Coins
    public int Coins
    {
        get { return ObscuredPrefs.GetInt(GeneralData.Coins.ToString()); }
        set
        {
            ObscuredPrefs.SetInt(GeneralData.Coins.ToString(), value);
            if (CoinsChanged != null)
                CoinsChanged(value);
        }
    }

    public void AddCoins(int amount)
    {
        Coins += amount;
    }

    /// <summary>
    /// Takes the price only when the player has that much; returns whether it was taken.
    /// </summary>
    public bool UseCoins(int price)
    {
        if (Coins < price)
            return false;
        Coins -= price;
        return true;
    }

    public int HardCoins
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.hardmoney.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.hardmoney.ToString(), value); }
    }

    public void AddHardCoins(int amount)
    {
        HardCoins += amount;
    }
    #endregion

    #region Lottery
    public int Lottery
    {
        get { return ObscuredPrefs.GetInt("Lottery"); }
        set { ObscuredPrefs.SetInt("Lottery", value); }
    }

    public void AddLottery(int amount)
    {
        Lottery += amount;
    }

    public bool UseLottery(int amount)
    {
        if (Lottery < amount)
            return false;
        Lottery -= amount;
        return true;
    }

    /// <summary>
    /// When the next free tickets come. Unset it is long past, so the first main menu gives them.
    /// </summary>
    public DateTime TimeToNewLotery
    {
        get { return GetDate(ServerKeys.TimeToNewLotery.ToString()); }
        set { SetDate(ServerKeys.TimeToNewLotery.ToString(), value); }
    }
    #endregion

    #region Energy
    /// <summary>
    /// Energy points; a game costs one. Full on a first start, and one point comes back every
    /// restore span while below MAX_ENERGY.
    /// </summary>
    public int Energy
    {
        get
        {
            if (Cheating || EnergyOff)
                return MAX_ENERGY;
            CalculateEnergy();
            return StoredEnergy;
        }
    }

    private int StoredEnergy
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.energy.ToString(), MAX_ENERGY); }
        set { ObscuredPrefs.SetInt(ServerKeys.energy.ToString(), Mathf.Clamp(value, 0, MAX_ENERGY)); }
    }

    /// <summary>
    /// When the point now being restored started to count.
    /// </summary>
    private DateTime EnergyLastDate
    {
        get { return GetDate(ServerKeys.energyLastDate.ToString()); }
        set { SetDate(ServerKeys.energyLastDate.ToString(), value); }
    }

    /// <summary>
    /// Adds the points restored since the last count, up to MAX_ENERGY.
    /// </summary>
    public void CalculateEnergy()
    {
        int energy = StoredEnergy;
        if (energy >= MAX_ENERGY)
            return;
        DateTime now = AppTimer.AppDateTime;
        DateTime last = EnergyLastDate;
        long restored = (now - last).Ticks / _energyRestoreTime.Ticks;
        if (restored <= 0)
            return;
        if (restored >= MAX_ENERGY - energy)
        {
            StoredEnergy = MAX_ENERGY;
            EnergyLastDate = now;
            return;
        }
        StoredEnergy = energy + (int)restored;
        EnergyLastDate = last + TimeSpan.FromTicks(_energyRestoreTime.Ticks * restored);
    }

    /// <summary>
    /// Time until the next point comes back, or null while energy is full.
    /// </summary>
    public TimeSpan? GetRemainingTime()
    {
        if (Energy >= MAX_ENERGY)
            return null;
        TimeSpan remaining = EnergyLastDate + _energyRestoreTime - AppTimer.AppDateTime;
        return remaining < TimeSpan.Zero ? TimeSpan.Zero : remaining;
    }

    /// <summary>
    /// Spends energy if there is that much; returns whether it was spent.
    /// </summary>
    public bool UseEnergy(int amount)
    {
        if (Cheating || EnergyOff)
            return true;
        CalculateEnergy();
        int energy = StoredEnergy;
        if (energy < amount)
            return false;
        // Leaving full energy starts the restore count.
        if (energy >= MAX_ENERGY)
            EnergyLastDate = AppTimer.AppDateTime;
        StoredEnergy = energy - amount;
        return true;
    }

    /// <summary>
    /// Gives back one energy point (a rewarded video's reward).
    /// </summary>
    public void RestoreEnergy()
    {
        CalculateEnergy();
        StoredEnergy += 1;
    }

    public void RestoreFullEnergy()
    {
        StoredEnergy = MAX_ENERGY;
        EnergyLastDate = AppTimer.AppDateTime;
    }

    public bool EnergyOff
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.EnergyOff.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.EnergyOff.ToString(), value); }
    }

    /// <summary>
    /// Acorns: each one restores full energy or pays for a revive or a skip.
    /// </summary>
    public int EnergyRestore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.EnergyRestore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.EnergyRestore.ToString(), value); }
    }

    public void AddEnergyRestore(int amount)
    {
        EnergyRestore += amount;
    }

    public bool UseEnergyRestore()
    {
        return UseAccorn(1);
    }

    public bool UseAccorn(int amount)
    {
        if (EnergyRestore < amount)
            return false;
        EnergyRestore -= amount;
        return true;
    }

    public bool EnergyTutorialShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.EnergyTutorialShowed.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.EnergyTutorialShowed.ToString(), value); }
    }
    #endregion

    #region Ads
    /// <summary>
    /// Rewarded videos left. Spending the first one of a period sets the cooldown to the start of
    /// the next day; once that has passed, all of them are back.
    /// </summary>
    public int AdsToShow
    {
        get
        {
            CheckAdsCD();
            return ObscuredPrefs.GetInt(ServerKeys.AdsToShow.ToString(), AdsPerDay);
        }
        set
        {
            if (value < AdsPerDay && AdsCdDate <= AppTimer.AppDateTime)
                AdsCdDate = AppTimer.AppDateTime.Date.AddDays(1);
            ObscuredPrefs.SetInt(ServerKeys.AdsToShow.ToString(), value);
        }
    }

    /// <summary>
    /// When spent videos come back.
    /// </summary>
    public DateTime AdsCdDate
    {
        get { return GetDate(ServerKeys.AdsCdDate.ToString()); }
        set { SetDate(ServerKeys.AdsCdDate.ToString(), value); }
    }

    /// <summary>
    /// Gives the videos back once the cooldown has passed.
    /// </summary>
    public void CheckAdsCD()
    {
        if (ObscuredPrefs.GetInt(ServerKeys.AdsToShow.ToString(), AdsPerDay) < AdsPerDay && AdsCdDate <= AppTimer.AppDateTime)
            ObscuredPrefs.SetInt(ServerKeys.AdsToShow.ToString(), AdsPerDay);
    }

    /// <summary>
    /// Counts down once per game start.
    /// </summary>
    public int AdsDelayCounter
    {
        get { return ObscuredPrefs.GetInt(GeneralData.AdsDelayCounter.ToString()); }
        set { ObscuredPrefs.SetInt(GeneralData.AdsDelayCounter.ToString(), value); }
    }

    public bool NoADS
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.NoADS.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.NoADS.ToString(), value); }
    }

    public int GameCount
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.GameCount.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.GameCount.ToString(), value); }
    }
    #endregion

    #region Offers
    public bool FirstTimeOfferBuyable
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.FirstTimeOfferBuyable.ToString(), true); }
        set { ObscuredPrefs.SetBool(ServerKeys.FirstTimeOfferBuyable.ToString(), value); }
    }

    /// <summary>
    /// Unset, the offer starts now: the first read saves now plus the offer's duration.
    /// </summary>
    public DateTime FirstTimeOfferEndTime
    {
        get
        {
            if (!ObscuredPrefs.HasKey(ServerKeys.FirstTimeOfferEndTime.ToString()))
                FirstTimeOfferEndTime = AppTimer.AppDateTime + _firstTimeOfferDuration;
            return GetDate(ServerKeys.FirstTimeOfferEndTime.ToString());
        }
        set { SetDate(ServerKeys.FirstTimeOfferEndTime.ToString(), value); }
    }

    public bool FirstTimeOfferShown
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.FirstTimeOfferShown.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.FirstTimeOfferShown.ToString(), value); }
    }

    public int SessionsAfterFirstTimeOffer
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.SessionsAfterFirstTimeOffer.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.SessionsAfterFirstTimeOffer.ToString(), value); }
    }

    public bool HotOfferBuyable
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.HotOfferBuyable.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.HotOfferBuyable.ToString(), value); }
    }

    public DateTime HotOfferEndTime
    {
        get { return GetDate("HotOfferEndTime"); }
        set { SetDate("HotOfferEndTime", value); }
    }

    public bool HotOfferShown
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.HotOfferShown.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.HotOfferShown.ToString(), value); }
    }

    /// <summary>
    /// Which hot offer runs: 1, 2 or 3.
    /// </summary>
    public int CurrentHotOffer
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.CurrentHotOffer.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.CurrentHotOffer.ToString(), value); }
    }

    public int MoneyNotificationCount
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.MoneyNotificationCount.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.MoneyNotificationCount.ToString(), value); }
    }
    #endregion

    #region Daily rewards
    public int DailyRewardsProgress
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.DailyRewardProgress.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.DailyRewardProgress.ToString(), value); }
    }

    /// <summary>
    /// When the next daily reward may be claimed.
    /// </summary>
    public DateTime DailyRewardLastClaimDate
    {
        get { return GetDate(ServerKeys.DailyRewardLastClaimDate.ToString()); }
        set { SetDate(ServerKeys.DailyRewardLastClaimDate.ToString(), value); }
    }

    public bool PushNotificationOn
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.PushNotificationOn.ToString(), true); }
        set { ObscuredPrefs.SetBool(ServerKeys.PushNotificationOn.ToString(), value); }
    }

    public bool IsFacebookShared
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.IsFacebookShared.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.IsFacebookShared.ToString(), value); }
    }
    #endregion

    #region Creature
    /// <summary>
    /// Health upgrades bought, from 0 to PricesModel.MaxGoopaloHealth.
    /// </summary>
    public int GoopaloHealth
    {
        get { return ObscuredPrefs.GetInt("GoopaloHealth"); }
        set { ObscuredPrefs.SetInt("GoopaloHealth", value); }
    }

    /// <summary>
    /// The creature's health in a game: the base plus one step per upgrade.
    /// </summary>
    public int GetCurrentGoopaloHealth
    {
        get { return PricesModel.Instance.BaseGoopaloHeals + GoopaloHealth * PricesModel.Instance.HealthCoef; }
    }

    public GoopaloSkin GoopSkin
    {
        get { return (GoopaloSkin)ObscuredPrefs.GetInt(ServerKeys.GoopSkin.ToString(), (int)GoopaloSkin.normal); }
        set { ObscuredPrefs.SetInt(ServerKeys.GoopSkin.ToString(), (int)value); }
    }

    /// <summary>
    /// The normal skin is always owned.
    /// </summary>
    public bool SkinBought(GoopaloSkin skin)
    {
        return skin == GoopaloSkin.normal || ObscuredPrefs.GetBool(skin + "Bought");
    }

    /// <summary>
    /// Marks the skin owned; the caller takes the price.
    /// </summary>
    public void BuySkin(GoopaloSkin skin)
    {
        ObscuredPrefs.SetBool(skin + "Bought", true);
    }

    public bool FreeSkinTime
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.FreeSkinTime.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.FreeSkinTime.ToString(), value); }
    }

    public bool FreeSkinTutorialWinShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.FreeSkinTutorialWinShowed.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.FreeSkinTutorialWinShowed.ToString(), value); }
    }

    public static bool FreeSkinIsUnlocked
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.FreeSkinIsUnlocked.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.FreeSkinIsUnlocked.ToString(), value); }
    }

    public int DeathCount
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.DeathCount.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.DeathCount.ToString(), value); }
    }
    #endregion

    #region Story levels
    /// <summary>
    /// One model per story level, in level order, so index i holds level i + 1. Built on first use.
    /// </summary>
    public LevelModel[] GetCurrentLevels()
    {
        if (_levels == null)
        {
            List<int> numbers = new List<int>(StoryModeLevels.Instance.landLevels.Keys);
            numbers.Sort();
            _levels = new LevelModel[numbers.Count];
            for (int i = 0; i < numbers.Count; i++)
            {
                _levels[i] = new LevelModel(numbers[i], StoryModeLevels.Instance.landLevels[numbers[i]].WorldType);
            }
        }
        return _levels;
    }

    /// <summary>
    /// The number of the highest open story level.
    /// </summary>
    public int LastOpenLevel
    {
        get
        {
            int last = 1;
            foreach (LevelModel level in GetCurrentLevels())
            {
                if (level.IsOpen && level.LevelNumber > last)
                    last = level.LevelNumber;
            }
            return last;
        }
    }

    public int PassedChapter
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.PassedChapter.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.PassedChapter.ToString(), value); }
    }

    /// <summary>
    /// False while a passed chapter's reward waits to be shown; none waits on a first start.
    /// </summary>
    public bool IsChapterRewardShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.IsChapterRewardShowed.ToString(), true); }
        set { ObscuredPrefs.SetBool(ServerKeys.IsChapterRewardShowed.ToString(), value); }
    }
    #endregion

    #region Tutorials
    public bool TutorialComplete
    {
        get { return ObscuredPrefs.GetBool(GeneralData.TutorialComplete.ToString()); }
        set { ObscuredPrefs.SetBool(GeneralData.TutorialComplete.ToString(), value); }
    }

    public bool SimpleTutorialComplite
    {
        get { return ObscuredPrefs.GetBool("SimpleTutorialComplite"); }
        set { ObscuredPrefs.SetBool("SimpleTutorialComplite", value); }
    }

    /// <summary>
    /// Setting it marks the first-game tutorials done.
    /// </summary>
    public bool SkipTutorials
    {
        get { return ObscuredPrefs.GetBool("SkipTutorials"); }
        set
        {
            ObscuredPrefs.SetBool("SkipTutorials", value);
            if (value)
            {
                TutorialComplete = true;
                SimpleTutorialComplite = true;
            }
        }
    }

    public bool IsCoinsTutorialShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.IsCoinsTutorialShowed.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.IsCoinsTutorialShowed.ToString(), value); }
    }

    public bool AcornWakeUpTutorial
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.AcornWakeUpTutorial.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.AcornWakeUpTutorial.ToString(), value); }
    }

    public int SurvivalTutorEtap
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.SurvivalTutorEtap.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.SurvivalTutorEtap.ToString(), value); }
    }

    public bool SurvivalTutorShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalTutorShowed.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalTutorShowed.ToString(), value); }
    }

    public int TimeModeTutorEtap
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.TimeModeTutorEtap.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.TimeModeTutorEtap.ToString(), value); }
    }

    public bool TimeModeTutorShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeModeTutorShowed.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeModeTutorShowed.ToString(), value); }
    }

    public bool TimeBonusShowed
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeBonusShowed.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeBonusShowed.ToString(), value); }
    }
    #endregion

    #region Survival and time modes
    public bool TimeModeLvlIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeModeLvlIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeModeLvlIsUnlock.ToString(), value); }
    }

    public static bool TimeModeBought
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeModeBought.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeModeBought.ToString(), value); }
    }

    public static bool SurvivalLvlIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalLvlIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalLvlIsUnlock.ToString(), value); }
    }

    public static bool SurvivalBought
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalBought.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalBought.ToString(), value); }
    }

    public static bool SurvivalWaterLvlIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalWaterWorldUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalWaterWorldUnlock.ToString(), value); }
    }

    public static bool SurvivalSpaceLvlIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalSpaceWorldUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalSpaceWorldUnlock.ToString(), value); }
    }

    public static bool SurvivalRandomLvlIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalRandomWorldUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalRandomWorldUnlock.ToString(), value); }
    }

    /// <summary>
    /// Which survival jumps are open this run, loaded from the saved first and second unlock
    /// flags; GameController saves them back.
    /// </summary>
    public static bool[] FastTravels = LoadFastTravels();

    /// <summary>
    /// The same for the time-mode skips.
    /// </summary>
    public static bool[] TimeFastTravels = LoadTimeFastTravels();

    private static bool[] LoadFastTravels()
    {
        return new bool[] { SurvivalFirstFastTravelIsUnlock, SurvivalSecondFastTravelIsUnlock };
    }

    private static bool[] LoadTimeFastTravels()
    {
        return new bool[] { TimeFirstFastTravelIsUnlock, TimeSecondFastTravelIsUnlock };
    }

    public static bool SurvivalFastTravelIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalFastTravelIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalFastTravelIsUnlock.ToString(), value); }
    }

    public static bool SurvivalFirstFastTravelIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalFirstFastTravelIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalFirstFastTravelIsUnlock.ToString(), value); }
    }

    public static bool SurvivalSecondFastTravelIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalSecondFastTravelIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalSecondFastTravelIsUnlock.ToString(), value); }
    }

    public static bool SurvivalFirstFastTravelIsUnlockBought
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalFirstFastTravelIsUnlockBought.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalFirstFastTravelIsUnlockBought.ToString(), value); }
    }

    public static bool SurvivalSecondFastTravelIsUnlockBought
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.SurvivalSecondFastTravelIsUnlockBought.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.SurvivalSecondFastTravelIsUnlockBought.ToString(), value); }
    }

    public static bool TimeFastTravelIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeFastTravelIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeFastTravelIsUnlock.ToString(), value); }
    }

    public static bool TimeFirstFastTravelIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeFirstFastTravelIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeFirstFastTravelIsUnlock.ToString(), value); }
    }

    public static bool TimeSecondFastTravelIsUnlock
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeSecondFastTravelIsUnlock.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeSecondFastTravelIsUnlock.ToString(), value); }
    }

    public static bool TimeFirstFastTravelIsUnlockBought
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeFirstFastTravelIsUnlockBought.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeFirstFastTravelIsUnlockBought.ToString(), value); }
    }

    public static bool TimeSecondFastTravelIsUnlockBought
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.TimeSecondFastTravelIsUnlockBought.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.TimeSecondFastTravelIsUnlockBought.ToString(), value); }
    }
    #endregion

    #region Leaderboards
    /// <summary>
    /// Best survival score since the last daily leaderboard reward.
    /// </summary>
    public int LeaderBoardScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.LeaderBoardScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.LeaderBoardScore.ToString(), value); }
    }

    public int LeaderBoardMounthlyScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.LeaderBoardMounthlyScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.LeaderBoardMounthlyScore.ToString(), value); }
    }

    public int TimeLeaderBoardScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.TimeLeaderBoardScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.TimeLeaderBoardScore.ToString(), value); }
    }

    public int TimeLeaderBoardMounthlyScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.TimeLeaderBoardMounthlyScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.TimeLeaderBoardMounthlyScore.ToString(), value); }
    }

    /// <summary>
    /// Keeps the best score it is given.
    /// </summary>
    public int MaxSurvivalScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.MaxSurvivalScore.ToString()); }
        set
        {
            if (value > MaxSurvivalScore)
                ObscuredPrefs.SetInt(ServerKeys.MaxSurvivalScore.ToString(), value);
        }
    }

    /// <summary>
    /// Keeps the best score it is given.
    /// </summary>
    public int MaxTimeScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.MaxTimeScore.ToString()); }
        set
        {
            if (value > MaxTimeScore)
                ObscuredPrefs.SetInt(ServerKeys.MaxTimeScore.ToString(), value);
        }
    }

    /// <summary>
    /// When the next daily leaderboard reward may be claimed.
    /// </summary>
    public DateTime LeaderBoardDailyRewardLastClaimDate
    {
        get { return GetDate(ServerKeys.LeaderBoardDailyRewardLastClaimDate.ToString()); }
        set { SetDate(ServerKeys.LeaderBoardDailyRewardLastClaimDate.ToString(), value); }
    }

    public DateTime LeaderBoardMounthlyRewardLastClaimDate
    {
        get { return GetDate(ServerKeys.LeaderBoardMounthlyRewardLastClaimDate.ToString()); }
        set { SetDate(ServerKeys.LeaderBoardMounthlyRewardLastClaimDate.ToString(), value); }
    }

    public static bool LeaderBoardRewardTaken
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.LeaderBoardRewardTaken.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.LeaderBoardRewardTaken.ToString(), value); }
    }

    public static bool LeaderBoardRewardTakenMounthly
    {
        get { return ObscuredPrefs.GetBool(ServerKeys.LeaderBoardRewardTakenMounthly.ToString()); }
        set { ObscuredPrefs.SetBool(ServerKeys.LeaderBoardRewardTakenMounthly.ToString(), value); }
    }
    #endregion

    #region Statistics
    public int TotalScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.TotalScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.TotalScore.ToString(), value); }
    }

    public int ComboScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.ComboScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.ComboScore.ToString(), value); }
    }

    public int SuperScore
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.SuperScore.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.SuperScore.ToString(), value); }
    }

    public int NuclearKills
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.NuclearKills.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.NuclearKills.ToString(), value); }
    }

    public int FuryKills
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.FuryKills.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.FuryKills.ToString(), value); }
    }

    public int FreezeKills
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.FreezeKills.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.FreezeKills.ToString(), value); }
    }

    public int ShieldAbsorb
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.ShieldAbsorb.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.ShieldAbsorb.ToString(), value); }
    }

    public int TrindunTeleports
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.TrindunTeleports.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.TrindunTeleports.ToString(), value); }
    }

    public int BonusPickup
    {
        get { return ObscuredPrefs.GetInt(ServerKeys.BonusPickup.ToString()); }
        set { ObscuredPrefs.SetInt(ServerKeys.BonusPickup.ToString(), value); }
    }
    #endregion

    /// <summary>
    /// Picks one of the items, each with the chance of its weight over the weights' sum. The two
    /// arrays run in step.
    /// </summary>
    public static T ReturnRandomByWeight<T>(T[] items, float[] weights)
    {
        float sum = 0f;
        for (int i = 0; i < items.Length; i++)
        {
            sum += weights[i];
        }
        float random = UnityEngine.Random.Range(0f, sum);
        float total = 0f;
        for (int i = 0; i < items.Length; i++)
        {
            total += weights[i];
            if (random < total)
                return items[i];
        }
        return items[items.Length - 1];
    }

    /// <summary>
    /// Dates are kept as ticks; an unset date is DateTime.MinValue, long past.
    /// </summary>
    private static DateTime GetDate(string key)
    {
        return new DateTime(ObscuredPrefs.GetLong(key, DateTime.MinValue.Ticks));
    }

    private static void SetDate(string key, DateTime value)
    {
        ObscuredPrefs.SetLong(key, value.Ticks);
    }
}

/// <summary>
/// Months numbered as DateTime.Month numbers them, January 1.
/// </summary>
public enum Month
{
    January = 1,
    February,
    March,
    April,
    May,
    June,
    July,
    August,
    September,
    October,
    November,
    December
}
