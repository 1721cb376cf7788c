/*
 * Holds the game's booster catalogue and its fixed tuning values behind a lazily created
 * singleton. The first read of BoosterDatas on an empty dictionary builds 22 BoosterData entries
 * (Id 0 to 21), with prices taken from PricesModel.Instance. On the first run on a device, that
 * build also seeds per-booster capacity fields and then sets a persisted flag in ObscuredPrefs so
 * the seeding is not repeated. The three GetBoosterData overloads, GetLvlupDescriptionByBooster
 * and BoostersIsOpen all go through that shared dictionary or through ObscuredPrefs.
 * ResetBoosterModel drops the singleton, so the next Instance call starts again from an empty
 * dictionary.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Модель с Бустерами
/// </summary>
public class BoostersModel
{


    /// <summary>
    /// Backing field for Instance. It stays null until the first Instance read, and
    /// ResetBoosterModel sets it back to null.
    /// </summary>
    private static BoostersModel _instance;

    /// <summary>
    /// Mirror of the persisted "BoostersIsOpen" flag. The property reads ObscuredPrefs on every
    /// get, so this field never serves as the source of truth.
    /// </summary>
    private bool _boostersIsOpen;


    /// <summary>
    /// Starts empty on purpose: BoosterDatas treats an empty dictionary as "not built yet" and
    /// fills it through CreateBoosterDictionary. Keys are Booster enum values, and each key is
    /// added exactly once during the build.
    /// </summary>
    private Dictionary<Booster, BoosterData> _boosterDatas = new Dictionary<Booster, BoosterData>();

    #region DataTweaks


    /// <summary>
    /// Fixed gameplay numbers exposed only through the getters below. Nothing in this class writes
    /// them after field initialization, so changing one means editing the initializer here.
    /// </summary>
    private float _boosterHideDelay = 2.5f;

    private float _immortalSeconds = 5;

    /// <summary>
    /// Unlike the neighbouring tuning fields, this one is readonly, so even code inside this class
    /// cannot reassign it after construction.
    /// </summary>
    private readonly float _furySeconds = 5;

    private float _freezTime = 5;

    private int _armorFromBooster = 25;

    private int _healsFromBooster = 10;

    private int _dmgFromBooster = 15;

    private int _midDmgFromBooster = 30;

    private int _bigDmgFromBooster = 60;

    /// <summary>
    /// The three skip values step 1, 2, 4 and are not 1, 2, 3. Callers get exactly these numbers
    /// through the SkipOne/SkipTwo/SkipThreeBooster getters.
    /// </summary>
    private int _skipOneBooster = 1;

    private int _skipTwoBooster = 2;

    private int _skipThreeBooster = 4;

    private int _boosterMenuUnlocklvl = 3;
    #endregion

    /// <summary>
    /// Lazy singleton accessor. Every caller shares the one BoostersModel and therefore the one
    /// booster dictionary.
    /// </summary>
    public static BoostersModel Instance
    {
        get
       {
            // Creation happens on the first read, and again after ResetBoosterModel has cleared
            // _instance. The constructor does no work; the dictionary is built later, on the first
            // BoosterDatas access.
            if (_instance == null)
            {
                _instance = new BoostersModel();

            }
            return _instance;
       }
    }

    public Dictionary<Booster, BoosterData> BoosterDatas
    {

        // The getter returns the live dictionary instance, not a copy. Changes callers make to its
        // BoosterData values are seen by every other user of the model.
        get
        {
            // Any() on the empty initial dictionary is false, which triggers the build. Once built
            // with 22 entries, later reads return immediately without rebuilding.
            if (_boosterDatas.Any())
                return _boosterDatas;
            // CreateBoosterDictionary replaces _boosterDatas with a new dictionary instead of
            // filling the existing one. That is why this line re-reads the field rather than
            // holding an earlier reference.
            CreateBoosterDictionary();
            return _boosterDatas;

        }
    }

    public float BoosterHideDelay
    {
        get { return _boosterHideDelay; }
    }

    public float ImmortalSeconds
    {
        get { return _immortalSeconds; }
    }

    public float FurySeconds
    {
        get { return _furySeconds; }
    }

    public float FreezTime
    {
        get { return _freezTime; }
    }

    public int ArmorFromBooster
    {
        get { return _armorFromBooster; }
    }

    public int HealsFromBooster
    {
        get { return _healsFromBooster; }
    }

    public int DmgFromBooster
    {
        get { return _dmgFromBooster; }

    }

    public int MidDmgFromBooster
    {
        get { return _midDmgFromBooster; }

    }

    public int BigDmgFromBooster
    {
        get { return _bigDmgFromBooster; }

    }

    public int SkipOneBooster
    {
        get { return _skipOneBooster; }
    }

    public int SkipTwoBooster
    {
        get { return _skipTwoBooster; }
    }

    public int SkipThreeBooster
    {
        get { return _skipThreeBooster; }
    }

    public int BoosterMenuUnlocklvl
    {
        get { return _boosterMenuUnlocklvl; }
    }

    /// <summary>
    /// Получить описание для максимального значения для данных бустера при апгрейде. 
    /// </summary>
    /// <param name="booster">Бустер о котором нужна информация</param>
    /// <returns>Вернёт строку с описанием эффекта при апгрейде для данного бустера</returns>
    public string GetLvlupDescriptionByBooster(Booster booster)
    {
        string[] localization=new string[6];
        // Every localization lookup in the switch goes through this one PlayerData instance.
        PlayerData mainData = PlayerData.Instance;
        // Only the eight upgradeable boosters have cases. Asking for any other booster (HealsUp,
        // the bombs, skips, time boosters, RandomBooster) reaches the default branch and throws.
        switch (booster)
        {
            case Booster.Immortal:
                // Ten entries, indexed 0 to 9. The text shown is picked by CurrentMaxBoosterCount
                // / increaseByLevel, computed in the return below.
                localization=new string[]
                {
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                mainData.GetLocalization("123"),
                };
                // Integer division turns the current capacity into a step index. For Immortal with
                // increaseByLevel 1 and the first-run CurrentMaxBoosterCount of 2, the index is 2
                // / 1 = 2, so the third entry is returned. GetBoosterData is called twice per
                // return, once for each operand.
                return localization[this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel];
            case Booster.Clock:
                localization=new string[]
                {
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                };
                // Clock uses the same rule. Its increaseByLevel is 1, so the index equals
                // CurrentMaxBoosterCount directly, for example 2 on first run.
                return localization[this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel];
            case Booster.Nuclear:
                localization=new string[]
                {
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                };
                // Nuclear has increaseByLevel 1 as well, so the index is the current capacity
                // itself.
                return localization[this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel];
            case Booster.Fury:
                localization = new string[]
                {
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),

                    };
                // Fury likewise indexes by its raw CurrentMaxBoosterCount, because its
                // increaseByLevel is 1.
                return localization[this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel];
            case Booster.TrindunTeleport:
                // The table for TrindunTeleport has only six entries, indices 0 to 5, which is
                // shorter than the ten-entry tables above.
                localization = new string[]
                {
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),
                    mainData.GetLocalization("123"),

                };
                // The index is CurrentMaxBoosterCount / 1. With the first-run value of 2 this
                // picks the third of the six strings.
                return localization[this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel];
            case Booster.TrindunAngry:
                // Index 0 is an empty string, so a capacity that divides down to 0 yields no text.
                // The other entries come from localization keys, and indices 1 and 2 use the same
                // key.
                localization = new string[]
                {
                    string.Empty,
                    mainData.GetLocalization("127"),
                    mainData.GetLocalization("127"),
                    mainData.GetLocalization("128"),
                    mainData.GetLocalization("129"),
                    mainData.GetLocalization("130"),
                };
                // On first run CurrentMaxBoosterCount is 2 and increaseByLevel is 1, which selects
                // index 2.
                return localization[this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel];
            case Booster.BoostersChanceUp:
                // Each entry is the localized label followed by a number and "%". C# string
                // concatenation turns the int into text, so index 0 reads label + "2%" and each
                // later index adds 2 more, up to label + "12%".
                localization = new string[]
                {
                    mainData.GetLocalization("125")+2+"%",
                    mainData.GetLocalization("125")+4+"%",
                    mainData.GetLocalization("125")+6+"%",
                    mainData.GetLocalization("125")+8+"%",
                    mainData.GetLocalization("125")+10+"%",
                    mainData.GetLocalization("125")+12+"%",

                };
                // Worked example: the first-run CurrentMaxBoosterCount of 2 divided by
                // increaseByLevel 1 gives index 2, so the text is the label followed by "6%".
                return localization[
                        this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel
                    ];
            case Booster.Armor:
                // All eleven entries are identical: the localized label followed by Armor's
                // increaseByLevel, which is 10 in the dictionary built by CreateBoosterDictionary.
                // Each element calls GetBoosterData again to read that value.
                localization = new string[]
                {
                    mainData.GetLocalization("126")+ this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,
                   mainData.GetLocalization("126") + this.GetBoosterData(booster).increaseByLevel,

                };
                // Armor's increaseByLevel is 10, so capacity is counted in steps of ten. The
                // first-run CurrentMaxBoosterCount of 10 gives index 10 / 10 = 1, and a capacity
                // of 100 gives index 10, the last of the eleven entries.
                return localization[
                        this.GetBoosterData(booster).CurrentMaxBoosterCount / this.GetBoosterData(booster).increaseByLevel
                    ];
            default:
                // Thrown for every Booster value without a case above, so callers must only ask
                // about the eight upgradeable boosters.
                throw new ArgumentOutOfRangeException("booster", booster, null);
        }
    }

    /// <summary>
    /// Builds the full set of 22 booster entries into a new dictionary and installs it on this
    /// instance. If the persisted "MaxCountSetted" flag is not set yet, it also seeds the capacity
    /// fields of the eight upgradeable boosters and then sets that flag.
    /// </summary>
    private void CreateBoosterDictionary()  //Create Dictionary For Android
    {
        // The unlock, purchase and upgrade prices for each upgradeable booster are read from
        // PricesModel at build time. This makes the booster catalogue depend on the PricesModel
        // singleton being usable when BoosterDatas is first read.
        PricesModel prices = PricesModel.Instance;
        // An alias for this instance. The later `model._boosterDatas = dict` therefore replaces
        // the field on the same object that is building the dictionary.
        BoostersModel model =  this;
        // The entries go into a local dictionary first. The shared field only changes once all 22
        // entries have been added.
        var dict = new Dictionary<Booster, BoosterData>();
        // The first eight entries describe boosters the player can upgrade. Each one carries
        // charge values, increaseByLevel, unlock level and episode, three prices, localization ids
        // and a popup sprite. Dictionary.Add throws on a repeated key, so each Booster value may
        // appear only once here.
        dict.Add(Booster.Immortal, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 5,
            UnlockebleBooster = true,
            UnlockEpizode = new IntPair(1,5),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Immortal),
            BoosterPrice = prices.GetBoosterPrice(Booster.Immortal),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Immortal),
            DropWeigth = 80,
            Id = 0,
            BoosterEnum = Booster.Immortal,
            BoosterName = "Immortal",
            NamelocalizationId = 65,
            DescriptionLocalizationTextId = 66,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "Immortal",
                                SpriteAtlasName = "BoostersV2Collection",
                                SpriteAnimationName = "Immortal"
                            },

        });
        dict.Add(Booster.Fury, new BoosterData()
        {
            firstChargeValue=1,
            otherChargesValue=1,
            specialSymbol=string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 22,
            UnlockebleBooster = true,
            UnlockEpizode = new IntPair(3, 4),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Fury),
            BoosterPrice = prices.GetBoosterPrice(Booster.Fury),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Fury),
            DropWeigth = 80,
            Id=1,
            BoosterEnum = Booster.Fury,
            BoosterName = "Fury",
            NamelocalizationId = 63,
            DescriptionLocalizationTextId = 64,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "GoopaloFury",
                                SpriteAtlasName = "BoostersV2Collection",
                                SpriteAnimationName = "Fury"

                            },

        });
        // Unlike Immortal, Fury, Armor, Nuclear and Clock, this entry does not set
        // UnlockebleBooster, so the property keeps the default value that BoosterData gives it.
        // The same holds for TrindunTeleport and BoostersChanceUp.
        dict.Add(Booster.TrindunAngry, new BoosterData()
        {
            firstChargeValue=1,
            otherChargesValue=1,
            specialSymbol=string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 35,
            UnlockEpizode = new IntPair(4, 5),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.TrindunAngry),
            BoosterPrice = prices.GetBoosterPrice(Booster.TrindunAngry),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.TrindunAngry),
            DropWeigth = 10,
            Id=2,
            BoosterEnum=Booster.TrindunAngry,
            BoosterName= "TrindunAngry",
            NamelocalizationId = 25,
            DescriptionLocalizationTextId = 33,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "TrindunAttack",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.TrindunTeleport, new BoosterData()
        {
            firstChargeValue=1,
            otherChargesValue=1,
            specialSymbol=string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 10,
            UnlockEpizode = new IntPair(2, 4),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.TrindunTeleport),
            BoosterPrice = prices.GetBoosterPrice(Booster.TrindunTeleport),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.TrindunTeleport),
            DropWeigth = 10,
            Id=3,
            BoosterEnum=Booster.TrindunTeleport,
            BoosterName= "TrindunTeleport",
            NamelocalizationId = 24,
            DescriptionLocalizationTextId = 32,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "TrindunTeleport",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        // increaseByLevel is 10 here, while the other upgradeable boosters use 1.
        // GetLvlupDescriptionByBooster divides Armor's capacity by this value, and its description
        // text appends this number.
        dict.Add(Booster.Armor, new BoosterData()
        {
            firstChargeValue=1,
            otherChargesValue=1,
            specialSymbol=string.Empty,
            increaseByLevel = 10,
            LvlToUnlock = 8,
            UnlockebleBooster = true,
            UnlockEpizode = new IntPair(1, 8),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Armor),
            BoosterPrice = prices.GetBoosterPrice(Booster.Armor),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Armor),
            DropWeigth = 80,
            Id=4,
            BoosterEnum=Booster.Armor,
            BoosterName= "Armor",
            NamelocalizationId = 27,
            DescriptionLocalizationTextId = 35,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "armor",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.Nuclear, new BoosterData()
        {
            firstChargeValue=1,
            otherChargesValue=1,
            specialSymbol=string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 3,
            UnlockebleBooster = true,
            UnlockEpizode = new IntPair(1, 3),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Nuclear),
            BoosterPrice = prices.GetBoosterPrice(Booster.Nuclear),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Nuclear),
            DropWeigth = 80,
            Id=5,
            BoosterEnum=Booster.Nuclear,
            BoosterName= "Nuclear",
            NamelocalizationId = 23,
            DescriptionLocalizationTextId = 31,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "bulava",
                                SpriteAtlasName = "BoostersV2Collection",
                                SpriteAnimationName = "Nuclear"
                            },
        });
        dict.Add(Booster.Clock, new BoosterData()
        {
            firstChargeValue=1,
            otherChargesValue=1,
            specialSymbol=string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 15,
            UnlockebleBooster = true,
            UnlockEpizode = new IntPair(2, 7),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Clock),
            BoosterPrice = prices.GetBoosterPrice(Booster.Clock),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Clock),
            DropWeigth = 80,
            Id=6,
            BoosterEnum=Booster.Clock,
            BoosterName= "Clock",
            NamelocalizationId = 21,
            DescriptionLocalizationTextId = 30,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "clock",
                                SpriteAtlasName = "BoostersV2Collection",
                                SpriteAnimationName = "Freez"
                            },
        });
        // This is the only upgradeable entry with a charge value of 2 and the "%" symbol. Its
        // DropWeigth of 2 is far below the 80 used by most of the other upgradeable boosters.
        dict.Add(Booster.BoostersChanceUp, new BoosterData()
        {
            firstChargeValue=2,
            otherChargesValue=2,
            specialSymbol="%",
            increaseByLevel = 1,
            LvlToUnlock = 53,
            UnlockEpizode = new IntPair(5, 8),
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.BoostersChanceUp),
            BoosterPrice = prices.GetBoosterPrice(Booster.BoostersChanceUp),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.BoostersChanceUp),
            DropWeigth = 2f,
            Id=7,
            BoosterEnum=Booster.BoostersChanceUp,
            BoosterName= "BoostersChanceUp",
            NamelocalizationId = 26,
            DescriptionLocalizationTextId = 34,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "MagicBot",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        // From here on, the entries describe boosters that cannot be upgraded. They are marked
        // unlocked with their first-time info already shown and have a price of 0. They set no
        // increaseByLevel, and GetLvlupDescriptionByBooster has no case for them.
        dict.Add(Booster.HealsUp, new BoosterData()
        {
            DropWeigth = 80,
            Id=8,
            BoosterEnum=Booster.HealsUp,
            BoosterName= "HealsUp",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,
        });
        // The three bomb entries are the only ones with both BadBooster and BombBooster set. Their
        // drop weights fall from 45 to 35 to 15 as the bomb size grows.
        dict.Add(Booster.Bomb, new BoosterData()
        {
            DropWeigth = 45,
            Id=9,
            BadBooster = true,
            BoosterEnum=Booster.Bomb,
            BoosterName= "Bomb",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BombBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.MidBomb, new BoosterData()
        {
            DropWeigth = 35,
            Id=10,
            BadBooster = true,
            BoosterEnum=Booster.MidBomb,
            BoosterName= "MidBomb",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BombBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.BigBomb, new BoosterData()
        {
            DropWeigth = 15,
            Id=11,
            BadBooster = true,
            BoosterEnum=Booster.BigBomb,
            BoosterName= "BigBomb",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BombBooster = true,
            BoosterPrice = 0,

        });
        // The skip entries are the only ones with SurveBooster set. Their weights fall from 50 to
        // 35 to 25.
        dict.Add(Booster.SkipOne, new BoosterData()
        {
            DropWeigth = 50,
            Id=12,
            BoosterEnum=Booster.SkipOne,
            BoosterName= "SkipOne",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            SurveBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.SkipTwo, new BoosterData()
        {
            DropWeigth = 35,
            Id=13,
            BoosterEnum=Booster.SkipTwo,
            BoosterName= "SkipTwo",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            SurveBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.SkipThree, new BoosterData()
        {
            DropWeigth = 25,
            Id=14,
            BoosterEnum=Booster.SkipThree,
            BoosterName= "SkipThree",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            SurveBooster = true,
            BoosterPrice = 0,

        });
        // Entries with TimeBooster set come in two groups. The Add* group has no BadBooster flag,
        // while the Reduce* group below is also marked BadBooster. Within each group the weights
        // fall from 80 to 40 to 20.
        dict.Add(Booster.AddTimeSmall, new BoosterData()
        {
            DropWeigth = 80,
            Id=15,
            BoosterEnum=Booster.AddTimeSmall,
            BoosterName= "AddTimeSmall",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.AddTimeMid, new BoosterData()
        {
            DropWeigth = 40,
            Id=16,
            BoosterEnum=Booster.AddTimeMid,
            BoosterName= "AddTimeMid",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.AddTimeBig, new BoosterData()
        {
            DropWeigth = 20,
            Id=17,
            BoosterEnum=Booster.AddTimeBig,
            BoosterName= "AddTimeBig",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.ReduceTimeSmall, new BoosterData()
        {
            DropWeigth = 80,
            Id=18,
            BadBooster = true,
            BoosterEnum=Booster.ReduceTimeSmall,
            BoosterName= "ReduceTimeSmall",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.ReduceTimeMid, new BoosterData()
        {
            DropWeigth = 40,
            Id=19,
            BadBooster = true,
            BoosterEnum=Booster.ReduceTimeMid,
            BoosterName= "ReduceTimeMid",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.ReduceTimeBig, new BoosterData()
        {
            DropWeigth = 20,
            Id=20,
            BadBooster = true,
            BoosterEnum=Booster.ReduceTimeBig,
            BoosterName= "ReduceTimeBig",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        // RandomBooster sets FirstTimeInfoShowed but not IsUnlock, unlike the other
        // non-upgradeable entries. Its IsUnlock therefore keeps the BoosterData default.
        dict.Add(Booster.RandomBooster, new BoosterData()
        {
            DropWeigth = 35,
            Id=21,
            BoosterEnum=Booster.RandomBooster,
            BoosterName= "RandomBooster",
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,
        });
        // The dictionary must be installed before the seeding block below, because that block
        // indexes _boosterDatas. Indexing the earlier, empty dictionary would throw
        // KeyNotFoundException.
        model._boosterDatas = dict;


        // The flag lives in ObscuredPrefs, so it persists across sessions and across
        // ResetBoosterModel. Once it is set, later builds skip this block, and these capacity
        // fields keep whatever value each newly constructed BoosterData holds.
        if (!ObscuredPrefs.GetBool("MaxCountSetted"))
        {
            // The starting capacity is 2 for every upgradeable booster except Armor. Through
            // GetLvlupDescriptionByBooster this selects description index 2 for them.
            _boosterDatas[Booster.Immortal].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Fury].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Clock].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Nuclear].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.TrindunAngry].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.TrindunTeleport].CurrentMaxBoosterCount = 2;
            // Armor's capacity is on a ten-times scale: it starts at 10 with a ceiling of 100.
            // Divided by its increaseByLevel of 10, that spans description indices 1 to 10.
            _boosterDatas[Booster.Armor].CurrentMaxBoosterCount = 10;
            _boosterDatas[Booster.BoostersChanceUp].CurrentMaxBoosterCount = 2;

            _boosterDatas[Booster.Immortal].MaxBoosterCount = 10;
            _boosterDatas[Booster.Fury].MaxBoosterCount = 10;
            _boosterDatas[Booster.Clock].MaxBoosterCount = 10;
            _boosterDatas[Booster.Nuclear].MaxBoosterCount = 10;
            // The two Trindun boosters and BoostersChanceUp get a ceiling of 6. The other
            // single-step boosters get 10.
            _boosterDatas[Booster.TrindunAngry].MaxBoosterCount = 6;
            _boosterDatas[Booster.TrindunTeleport].MaxBoosterCount = 6;
            _boosterDatas[Booster.Armor].MaxBoosterCount = 100;
            _boosterDatas[Booster.BoostersChanceUp].MaxBoosterCount = 6;

            // The flag is set only after all sixteen assignments, so an exception partway through
            // would leave it unset and the seeding would run again on the next build.
            ObscuredPrefs.SetBool("MaxCountSetted", true);
        }

    }

    /// <summary>
    /// Builds the same 22 keys and Ids as CreateBoosterDictionary and installs them the same way.
    /// The data differs: this variant sets BoosterIcon, uses other drop weights, unlock levels and
    /// Armor step, has no UnlockEpizode, SpriteAnimationName, BombBooster or SurveBooster values,
    /// and its first-run block also seeds a current count.
    /// </summary>
    private void CreateBoosterDictionaryPC() //Not In Used Now
    {
        PricesModel prices = PricesModel.Instance;
        BoostersModel model =  this;
        var dict = new Dictionary<Booster, BoosterData>();
        dict.Add(Booster.Immortal, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 5,
            UnlockebleBooster = true,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Immortal),
            BoosterPrice = prices.GetBoosterPrice(Booster.Immortal),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Immortal),
            DropWeigth = 100f,
            Id = 0,
            BoosterEnum = Booster.Immortal,
            BoosterName = "Immortal",
            BoosterIcon = "ImmortalBooster",
            NamelocalizationId = 65,
            DescriptionLocalizationTextId = 66,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "Immortal",
                                SpriteAtlasName = "BoostersV2Collection"
                            },

        });
        dict.Add(Booster.Fury, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 20,
            UnlockebleBooster = true,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Fury),
            BoosterPrice = prices.GetBoosterPrice(Booster.Fury),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Fury),
            DropWeigth = 100,
            Id = 1,
            BoosterEnum = Booster.Fury,
            BoosterName = "Fury",
            BoosterIcon = "Fury",
            NamelocalizationId = 63,
            DescriptionLocalizationTextId = 64,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "GoopaloFury",
                                SpriteAtlasName = "BoostersV2Collection"
                            },

        });
        dict.Add(Booster.TrindunAngry, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
           increaseByLevel = 1,
            LvlToUnlock = 61,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.TrindunAngry),
            BoosterPrice = prices.GetBoosterPrice(Booster.TrindunAngry),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.TrindunAngry),
            DropWeigth = 10,
            Id = 2,
            BoosterEnum = Booster.TrindunAngry,
            BoosterName = "TrindunAngry",
            BoosterIcon = "TrindunAgroBooster",
            NamelocalizationId = 25,
            DescriptionLocalizationTextId = 33,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName ="TrindunAttack",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.TrindunTeleport, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 13,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.TrindunTeleport),
            BoosterPrice = prices.GetBoosterPrice(Booster.TrindunTeleport),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.TrindunTeleport),
            DropWeigth = 10,
            Id = 3,
            BoosterEnum = Booster.TrindunTeleport,
            BoosterName = "TrindunTeleport",
            BoosterIcon = "TrindunTeleportBoster",
            NamelocalizationId = 24,
            DescriptionLocalizationTextId = 32,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "TrindunTeleport",
                                SpriteAtlasName = "BoostersV2Collection"
                            },

        });
        // Armor steps by 15 here, and its first-run capacity below is 50 with a ceiling of 150.
        dict.Add(Booster.Armor, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
           increaseByLevel = 15,
            LvlToUnlock = 35,
            UnlockebleBooster = true,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Armor),
            BoosterPrice = prices.GetBoosterPrice(Booster.Armor),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Armor),
            DropWeigth = 100f,
            Id = 4,
            BoosterEnum = Booster.Armor,
            BoosterName = "Armor",
            BoosterIcon = "ArmorUp",
            NamelocalizationId = 27,
            DescriptionLocalizationTextId = 35,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "armor",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.Nuclear, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 15,
            UnlockebleBooster = true,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Nuclear),
            BoosterPrice = prices.GetBoosterPrice(Booster.Nuclear),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Nuclear),
            DropWeigth = 100f,
            Id = 5,
            BoosterEnum = Booster.Nuclear,
            BoosterName = "Nuclear",
            BoosterIcon = "Nuclear",
            NamelocalizationId = 23,
            DescriptionLocalizationTextId = 31,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "bulava",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.Clock, new BoosterData()
        {
            firstChargeValue = 1,
            otherChargesValue = 1,
            specialSymbol = string.Empty,
            increaseByLevel = 1,
            LvlToUnlock = 10,
            UnlockebleBooster = true,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.Clock),
            BoosterPrice = prices.GetBoosterPrice(Booster.Clock),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.Clock),
            DropWeigth = 90,
            Id = 6,
            BoosterEnum = Booster.Clock,
            BoosterName = "Clock",
            BoosterIcon = "Freez",
            NamelocalizationId = 21,
            DescriptionLocalizationTextId = 30,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "clock",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.BoostersChanceUp, new BoosterData()
        {
            firstChargeValue = 3,
            otherChargesValue = 3,
            specialSymbol = "%",
           increaseByLevel = 1,
            LvlToUnlock = 61,
            FastUnlockPrice = prices.GetBoosterUnlockPrice(Booster.BoostersChanceUp),
            BoosterPrice = prices.GetBoosterPrice(Booster.BoostersChanceUp),
            BoosterMaxCountUpdatePrice = prices.GetBoosterCurrentMaxUpgradeMax(Booster.BoostersChanceUp),
            DropWeigth = 2f,
            Id = 7,
            BoosterEnum = Booster.BoostersChanceUp,
            BoosterName = "BoostersChanceUp",
            BoosterIcon = "MagigBoosterSpawnMultiplayer",
            NamelocalizationId = 26,
            DescriptionLocalizationTextId = 34,
            PopupSprite =
                            new SpriteData()
                            {
                                SpriteName = "MagicBot",
                                SpriteAtlasName = "BoostersV2Collection"
                            },
        });
        dict.Add(Booster.HealsUp, new BoosterData()
        {
            DropWeigth = 80,
            Id = 8,
            BoosterEnum = Booster.HealsUp,
            BoosterName = "HealsUp",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,
        });
        dict.Add(Booster.Bomb, new BoosterData()
        {
            DropWeigth = 75,
            Id = 9,
            BadBooster = true,
            BoosterEnum = Booster.Bomb,
            BoosterName = "Bomb",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.MidBomb, new BoosterData()
        {
            DropWeigth = 55,
            Id = 10,
            BadBooster = true,
            BoosterEnum = Booster.MidBomb,
            BoosterName = "MidBomb",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.BigBomb, new BoosterData()
        {
            DropWeigth = 40,
            Id = 11,
            BadBooster = true,
            BoosterEnum = Booster.BigBomb,
            BoosterName = "BigBomb",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.SkipOne, new BoosterData()
        {
            DropWeigth = 75,
            Id = 12,
            BoosterEnum = Booster.SkipOne,
            BoosterName = "SkipOne",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.SkipTwo, new BoosterData()
        {
            DropWeigth = 55,
            Id = 13,
            BoosterEnum = Booster.SkipTwo,
            BoosterName = "SkipTwo",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.SkipThree, new BoosterData()
        {
            DropWeigth = 45,
            Id = 14,
            BoosterEnum = Booster.SkipThree,
            BoosterName = "SkipThree",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.AddTimeSmall, new BoosterData()
        {
            DropWeigth = 75,
            Id = 15,
            BoosterEnum = Booster.AddTimeSmall,
            BoosterName = "AddTimeSmall",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.AddTimeMid, new BoosterData()
        {
            DropWeigth = 55,
            Id = 16,
            BoosterEnum = Booster.AddTimeMid,
            BoosterName = "AddTimeMid",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.AddTimeBig, new BoosterData()
        {
            DropWeigth = 40,
            Id = 17,
            BoosterEnum = Booster.AddTimeBig,
            BoosterName = "AddTimeBig",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.ReduceTimeSmall, new BoosterData()
        {
            DropWeigth = 75,
            Id = 18,
            BadBooster = true,
            BoosterEnum = Booster.ReduceTimeSmall,
            BoosterName = "ReduceTimeSmall",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.ReduceTimeMid, new BoosterData()
        {
            DropWeigth = 55,
            Id = 19,
            BadBooster = true,
            BoosterEnum = Booster.ReduceTimeMid,
            BoosterName = "ReduceTimeMid",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.ReduceTimeBig, new BoosterData()
        {
            DropWeigth = 40,
            Id = 20,
            BadBooster = true,
            BoosterEnum = Booster.ReduceTimeBig,
            BoosterName = "ReduceTimeBig",
            IsUnlock = true,
            FirstTimeInfoShowed = true,
            TimeBooster = true,
            BoosterPrice = 0,

        });
        dict.Add(Booster.RandomBooster, new BoosterData()
        {
            DropWeigth = 70,
            Id = 21,
            BoosterEnum = Booster.RandomBooster,
            BoosterName = "RandomBooster",
            FirstTimeInfoShowed = true,
            BoosterPrice = 0,
        });
        // Installed before the seeding block for the same reason as in CreateBoosterDictionary:
        // the block indexes _boosterDatas directly.
        model._boosterDatas = dict;

        // This uses the same "MaxCountSetted" key as CreateBoosterDictionary. Whichever builder
        // runs first on a device does the seeding, and the other then skips it.
        if (!ObscuredPrefs.GetBool("MaxCountSetted"))
        {
            _boosterDatas[Booster.Immortal].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Fury].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Clock].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Nuclear].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.TrindunAngry].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.TrindunTeleport].CurrentMaxBoosterCount = 2;
            _boosterDatas[Booster.Armor].CurrentMaxBoosterCount = 50;
            _boosterDatas[Booster.BoostersChanceUp].CurrentMaxBoosterCount = 2;

            // Only this variant seeds a starting count, 5 each for Immortal, Fury, Clock and
            // Nuclear. The other upgradeable boosters keep the BoosterData default.
            _boosterDatas[Booster.Immortal].CurentBoosterCount = 5;
            _boosterDatas[Booster.Fury].CurentBoosterCount = 5;
            _boosterDatas[Booster.Clock].CurentBoosterCount = 5;
            _boosterDatas[Booster.Nuclear].CurentBoosterCount = 5;

            _boosterDatas[Booster.Immortal].MaxBoosterCount = 10;
            _boosterDatas[Booster.Fury].MaxBoosterCount = 10;
            _boosterDatas[Booster.Clock].MaxBoosterCount = 10;
            _boosterDatas[Booster.Nuclear].MaxBoosterCount = 10;
            _boosterDatas[Booster.TrindunAngry].MaxBoosterCount = 6;
            _boosterDatas[Booster.TrindunTeleport].MaxBoosterCount = 6;
            _boosterDatas[Booster.Armor].MaxBoosterCount = 150;
            _boosterDatas[Booster.BoostersChanceUp].MaxBoosterCount = 6;

            ObscuredPrefs.SetBool("MaxCountSetted", true);
        }
    }


    //Нужно ли показать попап Бустеров при возвращении в меню
    public bool BoostersIsOpen
    {
        // Reads the persisted value on every access and refreshes the mirror field. A value
        // written by SetBool elsewhere is therefore seen on the next get.
        get
        {
            _boostersIsOpen = ObscuredPrefs.GetBool("BoostersIsOpen");
            return _boostersIsOpen;
        }
        // Writes the flag and then reads it back, so the mirror holds exactly what ObscuredPrefs
        // returns for the key.
        set
        {
            ObscuredPrefs.SetBool("BoostersIsOpen", value);
            _boostersIsOpen = ObscuredPrefs.GetBool("BoostersIsOpen");
        }
    }

    /// <summary>
    /// Функция для получения данных из Словаря бустеров по енуму Бустера
    /// </summary>
    /// <param name="boosterEnum">Енум бустера по данным которой хотим получить информацию</param>
    /// <returns>Вернёт информацию о Бустере</returns>
    public BoosterData GetBoosterData(Booster boosterEnum)
    {
        // Going through BoosterDatas means this lookup also triggers the first build of the
        // dictionary if it is still empty. ContainsKey followed by the indexer looks the key up
        // twice.
        if (BoosterDatas.ContainsKey(boosterEnum))
            return BoosterDatas[boosterEnum];
        // An unknown enum value is logged as an error and yields null. Callers that dereference
        // the result, such as GetLvlupDescriptionByBooster, need the booster to be present.
        Debug.LogError("Booster Not Exist in Dictorinary");
        return null;
    }

    /// <summary>
    /// Функция для получения данных из Словаря бустеров по id бустера, Функция не рекомендуется к вызову
    /// </summary>
    /// <param name="id">id бустера (0, 1, 2, 3, 4, 5 ...)</param>
    /// <returns>Вернёт информацию о Бустере.  Вернёт НУЛЛ Если такого id нет в словаре</returns>
    public BoosterData GetBoosterData(uint id)
    {
        // Linear scan over all entries, returning the first whose Id matches. The Ids 0 to 21 are
        // unique in the built dictionary, so at most one entry can match.
        foreach (KeyValuePair<Booster, BoosterData> dataPair in BoosterDatas)
        {
            if (dataPair.Value.Id == id)
                return dataPair.Value;

        }
        // A missing Id is only logged at normal level, unlike the enum overload's LogError, and
        // the method returns null.
        Debug.Log("iD not exist in Dicttonary");
        return null;
    }

    /// <summary>
    /// Функция для получения данных из Словаря бустеров по имени бустера, Функция не рекомендуется к вызову
    /// </summary>
    /// <param name="boosterName">Имя бустера (Nuclear, TrindunAngry, "тут любое имя бустера как в BoosterData")</param>
    /// <returns>Вернёт информацию о Бустере. Вернёт НУЛЛ Если такого имени нет в словаре</returns>
    public BoosterData GetBoosterData(string boosterName)
    {
        // Matching uses C# string equality, which is ordinal and case-sensitive. "nuclear"
        // therefore does not find the "Nuclear" entry.
        foreach (KeyValuePair<Booster, BoosterData> dataPair in BoosterDatas)
        {
            if (dataPair.Value.BoosterName == boosterName)
                return dataPair.Value;
        }
        // No match is logged at normal level and returns null, so callers must handle null.
        Debug.Log("BoosterName not exist in Dicttonary");
        return null;
    }

    /// <summary>
    /// Dropping the singleton makes the next Instance call create a fresh model with an empty
    /// dictionary, which is rebuilt on the next BoosterDatas read. The persisted "MaxCountSetted"
    /// flag is left set, so that rebuild does not seed the capacity fields again.
    /// </summary>
    public void ResetBoosterModel()
    {
        // Code that still holds the previous instance, or its dictionary, keeps using the old
        // data. Only later Instance reads see the reset.
        _instance = null;
    }

}
