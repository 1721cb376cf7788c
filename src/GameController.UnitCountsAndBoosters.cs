/*
 * Counts enemy units for the active world type, picks and spawns booster pickups by weighted
 * random roll, runs timed booster effects as coroutines, and freezes or unfreezes enemies.
 * SpawnActionBooster drives the drop path in a fixed order. It adds to unlockedBoostersCount,
 * rewrites the DropWeigth of bad boosters in BoostersModel, filters _actionBoostersToUse by game
 * mode into a pool while summing weights, then walks the cumulative weights against one roll. The
 * immortal, fury, score and freeze effects each set a flag or object, wait with WaitForSeconds,
 * then call an end step that clears the flags and may re-enable the UI button. StopEnemies and
 * StartEnemies toggle spawn, raise the Frezable or UnFrezable delegates, handle the clouds, and
 * dispatch on _currentWorldType to per-world methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.Scripts.Phys;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;


public partial class GameController : MonoBehaviour, DefaultNamespace.IGoogleAnalytics
{
    /// <summary>
    /// Sums the counts of the water-world unit collections as a float. Every term has weight 1
    /// except _waterTrinduns, whose weight of 0 keeps it out of the total. The result equals
    /// GetWaterUnitsCountOnMap, which sums the same thirteen collections as an int; e.g. 3
    /// submarines and 2 missiles give 5f.
    /// </summary>
    private float GetWaterUnitsComplecsity()
    {
        var waterUnitsWeigh = 0f;
        // _swordsmans is also summed in the city-world tally, so the same collection feeds both
        // worlds' numbers.
        waterUnitsWeigh += _swordsmans.Count * 1f;
        waterUnitsWeigh += _piranhaTroops.Count * 1f;
        waterUnitsWeigh += _submarines.Count * 1f;
        waterUnitsWeigh += _submarineBosses.Count * 1f;
        waterUnitsWeigh += _smallShips.Count * 1f;
        waterUnitsWeigh += _bigShips.Count * 1f;
        waterUnitsWeigh += _waterSwordsmans.Count * 1f;
        waterUnitsWeigh += _waterPistolers.Count * 1f;
        waterUnitsWeigh += _waterRiflemans.Count * 1f;
        waterUnitsWeigh += _waterTntMans.Count * 1f;
        waterUnitsWeigh += HeavyCopters.Count * 1f;
        waterUnitsWeigh += _missiles.Count * 1f;
        waterUnitsWeigh += _planers.Count * 1f;
        waterUnitsWeigh += _waterTrinduns.Count * 0f;
        return waterUnitsWeigh;
    }

    /// <summary>
    /// Dispatches on _currentWorldType to a per-world tally, each a plain sum of collection Counts.
    /// A world type without a case logs an error and returns 99999 instead of a real count.
    /// </summary>
    public int GetUnitsCountOnMap()
    {
        switch (_currentWorldType)
        {
            case WorldType.CityWorld:
                return GetClassicUnitsCountOnMap();
            case WorldType.SpaceWorld:
                return GetSpaceUnitsCountOnMap();
            case WorldType.WaterWorld:
                return GetWaterUnitsCountOnMap();
            default:
                Debug.LogError("For " + _currentWorldType + " UnitsCountOnMap Did`t setted");
                return 99999;
        }
    }

    /// <summary>
    /// Adds up 22 city-world collections. _horses, _bees, _katyushaRockets and _trinduns, which
    /// StopClassicEnimes freezes, are not part of this sum, while _beesTroops is.
    /// </summary>
    private int GetClassicUnitsCountOnMap()
    {
        var complexity = 0;

        complexity += _pistolers.Count;
        complexity += _riflemans.Count;
        complexity += _swordsmans.Count;
        complexity += _wolves.Count;
        complexity += _tntMans.Count;
        complexity += _lightTanks.Count;
        complexity += _heavyTanks.Count;
        complexity += _zeppelins.Count;
        complexity += _planers.Count;
        complexity += _copters.Count;
        complexity += HeavyCopters.Count;
        complexity += _missiles.Count;
        complexity += _beesTroops.Count;
        complexity += _bikers.Count;
        complexity += _snipers.Count;
        complexity += _dinos.Count;
        complexity += _pygmyGods.Count;
        complexity += _pygmis.Count;
        complexity += _pygmyDemons.Count;
        complexity += _katyushas.Count;
        complexity += _crabs.Count;
        complexity += _crabSmall.Count;
        return complexity;
    }

    /// <summary>
    /// Sums twelve space-world collections, including the three meteorite sizes and
    /// _meteoriteBosses, so the count is the number of entries currently held across them.
    /// </summary>
    private int GetSpaceUnitsCountOnMap()
    {
        var complexity = 0;

        complexity += _spaceShips.Count;
        complexity += _meteoritesSmall.Count;
        complexity += _meteoritesMedium.Count;
        complexity += _meteoritesBig.Count;
        complexity += _SpaceSwordsmans.Count;
        complexity += _SpacePistolers.Count;
        complexity += _SpaceRiflemans.Count;
        complexity += _SpaceTntMans.Count;
        complexity += _spaceZeppelins.Count;
        complexity += _teslas.Count;
        complexity += _spaceMissile.Count;
        complexity += _meteoriteBosses.Count;
        return complexity;
    }

    /// <summary>
    /// Sums thirteen water-world collections. _planers, HeavyCopters, _missiles and _swordsmans are
    /// shared with the city-world tally. _piranhas and _torpedes, which StopWaterEnimes freezes,
    /// are left out.
    /// </summary>
    private int GetWaterUnitsCountOnMap()
    {
        var complexity = 0;

        complexity += _swordsmans.Count;
        complexity += _piranhaTroops.Count;
        complexity += _submarines.Count;
        complexity += _submarineBosses.Count;
        complexity += _smallShips.Count;
        complexity += _bigShips.Count;
        complexity += _waterSwordsmans.Count;
        complexity += _waterPistolers.Count;
        complexity += _waterRiflemans.Count;
        complexity += _waterTntMans.Count;
        complexity += _planers.Count;
        complexity += HeavyCopters.Count;
        complexity += _missiles.Count;
        return complexity;
    }

    /// <summary>
    /// Reads activeSelf, the object's own active flag, so it can report true while a parent keeps
    /// the window hidden. Setting it toggles the overlay GameObject directly.
    /// </summary>
    public bool SetBlackAntiClickWindow
    {
        get { return _blackAntiClickWindow.activeSelf; }
        set { _blackAntiClickWindow.SetActive(value); }
    }

    /// <summary>
    /// Fills _actionBoostersChances on first read with the DropWeigth of nineteen boosters, then
    /// returns the cached map afterwards. The floats are copied when stored, so later DropWeigth
    /// edits, such as those in CalculateDropWeight, do not change entries already here. A key in
    /// _actionBoostersToUse outside these nineteen makes the indexer lookups in
    /// CreatePoolOfBoosters and SpawnActionBooster throw KeyNotFoundException.
    /// </summary>
    private Dictionary<Booster, float> ActionBoostersChances
    {
        get
        {
            // A non-empty map means it was already built; without this early return, Add would
            // throw on the first duplicate key.
            if (_actionBoostersChances.Count != 0) return _actionBoostersChances;
            _actionBoostersChances.Add(Booster.RandomBooster,
                BoostersModel.Instance.GetBoosterData(Booster.RandomBooster).DropWeigth);

            _actionBoostersChances.Add(Booster.Armor,
                BoostersModel.Instance.GetBoosterData(Booster.Armor).DropWeigth);

            _actionBoostersChances.Add(Booster.Immortal,
                BoostersModel.Instance.GetBoosterData(Booster.Immortal).DropWeigth);

            _actionBoostersChances.Add(Booster.Clock,
                BoostersModel.Instance.GetBoosterData(Booster.Clock).DropWeigth);

            _actionBoostersChances.Add(Booster.Fury,
                BoostersModel.Instance.GetBoosterData(Booster.Fury).DropWeigth);

            _actionBoostersChances.Add(Booster.Nuclear,
                BoostersModel.Instance.GetBoosterData(Booster.Nuclear).DropWeigth);

            _actionBoostersChances.Add(Booster.HealsUp,
                BoostersModel.Instance.GetBoosterData(Booster.HealsUp).DropWeigth);

            _actionBoostersChances.Add(Booster.Bomb,
                BoostersModel.Instance.GetBoosterData(Booster.Bomb).DropWeigth);

            _actionBoostersChances.Add(Booster.MidBomb,
                BoostersModel.Instance.GetBoosterData(Booster.MidBomb).DropWeigth);

            _actionBoostersChances.Add(Booster.BigBomb,
                BoostersModel.Instance.GetBoosterData(Booster.BigBomb).DropWeigth);

            _actionBoostersChances.Add(Booster.SkipOne,
                BoostersModel.Instance.GetBoosterData(Booster.SkipOne).DropWeigth);

            _actionBoostersChances.Add(Booster.SkipTwo,
                BoostersModel.Instance.GetBoosterData(Booster.SkipTwo).DropWeigth);

            _actionBoostersChances.Add(Booster.SkipThree,
                BoostersModel.Instance.GetBoosterData(Booster.SkipThree).DropWeigth);

            _actionBoostersChances.Add(Booster.AddTimeSmall,
                BoostersModel.Instance.GetBoosterData(Booster.AddTimeSmall).DropWeigth);

            _actionBoostersChances.Add(Booster.AddTimeMid,
                BoostersModel.Instance.GetBoosterData(Booster.AddTimeMid).DropWeigth);

            _actionBoostersChances.Add(Booster.AddTimeBig,
                BoostersModel.Instance.GetBoosterData(Booster.AddTimeBig).DropWeigth);

            _actionBoostersChances.Add(Booster.ReduceTimeSmall,
                BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeSmall).DropWeigth);

            _actionBoostersChances.Add(Booster.ReduceTimeMid,
                BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeMid).DropWeigth);

            _actionBoostersChances.Add(Booster.ReduceTimeBig,
                BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeBig).DropWeigth);


            return _actionBoostersChances;
        }
    }

    /// <summary>
    /// Adds one to unlockedBoostersCount for each booster in _actionBoostersToUse that is both
    /// unlockable and unlocked, whatever its bool value in the map. It adds to whatever the field
    /// already holds and sets no starting value itself.
    /// </summary>
    private void CalcualteUnlockebBoostersCount()
    {
        foreach (var pair in _actionBoostersToUse)
        {
            var isUnlockedBooster = BoostersModel.Instance.GetBoosterData(pair.Key).IsUnlock;
            var isUnlockebleBooster = BoostersModel.Instance.GetBoosterData(pair.Key).UnlockebleBooster;
            if (isUnlockebleBooster && isUnlockedBooster)
            {
                unlockedBoostersCount = unlockedBoostersCount + 1;
            }
        }
    }

    /// <summary>
    /// Keyed by booster and static, so it is shared by all GameController instances; the first
    /// DropWeigth read for a booster is the one kept.
    /// </summary>
    private static readonly Dictionary<Booster, float> _baseDropWeights = new Dictionary<Booster, float>();

    /// <summary>
    /// Adjusts the stored DropWeigth of each bad booster in place, starting each call from the
    /// first weight seen for it. First it lowers the weight by the BoostersChanceUp level, then raises it by
    /// the unlocked count, then clamps it to at least 10; e.g. a weight of 40 at level 4 with 3
    /// unlocked becomes 40 - 20 + 35 = 55.
    /// </summary>
    private void CalculateDropWeight()
    {
        // Only bad boosters have their weight changed, but every booster, bad or not, is logged at
        // the end of the loop.
        foreach (var pair in _actionBoostersToUse)
        {
            var isBadBooster = BoostersModel.Instance.GetBoosterData(pair.Key).BadBooster;
            if (isBadBooster)
            {
                if (!_baseDropWeights.ContainsKey(pair.Key))
                    _baseDropWeights[pair.Key] = BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth;
                // Restoring the saved base before adjusting keeps repeated calls from stacking;
                // e.g. two calls at level 4 both give base - 20, not base - 40.
                BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth = _baseDropWeights[pair.Key];
                // BoostersChanceUp levels 2, 4, 6, 8, 10 and 12 subtract 12, 20, 30, 40, 50 and
                // 60. Any other value leaves the weight unchanged.
                if (BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue == 2)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth - 12;
                }
                else if (BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue == 4)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth - 20;
                }
                else if (BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue == 6)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth - 30;
                }
                else if (BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue == 8)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth - 40;
                }
                else if (BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue == 10)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth - 50;
                }
                else if (BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentValue == 12)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth - 60;
                }

                // Counts 0 and 1 leave the weight as is, and 2 to 5 add 28, 35, 50 and 70; counts
                // above 5 add nothing. E.g. base 30 at level 12 with 6 unlocked goes to 30 - 60 =
                // -30 and is then clamped.
                if (unlockedBoostersCount == 0)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth;
                }
                else if (unlockedBoostersCount == 1)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth;
                }
                else if (unlockedBoostersCount == 2)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth + 28;
                }
                else if (unlockedBoostersCount == 3)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth + 35;
                }
                else if (unlockedBoostersCount == 4)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth + 50;
                }
                else if (unlockedBoostersCount == 5)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth =
                        BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth + 70;
                }


                // The floor of 10 keeps a bad booster's weight positive even after the largest
                // reduction.
                if (BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth < 10)
                {
                    BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth = 10;
                }
            }


            Debug.Log(" 222x " + pair.Key + " x Drop" +
                      BoostersModel.Instance.GetBoosterData(pair.Key).DropWeigth);
            Debug.Log("BOOSTER = " + pair.Key);
        }
    }

    /// <summary>
    /// Builds the list of boosters that may drop now and adds each one's cached weight to
    /// maxCounter through ref, so the caller gets both the candidates and their total. A booster is
    /// skipped when its _actionBoostersToUse value is false or it is locked. Survival boosters need
    /// SurvivalMode, time boosters need TimeMode, and bomb boosters are barred in TimeMode. E.g.
    /// kept weights of 30, 10 and 60 add 100 to maxCounter.
    /// </summary>
    private List<Booster> CreatePoolOfBoosters(ref float maxCounter)
    {
        var boostersPool = new List<Booster>();

        foreach (var pair in _actionBoostersToUse)
        {
            Debug.Log("11111111111111111 BOOSTER = " + pair.Key + "     1111111111111");

            var isUnlockedBooster = BoostersModel.Instance.GetBoosterData(pair.Key).IsUnlock;
            var isSurveBooster = BoostersModel.Instance.GetBoosterData(pair.Key).SurveBooster;
            var isTimeBooster = BoostersModel.Instance.GetBoosterData(pair.Key).TimeBooster;
            var isBombBooster = BoostersModel.Instance.GetBoosterData(pair.Key).BombBooster;
            var isBadBooster = BoostersModel.Instance.GetBoosterData(pair.Key).BadBooster;

            if (!pair.Value || !isUnlockedBooster) continue;
            if (!(PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode || !isSurveBooster)) continue;
            if (!(PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode || !isBombBooster)) continue;
            if (!(PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode || !isTimeBooster)) continue;

            // HealsUp, Armor and Immortal are barred in TimeMode by comparing the model's
            // BoosterName string, not the Booster enum. An entry whose BoosterName differs from
            // these literals passes the filter.
            if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode &&
                BoostersModel.Instance.GetBoosterData(pair.Key).BoosterName == "HealsUp")
            {
                continue;
            }

            if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode &&
                BoostersModel.Instance.GetBoosterData(pair.Key).BoosterName == "Armor")
            {
                continue;
            }

            if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode &&
                BoostersModel.Instance.GetBoosterData(pair.Key).BoosterName == "Immortal")
            {
                continue;
            }


            Debug.Log("xxxxxxxxxxxxx BOOSTER = " + pair.Key + "     xxxxxxxxxxxxxxx");
            // The weight comes from the cached ActionBoostersChances, not from the current
            // DropWeigth, so the total matches the walk in SpawnActionBooster, which reads the
            // same map.
            maxCounter += ActionBoostersChances[pair.Key];
            boostersPool.Add(pair.Key);
        }

        return boostersPool;
    }

    /// <summary>
    /// Spawns one booster pickup at spawnPosition, chosen by weighted roll. The roll is uniform
    /// from 0 to maxCounter, and the pool is walked in order with a running total. E.g. with
    /// weights 30, 10 and 60, a roll of 35 passes 30 and stops at 40, picking the second booster.
    /// An empty pool leaves maxCounter at 0 and nothing is spawned.
    /// </summary>
    public void SpawnActionBooster(Vector3 spawnPosition)
    {
        Booster booster;
        var maxCounter = 0f;


        // The unlocked count feeds CalculateDropWeight, and that must run before
        // ActionBoostersChances is first filled for its adjustments to reach the roll.
        CalcualteUnlockebBoostersCount();
        CalculateDropWeight();
        var boostersPool = CreatePoolOfBoosters(ref maxCounter);
        var currentRoll = UnityEngine.Random.Range(0f, maxCounter);
        float range = 0;
        foreach (var action in boostersPool)
        {
            range += ActionBoostersChances[action];
            // Random.Range's float bounds are inclusive, so with <= a roll equal to maxCounter
            // still lands on the last booster.
            if (currentRoll <= range)
            {
                Debug.Log("CurrentRoll = " + currentRoll);
                booster = action;
                // The type and controller are written onto the actionBooster source object before
                // Instantiate, so the values stay on it between calls.
                actionBooster.boosterType = booster;
                actionBooster.gameController = this;
                Instantiate(actionBooster, spawnPosition, transform.rotation);
                return;
            }
        }
    }

    /// <summary>
    /// Forwards to fixedJoiner.FuryMode, so the fury state lives on that object and reads reflect
    /// changes made there too.
    /// </summary>
    public bool BoosterFuryActivated
    {
        get { return fixedJoiner.FuryMode; }
        set { fixedJoiner.FuryMode = value; }
    }

    /// <summary>
    /// Turns on the shield, its looping sound and BoosterUndyingActivated, then after
    /// immortalSeconds passes useButton to ImmortalEnd. Being an iterator, it runs only when
    /// enumerated, e.g. through StartCoroutine.
    /// </summary>
    public IEnumerator ImmortalBooster(float immortalSeconds, bool useButton = true)
    {
        isActivatingImmortal = false;
        shield.SetActive(true);
        SoundManager.PlaySFXLoop(shield, "ShieldBooster", true);
        BoosterUndyingActivated = true;
        yield return new WaitForSeconds(immortalSeconds);
        ImmortalEnd(useButton);
    }

    private void ImmortalEnd(bool useButton = true)
    {
        BoosterUndyingActivated = false;
        shield.SetActive(false);
        ImmortalRepickController = null;
        // The button comes back only when useButton is true and at least one Immortal charge
        // remains. With useButton false or a count of 0, the method stops after hiding the shield.
        if (!(useButton && BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount > 0))
            return;
        UIManager.Instance.ImmortalButtonOn(spAttackDelay);
    }

    /// <summary>
    /// Closes the hand sprite, raises the fury flag, fury effect, looping sound and both maces,
    /// then calls FuryEnd after _furySeconds.
    /// </summary>
    public IEnumerator FuryBooster()
    {
        goopController.SetAnimOnHand(HandSpriteType.Close, false);
        isActivatingFury = false;

        BoosterFuryActivated = true;
        fury.SetActive(true);
        SoundManager.PlaySFXLoop(fury, "FuryBooster", true);
        Mace.isMaceActive = true;
        _l_mace.SetActive(true);
        _r_mace.SetActive(true);
        GoopaloEmotions.SetFuryFace();
        yield return new WaitForSeconds(_furySeconds);
        FuryEnd();
    }

    private void FuryEnd()
    {
        goopController.bodyTrigger.isHitting = false;
        GoopaloEmotions.SetNormalFace();
        fury.SetActive(false);
        Mace.isMaceActive = false;
        // The left mace stays visible while the hand is pushed; the right one is always hidden.
        if (!goopController.handPushed) _l_mace.SetActive(false);
        _r_mace.SetActive(false);
        BoosterFuryActivated = false;
        FuryRepickController = null;
        // As in ImmortalEnd, the button is re-enabled with spAttackDelay only while charges
        // remain, but here there is no useButton switch.
        if (BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount > 0)
            UIManager.Instance.FuryButtonOn(spAttackDelay);
    }

    /// <summary>
    /// Sets ScoreAdding to 3 for five seconds and then to 1, not to whatever it held before, so
    /// each running copy resets it when it finishes.
    /// </summary>
    public IEnumerator ScoreBooster()
    {
        Debug.Log("Score Booster x" + ScoreAdding);
        ScoreAdding = 3;
        yield return new WaitForSeconds(5f);
        ScoreAdding = 1;
        Debug.Log("Score Booster x" + ScoreAdding);
    }

    /// <summary>
    /// True while freezeCount is above zero; Freez increments it when a freeze takes effect.
    /// </summary>
    public bool FreezeActive
    {
        get { return freezeCount > 0; }
    }

    /// <summary>
    /// Spends one clock charge and starts the freeze sequence. It returns early, spending nothing,
    /// when GoopaloCurrentHealth is 0 or below.
    /// </summary>
    public void UseFreezSkill()
    {
        if (GoopaloCurrentHealth <= 0) return;
        // Charges in supersFromBooster are spent before the model's Clock count. The key is
        // removed at 0 so the next use falls through to the model; e.g. 2 goes to 1, then to 0 and
        // is removed.
        if (supersFromBooster.ContainsKey("clock"))
        {
            supersFromBooster["clock"] -= 1;
            if (supersFromBooster["clock"] <= 0)
                supersFromBooster.Remove("clock");
            Debug.Log("CLOCK FROM BOOSTER!");
        }
        else
        {
            BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount -= 1;
        }

        GoogleAnalytics().LogEvent(new EventHitBuilder()
            .SetEventCategory("Booster")
            .SetEventAction("Used")
            .SetEventLabel("Freeze"));
        // Tapping is blocked and spawning stopped before the animation. isActivatingFreeze stays
        // true until Freez clears it after its half-second delay.
        CanTap = false;
        goopAnim.Stop();
        goopAnim.Play("Clock");
        StartCoroutine(goopController.bodyTrigger.EnableAnimator(0f));
        goopController.PushHandForward();
        goopController.SetAnimOnHand(HandSpriteType.Close, false);
        goopController.SetWeapon(WeaponType.Clock);
        spawn = false;
        isActivatingFreeze = true;
        // CancelInvoke first drops any pending ReturnHandBack, so only one call is queued, timed
        // to the length of the Clock clip.
        CancelInvoke("ReturnHandBack");
        Invoke("ReturnHandBack", goopAnim["Clock"].length);
        StartCoroutine(Freez());
    }

    private void FreezSound()
    {
        SoundManager.PlaySFX("Freeze");
    }

    /// <summary>
    /// After 0.5 s it plays the sound, stops the in-game timer in TimeMode, clears
    /// isActivatingFreeze and tints the freeze mask. It then stops enemies and raises freezeCount,
    /// and calls FreezEnd after _freezeTime.
    /// </summary>
    public IEnumerator Freez()
    {
        // This check runs only when the coroutine starts; health lost during the half-second wait
        // is not checked again.
        if (GoopaloCurrentHealth <= 0) yield break;

        yield return new WaitForSeconds(0.5f);
        FreezSound();
        if (PlayerData.Instance.CurrentGameMode.Equals(GameModeType.TimeMode))
            inGameTimer.StopTimer();
        isActivatingFreeze = false;
        UIManager.Instance.FreezMaskOn(new Color32(135, 210, 255, 255));

        StopEnemies();
        freezeCount++;
        yield return new WaitForSeconds(_freezeTime);
        FreezEnd();
    }

    /// <summary>
    /// Stops spawning, raises Frezable if it has subscribers, freezes every cloud, and then freezes
    /// the units of the current world. withTrindun decides whether trinduns are frozen in the city
    /// and space worlds; the water branch ignores it.
    /// </summary>
    public void StopEnemies(bool withTrindun = false)
    {
        spawn = false;
        if (Frezable != null)
            Frezable();

        foreach (var cloud in clouds)
        {
            cloud.Freez();
        }

        switch (_currentWorldType)
        {
            case WorldType.CityWorld:
                StopClassicEnimes(withTrindun);
                break;
            case WorldType.SpaceWorld:
                StopSpaceEnimes(withTrindun);
                break;
            case WorldType.WaterWorld:
                StopWaterEnimes();
                break;
            default:
                Debug.LogError("For Current " + _currentWorldType + " StopEnemies Did`t Setted");
                break;
        }
    }

    /// <summary>
    /// Calls Freez on each unit in each city-world collection; trinduns are the only kind gated by
    /// withTrindun.
    /// </summary>
    private void StopClassicEnimes(bool withTrindun = false)
    {
        foreach (var item in _pistolers.Values)
        {
            item.Freez();
        }

        foreach (var item in _riflemans.Values)
        {
            item.Freez();
        }

        foreach (var item in _tntMans.Values)
        {
            item.Freez();
        }

        foreach (var item in _horses.Values)
        {
            item.Freez();
        }

        foreach (var item in _swordsmans.Values)
        {
            item.Freez();
        }

        foreach (var item in _bikers.Values)
        {
            item.Freez();
        }

        foreach (var item in _snipers.Values)
        {
            item.Freez();
        }

        foreach (var item in _dinos.Values)
        {
            item.Freez();
        }

        foreach (var item in _pygmyGods.Values)
        {
            item.Freez();
        }

        foreach (var item in _pygmis.Values)
        {
            item.Freez();
        }

        foreach (var item in _pygmyDemons.Values)
        {
            item.Freez();
        }

        foreach (var item in _katyushas.Values)
        {
            item.Freez();
        }

        foreach (var item in _crabs.Values)
        {
            item.Freez();
        }

        foreach (var item in _crabSmall.Values)
        {
            item.Freez();
        }

        foreach (var item in _wolves.Values)
        {
            item.Freez();
        }

        foreach (var item in _lightTanks.Values)
        {
            item.Freez();
        }

        foreach (var item in _heavyTanks.Values)
        {
            item.Freez();
        }

        foreach (var item in _zeppelins.Values)
        {
            item.Freez();
        }

        foreach (var item in _copters.Values)
        {
            item.Freez();
        }

        foreach (var item in HeavyCopters.Values)
        {
            item.Freez();
        }

        foreach (var item in _missiles.Values)
        {
            item.Freez();
        }

        foreach (var item in _planers.Values)
        {
            item.Freez();
        }

        foreach (var item in _katyushaRockets.Values)
        {
            item.Freez();
        }


        // Trinduns are frozen only when withTrindun is true.
        if (withTrindun)
            foreach (var item in _trinduns.Values)
            {
                // Unity's bool conversion tests whether the engine object has been destroyed,
                // not just whether the reference is null.
                if (item) item.Freez();
            }

        foreach (var item in _bees.Values)
        {
            item.Freez();
        }
    }

    /// <summary>
    /// Sets speed 0 on the default-clip state of every Animation under the space foreground, then
    /// freezes each unit in _spawnedUnits. SpaceTrindun instances are skipped unless withTrindun is
    /// true. Only the state named by each component's clip is stopped; other clips on the same
    /// component keep their speed.
    /// </summary>
    private void StopSpaceEnimes(bool withTrindun = false)
    {
        if (spawnEnvironment._spaceForground != null)
        {
            var animations = spawnEnvironment._spaceForground.GetComponentsInChildren<Animation>();
            foreach (var custAnim in animations)
            {
                custAnim[custAnim.clip.name].speed = 0;
            }
        }

        foreach (var item in _spawnedUnits.Values)
        {
            if (item is SpaceTrindun && !withTrindun)
            {
                continue;
            }

            item.Freez();
        }
    }

    /// <summary>
    /// Pauses every tk2dSpriteAnimator under spawnEnvironment._spaceForground, the same field the
    /// space world uses, then freezes the water collections. It takes no withTrindun flag, and
    /// _waterTrinduns is not among the frozen lists.
    /// </summary>
    private void StopWaterEnimes()
    {
        if (spawnEnvironment._spaceForground != null)
        {
            var animations = spawnEnvironment._spaceForground.GetComponentsInChildren<tk2dSpriteAnimator>();
            foreach (var custAnim in animations)
            {
                custAnim.Pause();
            }
        }

        foreach (var item in _submarineBosses.Values)
        {
            item.Freez();
        }

        foreach (var item in _submarines.Values)
        {
            item.Freez();
        }

        foreach (var item in _smallShips.Values)
        {
            item.Freez();
        }

        foreach (var item in _bigShips.Values)
        {
            item.Freez();
        }

        foreach (var item in _piranhas.Values)
        {
            item.Freez();
        }

        foreach (var item in _torpedes.Values)
        {
            item.Freez();
        }

        foreach (var item in _waterSwordsmans.Values)
        {
            item.Freez();
        }

        foreach (var item in _waterPistolers.Values)
        {
            item.Freez();
        }

        foreach (var item in _waterRiflemans.Values)
        {
            item.Freez();
        }

        foreach (var item in _waterTntMans.Values)
        {
            item.Freez();
        }


        foreach (var item in HeavyCopters.Values)
        {
            item.Freez();
        }

        foreach (var item in _missiles.Values)
        {
            item.Freez();
        }

        foreach (var item in _planers.Values)
        {
            item.Freez();
        }
    }

    /// <summary>
    /// Mirrors StopEnemies: turns spawning back on, raises UnFrezable if set, unfreezes the clouds
    /// and dispatches on _currentWorldType, logging an error for an unhandled world.
    /// </summary>
    public void StartEnemies(bool withTrindun = false)
    {
        spawn = true;
        if (UnFrezable != null)
            UnFrezable();

        foreach (var cloud in clouds)
        {
            cloud.UnFreez();
        }

        switch (_currentWorldType)
        {
            case WorldType.CityWorld:
                StartClassicEnimes(withTrindun);
                break;
            case WorldType.SpaceWorld:
                StartSpaceEnimes(withTrindun);
                break;
            case WorldType.WaterWorld:
                StartWaterEnimes();
                break;
            default:
                Debug.LogError("For Current " + _currentWorldType + " StartEnemies Did`t Setted");
                break;
        }
    }
}
