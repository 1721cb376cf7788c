/*
 * Handles the hero's damage, death and last-chance revival, plus end-of-run scoring, fast-travel
 * unlocks and screen-shake effects for the GameController partial class. Damage enters through
 * GoopGetDamage, which drains armour before health and calls GoopaloDie once health reaches zero.
 * GoopaloDie and GoopaloDieFromTrindun both run BaseDieLogic first. Then, if no OnGoopaloDie
 * handler is set, they either open the last-chance screen after DELAY_FOR_LOSE_ANIMATION or go
 * straight to LastChanceFail. LastChanceSuccess revives the hero and resumes spawning, while
 * LastChanceFail scores the run by game mode and shows the leaderboard or win screen. The flags
 * roundFinished, spawn, CanTap and BoosterUndyingActivated are shared state that these methods set
 * to gate one another.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using DefaultNamespace;

public partial class GameController : MonoBehaviour, IGoogleAnalytics
{
    /// <summary>
    /// Each collection is emptied with Clear, including CreatedObjects and _spawnedUnits. Loops
    /// such as ShakeGroundUnits that walk these collections then find nothing for the cleared
    /// types.
    /// </summary>
    public void ClearAllObjectLists()
    {
        _horses.Clear();
        _swordsmans.Clear();
        _wolves.Clear();
        _lightTanks.Clear();
        _heavyTanks.Clear();
        _zeppelins.Clear();
        _pistolers.Clear();
        _riflemans.Clear();
        _copters.Clear();
        HeavyCopters.Clear();
        _tntMans.Clear();
        _planers.Clear();
        _trinduns.Clear();
        _bees.Clear();
        CreatedObjects.Clear();
        _spawnedUnits.Clear();
        _swordsmans.Clear();
        _piranhaTroops.Clear();
        _submarines.Clear();
        _submarineBosses.Clear();
        _smallShips.Clear();
        _bigShips.Clear();
        _waterSwordsmans.Clear();
        _waterPistolers.Clear();
        _waterRiflemans.Clear();
        _waterTntMans.Clear();
        _missiles.Clear();
        _waterTrinduns.Clear();
        _spaceShips.Clear();
        _meteoritesSmall.Clear();
        _meteoritesMedium.Clear();
        _meteoritesBig.Clear();
        _SpaceSwordsmans.Clear();
        _SpacePistolers.Clear();
        _SpaceRiflemans.Clear();
        _SpaceTntMans.Clear();
        _spaceZeppelins.Clear();
        _teslas.Clear();
        _spaceMissile.Clear();
        _meteoriteBosses.Clear();
    }

    /// <summary>
    /// absoluteDamage lets a hit through while the undying booster is active; the reaction
    /// animation plays only after armour or health has actually changed.
    /// </summary>
    public void GoopGetDamage(int damage, HitReactionType reaction = HitReactionType.None, bool absoluteDamage = false)
    {
        // While the undying booster is active, every incoming damage value is added to
        // ShieldAbsorb, whether the hit is then ignored or passes through because absoluteDamage
        // is true.
        if (BoosterUndyingActivated)
        {
            PlayerData.Instance.ShieldAbsorb += damage;
        }
        // A hit is dropped when undying is active without absoluteDamage, when health is already
        // zero or below, or during booster activation, game end or a cutscene. The damage popup at
        // the health text appears only for hits that pass this gate.
        if ((BoosterUndyingActivated && !absoluteDamage) || GoopaloCurrentHealth <= 0 || isActivatingBooster || isGameEnd || cutscene) return;
        GetDamageUiAnim(_healthText.transform.position, "-" + damage);

        // Armour takes the whole hit and any excess is not carried over to health; for example,
        // with armour 10 and damage 25, armour goes to 0 and health is untouched.
        if (GoopaloCurrentArmor > 0)
        {
            GoopaloCurrentArmor -= damage;
        }
        else if (GoopaloCurrentArmor == 0)
        {
            GoopaloCurrentHealth -= damage;
        }
        else
        {
            // A negative armour value makes the hit return here, so no reaction animation plays
            // and no death check runs.
            return;
        }
        goopController.PlayHitReactionAnim(reaction);
        // Death triggers when health reaches 0 or drops below it in one hit.
        if (GoopaloCurrentHealth <= 0)
        {
            // Health is only lowered while armour is exactly zero, so death can only follow a hit
            // taken with no armour.
            GoopaloDie();
        }
    }
    /// <summary>
    /// Both death paths run this first: it blocks taps and spawning, hides the Unity UI and ends
    /// fury, immortal and freeze effects. Setting roundFinished here makes later calls to either
    /// death method return at once.
    /// </summary>
    private void BaseDieLogic()
    {
        CanTap = false;
        spawn = false;
        roundFinished = true;
        UIManager.Instance.SetUnityUIActive(false);
        // These coroutine handles stay null until the matching repick coroutine has been started,
        // so the checks skip StopCoroutine in that case.
        if (FuryRepickController != null)
            StopCoroutine(FuryRepickController);

        if (ImmortalRepickController != null)
            StopCoroutine(ImmortalRepickController);

        StopCoroutine(Freez());
        FuryEnd();
        ImmortalEnd(true);
        FreezEnd(true);
        goopController.ReturnHandBack();
    }

    private void GoopaloDie()
    {
        // Guards against running the death sequence twice, for example when a second lethal event
        // arrives before the round is reset.
        if (roundFinished)
            return;

        BaseDieLogic();

        GoopaloEmotions.SetNormalFace();
        GoopaloEmotions.SetScaryFace();
        goopAnim.Stop();
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to Length
        // - 1 can be picked; an empty array would make index 0 out of range.
        PlayGoopaloEmotionAnimation(PlayerData.Instance.GoopaloLoseAnims[UnityEngine.Random.Range(0, PlayerData.Instance.GoopaloLoseAnims.Length)], "Lose");

        // With no OnGoopaloDie handler, revival is offered only while lastChanceUseCount is below
        // the number of LastChanceRizeSurvivalPrice entries. For example, with three prices, the
        // fourth death goes straight to LastChanceFail. LastChanceSuccess raises the count each
        // time.
        if (OnGoopaloDie == null)
        {
            if(lastChanceUseCount >= PricesModel.Instance.LastChanceRizeSurvivalPrice.Length)
            {
                LastChanceFail();
                return;
            }

            StartCoroutine(ShowLastChanceScreenAfterAnimation());
        }

        // This fade runs with OnGoopaloDie as its callback, which is null on the last-chance path;
        // it is skipped after the early return into LastChanceFail.
        UIManager.Instance.BlackScreenFade(false, 1, OnGoopaloDie);
    }

    /// <summary>
    /// WaitForSeconds uses scaled game time, so the last-chance screen opens only after the lose
    /// animation delay has passed in game time.
    /// </summary>
    private IEnumerator ShowLastChanceScreenAfterAnimation()
    {
        yield return new WaitForSeconds(DELAY_FOR_LOSE_ANIMATION);
        UIManager.Instance.LastChanceScreen.Open();
    }

    /// <summary>
    /// Unlike GoopaloDie, this path turns on BoosterUndyingActivated, so non-absolute hits are
    /// ignored from here on. It also keeps the killer's body so LastChanceSuccess can destroy it.
    /// </summary>
    public void GoopaloDieFromTrindun(GameObject trindunBody)
    {
        if (roundFinished) return;

        BaseDieLogic();
        BoosterUndyingActivated = true;
        GoopaloEmotions.SetScaryFace();
        _trindunBody = trindunBody;

        if (OnGoopaloDie == null)
        {
            goopAnim.Stop();

            // Revival is also refused when NeedToKill is zero or below, that is, when no kills
            // remain for the level.
            if (lastChanceUseCount >= PricesModel.Instance.LastChanceRizeSurvivalPrice.Length || NeedToKill <= 0)
            {
                LastChanceFail();
                return;
            }

            // Here the lose animation is chosen from the trindun-specific set and plays only after
            // the last-chance checks have passed, whereas GoopaloDie plays its animation before
            // checking.
            PlayGoopaloEmotionAnimation(PlayerData.Instance.GoopaloLoseAfterTrindunDeathAnims[UnityEngine.Random.Range(0, PlayerData.Instance.GoopaloLoseAfterTrindunDeathAnims.Length)], "Lose");
            StartCoroutine(ShowLastChanceScreenAfterAnimation());
        }

        UIManager.Instance.BlackScreenFade(false, 1, OnGoopaloDie);
    }

    /// <summary>
    /// After the delay, music is stopped, the named sound is played and the clip starts. The
    /// camera's orthographic size is then tweened to 6 over the length of goopAnim.clip plus one
    /// second.
    /// </summary>
    IEnumerator DelayBeforeAnimation(string animClipName, string soudName, float delay = 0.2f)
    {
        yield return new WaitForSeconds(delay);
        PlayEmotionSount(soudName);
        goopAnim.Play(animClipName, PlayMode.StopAll);

        DOTween.To(() => { return mainCamera.CameraSettings.orthographicSize; }, (x) => { mainCamera.CameraSettings.orthographicSize = x; }, 6.0f, goopAnim.clip.length + 1.0f);
    }

    private void PlayEmotionSount(string soundName)
    {
        SoundManager.StopMusic();
        SoundManager.PlaySFX(SoundManager.LoadFromGroup(soundName));
    }

    /// <summary>
    /// On the left side a point counts when it lies left of the left hit position; on the right
    /// side, when it lies right of the right hit position. For example, with a left hit position of
    /// -3, x = -4 gives true and x = -2 gives false.
    /// </summary>
    public bool ShootRangeIn(bool Left, float horisontalPoz)
    {
        if (Left)
        {
            return goopController.ReturnLeftHitPosition() > horisontalPoz;
        }
        else
        {
            return goopController.ReturnRightHitPosition() < horisontalPoz;
        }
    }

    /// <summary>
    /// Nothing happens until the tutorial is complete. Tapping is blocked for one frame. A tap
    /// above the first Y zone point, or the very first hit, only re-enables tapping; firstHit is
    /// cleared so later hits shake the screen and play the ground-hit sound.
    /// </summary>
    public IEnumerator Hit(Vector2 pos, bool Miss)
    {
        if (_playerData.TutorialComplete == false) yield break;

        CanTap = false;
        yield return null;
        if (CheckUpDown(pos))
        {
            CanTap = true;
            yield break;
        }
        if(firstHit)
        {
            CanTap = true;
            firstHit = false;
            yield break;
        }
        ShakeDead();
        ShakeGround();
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("GoopaloGroundHit"));
        CanTap = true;
    }

    /// <summary>
    /// DORestart returns how many tweens it restarted. A new punch tween of 0.3 units upward over
    /// 0.3 s is created only when none exists, so repeated hits restart it instead of stacking
    /// tweens.
    /// </summary>
    public void ShakeDead()
    {
        if (ToShake.transform.DORestart(true) == 0)
        {
            ToShake.transform.DOPunchPosition(new Vector3(0, 0.3f, 0), 0.3f, 10, 1f, false);
        }
    }

    /// <summary>
    /// Any positive delay makes the coroutine wait a fixed 3.5 seconds; zero or a negative value
    /// skips the wait.
    /// </summary>
    public void StartBossNarrative(Boss boss, float delay = 0.0f)
    {
        StartCoroutine(StartNarrativeCor(boss, delay));
    }

    IEnumerator StartNarrativeCor(Boss boss, float delay)
    {
        GoopaloEmotions.SetNormalFace();
        PlayGoopaloEmotionAnimation(PlayerData.Instance.GoopaloWinAnims[UnityEngine.Random.Range(0, PlayerData.Instance.GoopaloWinAnims.Length)], "Win");
        // Setting isGameEnd and roundFinished makes GoopGetDamage and both death methods ignore
        // events while the narrative runs.
        isGameEnd = true;
        roundFinished = true;
        spawn = false;
        if (delay > 0)
        {
            yield return new WaitForSeconds(3.5f);
        }
        NarrativeController.CheckDefeatNarrativeForBoss(boss);
        TimeBeforeShowWinScreen = 0.1f;
        EndLevel();
    }

    /// <summary>
    /// The movie file name is clipName plus ".mp4". With a positive delay, the black screen fades
    /// one way, waits and fades back; onComplete then runs, or runs at once when delay is zero or
    /// below.
    /// </summary>
    public void PlayClip(string clipName, System.Action onComplete = null, float delay = 0.5f)
    {
        StartCoroutine(PlayClipCor(clipName, delay, onComplete));
    }

    IEnumerator PlayClipCor(string clipName, float delay, System.Action onComplete)
    {
        Handheld.PlayFullScreenMovie(clipName + ".mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
        if (delay > 0)
        {
            UIManager.Instance.BlackScreenFade(false, 0.0f);
            yield return new WaitForSeconds(delay);
            UIManager.Instance.BlackScreenFade(true, 0.0f);
        }
        if(onComplete != null)
        {
            onComplete();
        }
    }

    /// <summary>
    /// A position counts as "up" when its y is above the first Y zone point; Hit ignores such taps.
    /// </summary>
    private bool CheckUpDown(Vector2 pos)
    {
        return pos.y > zonePointsY[0].position.y;
    }

    /// <summary>
    /// Outside the water world every position passes. Inside it, a position fails when it is at or
    /// below one unit under the water line; for example, with the line at y = 2, y = 1 fails and y
    /// = 1.5 passes.
    /// </summary>
    public bool CheckWaterLine(Vector2 pos)
    {
        if (_playerData.CurrentWorld != WorldType.WaterWorld)
        {
            return true;
        }

        return pos.y <= waterLine.transform.position.y - 1 ? false : true;
    }

    /// <summary>
    /// The branches test boundaries in order and the first match wins, with each upper boundary
    /// inclusive. The suffix is taken from the name of a zone point object, except in the third
    /// band, which uses "Middle". zonePointsX needs at least six entries.
    /// </summary>
    private string GetDistAnimName(Vector2 pos, string name)   //по позиции определ€ет где произошел выстрел и соотвественно добавл€ет нужный спрайт попадани€  
    {
        if (pos.x <= zonePointsX[1].position.x)
        {
            name += zonePointsX[0].name;     //Left
        }
        else if (pos.x <= zonePointsX[2].position.x)
        {
            name += zonePointsX[2].name;     //Center
        }
        else if (pos.x <= zonePointsX[3].position.x)
        {
            name += "Middle";     //Middle
        }
        else if (pos.x <= zonePointsX[4].position.x)
        {
            name += zonePointsX[3].name;     //Right
        }
        else if (pos.x >= zonePointsX[4].position.x)
        {
            name += zonePointsX[5].name;     //Rigt
        }
        return name;
    }

    /// <summary>
    /// StartCoroutine runs the respawn coroutine up to its first yield at once, so the UI is
    /// already hidden and undying is on before health is restored. The camera size is then tweened
    /// back to 7.
    /// </summary>
    public void LastChanceSuccess()
    {
        lastChanceUseCount++;
        StartCoroutine(DelayBeforeStartGameafterDeath());
        SoundManager.StopSFX();
        SoundManager.PlayConnection(SceneManager.GetActiveScene().name, false);
        GoopaloCurrentHealth = PlayerData.Instance.GetCurrentGoopaloHealth;
        DOTween.To(() => { return mainCamera.CameraSettings.orthographicSize; }, (x) => { mainCamera.CameraSettings.orthographicSize = x; }, 7f, goopAnim.clip.length + 1.0f);


        // When the trindun caused the death, its health is reset from EnemyStats and its stored
        // body is destroyed before play resumes.
        if (TrindunDead)
        {
            trindunHealth = EnemyStats.Instance.TrindunHeals;
            Destroy(_trindunBody);
            TrindunDead = false;
        }

        UIManager.Instance.BlackScreenFade(true, 1, () => { });
    }

    /// <summary>
    /// Undying stays on for the whole respawn animation, so only absolute hits get through. The
    /// call Nuclear(90) fires once the animation state passes 0.5 s. After the animation ends,
    /// spawning resumes if kills remain; otherwise CheckForWin runs.
    /// </summary>
    IEnumerator DelayBeforeStartGameafterDeath()
    {
        UIManager.Instance.SetUnityUIActive(false);
        BoosterUndyingActivated = true;
        GoopaloEmotions.SetFuryFace();
        string animName = PlayerData.Instance.GoopaloRespawnAnim[UnityEngine.Random.Range(0, PlayerData.Instance.GoopaloRespawnAnim.Length)];
        goopAnim.Play(animName);
        yield return new WaitUntil(() => goopAnim[animName].time > 0.5f);
        Nuclear(90);
        yield return new WaitUntil(() => !goopAnim.isPlaying);
        GoopaloEmotions.SetNormalFace();
        BoosterUndyingActivated = false;

        if (NeedToKill != 0)
        {
            UIManager.Instance.SetUnityUIActive(true);
            roundFinished = false;
            spawn = true;
            SpawnNextWave();
        }
        else
        {
            CheckForWin();
        }
        goopAnim.Play("Idle");
    }

    /// <summary>
    /// Story mode records a loss for the win rate and returns through Lose. Time and survival modes
    /// both use one energy; time mode ends at EndOfTimeMode, and everything after that is survival
    /// scoring.
    /// </summary>
    public void LastChanceFail()
    {
        Debug.Log("LAST CHANCE FAILED");
        if (_playerData.CurrentGameMode == GameModeType.StoryMode)
        {
            CalculateWinRate('l');
            Lose();
            return;
        }
        #region Time

        // The time-mode score is the kill count, and it is posted to all three time leaderboards
        // only in time mode.
        timeScore = Killed;
        if (_playerData.CurrentGameMode == GameModeType.TimeMode)
        {
            PlayerData.Instance.MaxTimeScore = timeScore;
            PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.AlltimeTime), timeScore);
            PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.DailyTime), timeScore);
            PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.MonthlyTime), timeScore);
        }
        PlayerData.Instance.UseEnergy(1);
        Debug.Log("TimeScore :" + timeScore);
        if (_playerData.CurrentGameMode == GameModeType.TimeMode && PlayerData.Instance.TimeLeaderBoardScore < timeScore)
        {
            PlayerData.Instance.TimeLeaderBoardScore = timeScore;
        }
        if (_playerData.CurrentGameMode == GameModeType.TimeMode && PlayerData.Instance.TimeLeaderBoardMounthlyScore < timeScore)
        {
            PlayerData.Instance.TimeLeaderBoardMounthlyScore = timeScore;
        }


        // Only survival mode reaches the code below, which relies on _gameModeController being a
        // SurvivalModeController for its casts.
        if (_playerData.CurrentGameMode == GameModeType.TimeMode)
        {
            EndOfTimeMode();
            return;
        }



        #endregion

        ReCalculateBoosters();

        // The reward is computed and the coins are added before statistics and screens are
        // updated.
        int resCoin = GetSurvivalReward();

        _playerData.CalculateEnergy();
        _playerData.AddCoins(resCoin);

        var survivalModeController = (SurvivalModeController)_gameModeController;

        GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Survival").SetEventAction("Death").SetEventLabel("Wave" + survivalModeController.CurrentWave));


        PlayerData.Instance.GameCount += 1;
        Debug.Log("GameCount = " + PlayerData.Instance.GameCount);
        // An ad is shown on every third counted game, such as game 3, 6 or 9, but only when ads
        // are not disabled and LastOpenLevel is above 8.
        if (PlayerData.Instance.GameCount % 3 == 0 && !PlayerData.Instance.NoADS && PlayerData.Instance.LastOpenLevel > 8)
        {
            Debug.Log("ADS");
            WatchAdsThird();
        }

        Clear();
        CheckFastTravelUnlock(survivalModeController.CurrentWave);

        #region survival

        // The score packs wave and kills together: wave 12 with 345 kills gives 1,200,345, so the
        // wave decides the order as long as Killed stays below 100000.
        survivalScore = this.SurvivalModeController.CurrentWave * 100000 + Killed;


        Debug.Log(PlayerData.Instance.LeaderBoardScore);
        // The stored all-time and monthly bests are raised only when beaten, while
        // MaxSurvivalScore and the three server statistics receive this run's score as it is.
        if (PlayerData.Instance.LeaderBoardScore < survivalScore)
        {
            PlayerData.Instance.LeaderBoardScore = survivalScore;
        }
        if (PlayerData.Instance.LeaderBoardMounthlyScore < survivalScore)
        {
            PlayerData.Instance.LeaderBoardMounthlyScore = survivalScore;
        }
        Debug.Log(survivalScore);
        Debug.Log(PlayerData.Instance.LeaderBoardScore);
        PlayerData.Instance.MaxSurvivalScore = survivalScore;
        PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.AlltimeSurvival), survivalScore);
        PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.DailySurvival), survivalScore);
        PlayerData.Instance.server.UpdateStatistic(PlayerData.Instance.GetLeaderboardName(LeaderboardType.MonthlySurvival), survivalScore);
        #endregion

        // The chance-up booster is reset to zero at the end of each survival run.
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount = 0;

        StartCoroutine(PlayerData.Instance.server.CheckInternetConnection());

        // The two branches differ only in the analytics action and the scary face; both hide the
        // UI, then show the leaderboard when online or the survival win screen when offline.
        if (TrindunDead)
        {
            GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Deaths").SetEventAction("Trindun").SetEventLabel("Survival"));
            GoopaloEmotions.SetScaryFace();
            UIManager.Instance.SetUnityUIActive(false);
            if (PlayerData.Instance.Online)
            {
                UIManager.Instance.leaderboardInGame.ShowSurvival(LeaderboardMode.Survival);
            }
            else
            {
                UIManager.Instance.winScreen.ShowSurvival(GetSurvivalReward(), Killed, survivalModeController.CurrentWave, KilledWithSuper, killedWithCombo);
            }
        }
        else
        {
            GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Deaths").SetEventAction("Goopalo").SetEventLabel("Survival"));
            UIManager.Instance.SetUnityUIActive(false);
            if (PlayerData.Instance.Online)
            {
                UIManager.Instance.leaderboardInGame.ShowSurvival(LeaderboardMode.Survival);
            }
            else
            {
                UIManager.Instance.winScreen.ShowSurvival(GetSurvivalReward(), Killed, survivalModeController.CurrentWave, KilledWithSuper, killedWithCombo);
            }
        }
        UIManager.Instance.blackScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale. Online state is read from server.IsOnline
    /// here, not from PlayerData.Online.
    /// </summary>
    IEnumerator ShowLeaderBoard()
    {
        yield return new WaitForSecondsRealtime(2);
        var survivalModeController = (SurvivalModeController)_gameModeController;
        if (PlayerData.Instance.server.IsOnline)
        {
            UIManager.Instance.leaderboardInGame.ShowSurvival(LeaderboardMode.Survival);
        }
        else
        {
            UIManager.Instance.winScreen.ShowSurvival(GetSurvivalReward(), Killed, survivalModeController.CurrentWave, KilledWithSuper, killedWithCombo);
        }
    }

    /// <summary>
    /// The UI is hidden after 0.35 s of real time.
    /// </summary>
    IEnumerator LastScreenDelayShow()
    {
        yield return new WaitForSecondsRealtime(0.35f);
        UIManager.Instance.SetUnityUIActive(false);
        var survivalModeController = (SurvivalModeController)_gameModeController;
    }

    public delegate void FrezableObjects();
    public delegate void Tutorials();
    public delegate void UnFrezableObjects();

    /// <summary>
    /// Once every skip is unlocked the early return saves them and shows no new notifications;
    /// otherwise thresholds are checked and unlocked in order.
    /// </summary>
    private void CheckTimeSkipOpen(int killedMobs, System.Action onComplete)
    {
        // The early-return paths save the flags without showing notifications and without calling
        // onComplete.
        if (PlayerData.TimeFastTravels[0] && PlayerData.TimeFastTravels[1])
        {
            WaitUntilNotificationClosed();
            PlayerData.TimeFirstFastTravelIsUnlock = true;
            SaveTimeSkip();
            return;
        }
        if (PlayerData.TimeFastTravels[1])
        {
            WaitUntilNotificationClosed();
            PlayerData.TimeSecondFastTravelIsUnlock = true;
            SaveTimeSkip();
            return;
        }
        // isNotification is set only when the unlock loop below is reached.
        isNotification = true;


        // The loop compares the Killed field against each MobsForSkip entry; every skip that has
        // been reached but not yet flagged gets one notification and is then flagged. For example,
        // with thresholds 100 and 300 and 150 kills, only the first unlocks. MobsForSkip and
        // TimeToAdd need as many entries as TimeFastTravels.
        for (int i = 0; i < PlayerData.TimeFastTravels.Length; i++)
        {
            if (Killed >= TimeModeLevels.MobsForSkip[i])
            {
                if (!PlayerData.TimeFastTravels[i])
                {
                    // Both notification buttons call onComplete, so the caller continues whichever
                    // button is pressed.
                    notificationController.CreateNotificationWindow(() =>
                    {
                        onComplete();
                    }, () =>
                    {
                        onComplete();
                        Debug.Log("Ok Button");
                    }).SetParent(GameObject.FindWithTag("UiMiddleCenter").transform).SetAllDefault(PlayerData.Instance.GetLocalization("122").ToUpper(),
                    string.Format(PlayerData.Instance.GetLocalization("567"), TimeModeLevels.TimeToAdd[i]), "Inform2", Vector3.one, true)
                    .SetImage(new Vector3(0f, 0.8f, -1f), new Vector3(1.6f, 1.6f, 1f), Color.white, "horoshuechasiki", "BoostersV2Collection")
                    .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
                    .SetBackgroundLayer(21)
                    .SetWindow(new Vector3(0f, 0f, -3f), new Vector3(1.5f, 1.5f, 1.5f));

                    PlayerData.TimeFastTravels[i] = true;
                }
            }
        }
        SaveTimeSkip();
        // The general time fast-travel flag is turned on once the first skip is flagged and is
        // never turned off here.
        if (!PlayerData.TimeFastTravelIsUnlock && PlayerData.TimeFastTravels[0]) PlayerData.TimeFastTravelIsUnlock = true;
    }

    /// <summary>
    /// Nothing is done once the last fast travel is flagged. Otherwise each jump whose JumpLvls
    /// wave has been reached is flagged and announced once; for example, with levels 10 and 25,
    /// wave 12 unlocks only the first.
    /// </summary>
    private void CheckFastTravelUnlock(int passedWave)
    {
        Debug.Log("FAST TRAVEL IS UNLOCK/ gREEEEEEEAT");
        if (PlayerData.FastTravels[PlayerData.FastTravels.Length - 1]) return;

        for (int i = 0; i < PlayerData.FastTravels.Length; i++)
        {
            if (passedWave >= SurvivalModeLevels.JumpLvls[i])
            {
                if (!PlayerData.FastTravels[i])
                {
                    notificationController.CreateNotificationWindow(() =>
                    {
                    }, () =>
                    {
                        Debug.Log("Ok Button");
                    }).SetParent(GameObject.FindWithTag("UiMiddleCenter").transform).SetAllDefault(PlayerData.Instance.GetLocalization("122").ToUpper(),
                    string.Format(PlayerData.Instance.GetLocalization("318"), SurvivalModeLevels.JumpLvls[i]), "Inform2", Vector3.one, true)
                    .SetImage(new Vector3(0f, 0.74f, -0.01f), Vector3.one * 1.5f, Color.white, SurvivalModeLevels.JumpsSpriteName[i], "Boosters")
                    .SetBackground(Vector3.zero, new Vector3(1.3f, 1.3f, 1f), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
                    .SetBackgroundLayer(21)
                    .SetWindow(new Vector3(0f, 0f, -3f), new Vector3(1.5f, 1.5f, 1.5f));

                    PlayerData.FastTravels[i] = true;
                }
            }
        }
        SaveFastTravel();
        // The general survival fast-travel flag follows the first jump and is only ever set here,
        // never cleared.
        if (!PlayerData.SurvivalFastTravelIsUnlock && PlayerData.FastTravels[0]) PlayerData.SurvivalFastTravelIsUnlock = true;
    }

    /// <summary>
    /// The first two FastTravels flags are copied into the unlock properties, so at least two
    /// entries are needed. A Bought flag that is true is overwritten with its matching flag, so
    /// here it can only stay true or become false.
    /// </summary>
    public void SaveFastTravel()
    {
        PlayerData.SurvivalFirstFastTravelIsUnlock = PlayerData.FastTravels[0];
        PlayerData.SurvivalSecondFastTravelIsUnlock = PlayerData.FastTravels[1];
        if (PlayerData.SurvivalFirstFastTravelIsUnlock && !PlayerData.SurvivalFirstFastTravelIsUnlock) PlayerData.SurvivalFirstFastTravelIsUnlock = true;
        if (PlayerData.SurvivalFirstFastTravelIsUnlockBought) PlayerData.SurvivalFirstFastTravelIsUnlockBought = PlayerData.FastTravels[0];
        if (PlayerData.SurvivalSecondFastTravelIsUnlockBought) PlayerData.SurvivalSecondFastTravelIsUnlockBought = PlayerData.FastTravels[1];
    }
    /// <summary>
    /// Mirrors SaveFastTravel for the time-mode skips: at least two TimeFastTravels entries are
    /// needed, and the Bought flags can only stay true or become false.
    /// </summary>
    public void SaveTimeSkip()
    {
        PlayerData.TimeFirstFastTravelIsUnlock = PlayerData.TimeFastTravels[0];
        PlayerData.TimeSecondFastTravelIsUnlock = PlayerData.TimeFastTravels[1];
        if (PlayerData.TimeFirstFastTravelIsUnlock && !PlayerData.TimeFirstFastTravelIsUnlock) PlayerData.TimeFirstFastTravelIsUnlock = true;
        if (PlayerData.TimeFirstFastTravelIsUnlockBought) PlayerData.TimeFirstFastTravelIsUnlockBought = PlayerData.TimeFastTravels[0];
        if (PlayerData.TimeSecondFastTravelIsUnlockBought) PlayerData.TimeSecondFastTravelIsUnlockBought = PlayerData.TimeFastTravels[1];
    }




    /// <summary>
    /// Each background layer restarts its existing shake or creates a new one. The nearer layers
    /// shake harder, and the near layer shakes mostly horizontally, at 0.75 by 0.25 units.
    /// </summary>
    private void ShakeGround()
    {
        if (cityBackgroundFar.DORestart(true) == 0) cityBackgroundFar.DOShakePosition(0.5f, new Vector3(0.35f, 0.35f, 0f), 7, 90f, false);
        if (cityBackgroundMidle.DORestart(true) == 0) cityBackgroundMidle.DOShakePosition(0.5f, new Vector3(0.50f, 0.50f, 0f), 7, 90f, false);
        if (cityBackgroundNear.DORestart(true) == 0) cityBackgroundNear.DOShakePosition(0.5f, new Vector3(0.75f, 0.25f, 0f), 7, 90f, false);
    }
    /// <summary>
    /// Shake is called on the Value of every entry in each ground-unit collection; collections
    /// emptied by ClearAllObjectLists contribute nothing.
    /// </summary>
    private void ShakeGroundUnits()
    {
        foreach (var tempScore in _pistolers)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _riflemans)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _trinduns)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _tntMans)
        {
            tempScore.Value.Shake();
        }

        foreach (var tempScore in _horses)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _swordsmans)
        {
            tempScore.Value.Shake();
        }

        foreach (var tempScore in _bikers)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _snipers)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _dinos)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _crabs)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _crabSmall)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _pygmyGods)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _pygmis)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _pygmyDemons)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _katyushas)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _wolves)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _lightTanks)
        {
            tempScore.Value.Shake();
        }
        foreach (var tempScore in _heavyTanks)
        {
            tempScore.Value.Shake();
        }
    }

    /// <summary>
    /// Damage popups come from the pool controller at the given world position.
    /// </summary>
    public void GetDamageUiAnim(Vector3 position, string damage)
    {
        poolController.GetDamageText(position, damage);
    }

    /// <summary>
    /// HealthTextValue is tweened to the current health over one second instead of jumping to it.
    /// </summary>
    private void SetGoopaloHealthUi()
    {
        _healsValueAnim.Play(PlayMode.StopSameLayer);
        DOTween.To(() => HealthTextValue, x => HealthTextValue = x, GoopaloCurrentHealth, 1f);      //плавно измен€ет значение в потомке биндинг€ _healthTextValue
    }

    /// <summary>
    /// With armour above zero, the health text shows the armour value and the Armor booster count
    /// mirrors it. At zero or below, the head sprite is shown, mirrored on x at 0.7 scale, and the
    /// booster count is set to 0.
    /// </summary>
    private void SetGoopaloArmorUi()
    {
        if (_goopaloCurrentArmor > 0)
        {
            _healthText.transform.DOKill();
            _healsValueAnim.Play(PlayMode.StopSameLayer);
            DOTween.To(() => HealthTextValue, x => HealthTextValue = x, GoopaloCurrentArmor, 1f);      //плавно измен€ет значение в потомке биндинг€ _healthTextValue
            BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount = (uint)GoopaloCurrentArmor;
        }
        else
        {
            healthSprite.SetSprite("head_goopalo");
            healthSprite.scale = new Vector3(-0.7f, 0.7f, 1);
            BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount = 0;
        }
    }




    /// <summary>
    /// This does nothing when assetLoadAnimator is null. Otherwise each named entry is played in
    /// turn within one frame, with the animator's object active only for the duration of the loop.
    /// </summary>
    public void LoadAssets(string[] entityNames)
    {
        if (assetLoadAnimator == null)
            return;
        assetLoadAnimator.gameObject.SetActive(true);
        for (int i = 0; i < entityNames.Length; ++i)
        {
            assetLoadAnimator.Play(entityNames[i]);
        }
        assetLoadAnimator.gameObject.SetActive(false);
    }

    /// <summary>
    /// This relies on the active mode controller being a SurvivalModeController, since the cast
    /// would throw for any other type.
    /// </summary>
    public void ShowSurvivalWinScreen()
    {
        var survivalModeController = (SurvivalModeController)_gameModeController;
        UIManager.Instance.winScreen.ShowSurvival(GetSurvivalReward(), Killed, survivalModeController.CurrentWave, KilledWithSuper, killedWithCombo);
    }


    /// <summary>
    /// The Animation component on the object is stopped first, and the object is then shown for one
    /// second of scaled game time.
    /// </summary>
    public IEnumerator AddTimeAnimation()
    {
        AddTimer.SetActive(true);
        AddTimer.GetComponent<Animation>().Stop();
        yield return new WaitForSeconds(1.0f);
        AddTimer.SetActive(false);
    }
}
