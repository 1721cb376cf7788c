/*
 * Shows the reward a player gets for finishing first, second or third on the daily or monthly
 * leaderboard, and records the claim. Open fills lbRewardsLocale once through
 * LeaderboardsRewards.Instance, plays the screen animation and draws the view. Update then redraws
 * every frame through UpdateView, which picks one LbReward by place and period and hands it to
 * SetReward. SetReward clears the three reward cells with ResetCell, then shows each cell's amount
 * with either a coin icon or a booster sprite. Claim grants the chosen reward, moves the matching
 * next-claim date forward, resets the matching score and hides the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// As a MenuPage, Open is its entry point, and Claim ends the session by clearing opened, setting
/// menuController.stop to false and deactivating the GameObject.
/// </summary>
public class LeaderboardsRewardingWindow : MenuPage, IShowAnim
{
    /// <summary>
    /// Receives the heading that UpdateView builds from localization keys and the place number.
    /// </summary>
    public tk2dTextMesh title;

    /// <summary>
    /// There are three reward cells, each a parent object with an amount text and two icon objects,
    /// one for coins and one for boosters. SetReward turns on at most one icon per cell.
    /// </summary>
    public GameObject rewardOne;
    public GameObject rewardTwo;
    public GameObject rewardThree;

    /// <summary>
    /// Only Hide and UnHide recolour this sprite.
    /// </summary>
    public tk2dSprite background;

    /// <summary>
    /// These objects must carry a tk2dTextMesh, because SetReward, ResetCell, Hide and UnHide all
    /// fetch it with GetComponent and use it straight away.
    /// </summary>
    public GameObject rewardOneAmount;
    public GameObject rewardTwoAmount;
    public GameObject rewardThreeAmount;

    /// <summary>
    /// Coins icon for cell one, given the "coin" sprite when rewardOne is WinTicketType.coins.
    /// </summary>
    public GameObject rewardOneCoins;
    /// <summary>
    /// Booster icon for cell one, used for every other handled WinTicketType, with one sprite name
    /// per type.
    /// </summary>
    public GameObject rewardOneBoosters;

    public GameObject rewardTwoCoins;
    public GameObject rewardTwoBoosters;

    public GameObject rewardThreeCoins;
    public GameObject rewardThreeBoosters;

    /// <summary>
    /// Holds the last reward passed to SetReward. Hide and UnHide read its isDailyReward, so
    /// SetReward must have run before either is called, or the field is still null.
    /// </summary>
    LbReward reward;

    public LeaderboardsRewards lBRewards;

    /// <summary>
    /// UpdateView and Claim index this list. Entries 0, 1 and 2 are the daily rewards for places 1,
    /// 2 and 3, and entries 3, 4 and 5 are the monthly ones. A monthly third place therefore needs
    /// six entries, or indexing throws ArgumentOutOfRangeException.
    /// </summary>
    private List<LbReward> lbRewardsLocale = new List<LbReward>();

    /// <summary>
    /// place is matched against 1, 2 and 3 in UpdateView and Claim. daily chooses between the daily
    /// entries 0 to 2 and the monthly entries 3 to 5.
    /// </summary>
    [HideInInspector] public int place;
    [HideInInspector] public bool daily;
    [HideInInspector] public bool mounthly;
    /// <summary>
    /// Set to true at the end of Open and back to false in Claim.
    /// </summary>
    [HideInInspector] public bool opened;

    [SerializeField] private Animation _screenAnim;

    /// <summary>
    /// Alias for _screenAnim used by ShowAnim; the Animation has to be assigned in the Inspector.
    /// </summary>
    private Animation _showAnim
    {
        get { return _screenAnim; }
    }

    /// <summary>
    /// Plays the Animation component's default clip.
    /// </summary>
    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    void Start()
    {
    }

    protected override void Open()
    {
        // The list is handed to RewardEditor only while it is empty, so reopening the window does
        // not fill it again. UpdateView, two lines below, indexes it, so the list must hold the
        // needed entries once this call returns.
        if (lbRewardsLocale.Count <= 0 )
        {
            LeaderboardsRewards.Instance.RewardEditor(lbRewardsLocale);
        }
        // The animation starts before the first redraw, and opened becomes true only after the
        // view has been drawn.
        ShowAnim();
        UpdateView();
        opened = true;
    }

    void Update()
    {
        // Because the view is redrawn every frame, a change to place or daily shows on the next
        // frame. Each redraw runs SetReward, and so ResetCell, again.
        UpdateView();
    }

    /// <summary>
    /// Maps place and daily to a list index and a title. Daily titles use key "542" and monthly
    /// titles key "556", each followed by the place number and key "543". Example: place 2 with
    /// daily false matches the fifth branch, so the title is the text of "556", then "2", then the
    /// text of "543", and entry 4 is drawn. A place outside 1 to 3 matches no branch and leaves the
    /// title and cells as they were.
    /// </summary>
    void UpdateView()
    {
        if (place == 1 && daily)
        {
            title.text = PlayerData.Instance.GetLocalization("542") + place + PlayerData.Instance.GetLocalization("543");
            SetReward(lbRewardsLocale[0]);
        }
        else if (place == 2 && daily)
        {
           title.text = PlayerData.Instance.GetLocalization("542") + place + PlayerData.Instance.GetLocalization("543");
           SetReward(lbRewardsLocale[1]);
        }
        else if (place == 3 && daily)
        {
            title.text = PlayerData.Instance.GetLocalization("542") + place + PlayerData.Instance.GetLocalization("543");
            SetReward(lbRewardsLocale[2]);
        }
        else if (place == 1 && !daily)
        {
            title.text = PlayerData.Instance.GetLocalization("556") + place + PlayerData.Instance.GetLocalization("543");
            SetReward(lbRewardsLocale[3]);
        }
        else if (place == 2 && !daily)
        {
            title.text = PlayerData.Instance.GetLocalization("556") + place + PlayerData.Instance.GetLocalization("543");
            SetReward(lbRewardsLocale[4]);
        }
        else if (place == 3 && !daily)
        {
            title.text = PlayerData.Instance.GetLocalization("556") + place + PlayerData.Instance.GetLocalization("543");
            SetReward(lbRewardsLocale[5]);
        }
    }
    
    /// <summary>
    /// Plays the click sound, then runs at most one of the two blocks, since daily is either true
    /// or false. The window is closed at the end whether or not a block ran.
    /// </summary>
    void Claim()
    {
        SoundManager.PlaySFX("ButtonClick");
        // The daily block runs only when the window is showing a daily place and its date has
        // passed.
        if (daily && PlayerData.Instance.LeaderBoardDailyRewardLastClaimDate < AppTimer.AppDateTime)
        {
            // With a place outside 1 to 3, no entry is claimed, yet the date, flag and score below
            // are still updated.
            if (place == 1 && daily)
            {
                lbRewardsLocale[0].Claim();
            }
            else if (place == 2 && daily)
            {
                lbRewardsLocale[1].Claim();
            }
            else if (place == 3 && daily)
            {
                lbRewardsLocale[2].Claim();
            }
            // The next daily claim opens at midnight at the start of the following day. A claim at
            // 18:30 on the 14th stores 00:00 on the 15th, and the < test above stays false until
            // then. AddDays carries the value across month ends.
            PlayerData.Instance.LeaderBoardDailyRewardLastClaimDate = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, AppTimer.AppDateTime.Day).AddDays(1);
            // Written on the PlayerData type itself rather than on Instance, unlike the fields
            // around it.
            PlayerData.LeaderBoardRewardTaken = true;
            // Clears the daily leaderboard score once the reward is claimed.
            PlayerData.Instance.LeaderBoardScore = 0;
        }
        // Checked separately from the daily block, and only when the window is showing a monthly
        // place.
        if (!daily && PlayerData.Instance.LeaderBoardMounthlyRewardLastClaimDate < AppTimer.AppDateTime)
        {
            if (place == 1 && !daily)
            {
                lbRewardsLocale[3].Claim();
            }
            else if (place == 2 && !daily)
            {
                lbRewardsLocale[4].Claim();
            }
            else if (place == 3 && !daily)
            {
                lbRewardsLocale[5].Claim();
            }
            // The next monthly claim opens at 00:00 on day 1 of the following month. Any day of a
            // month maps to day 1 of the next month, and AddMonths rolls the last month of a year
            // into the first month of the next year.
            PlayerData.Instance.LeaderBoardMounthlyRewardLastClaimDate = new DateTime(AppTimer.AppDateTime.Year, AppTimer.AppDateTime.Month, 1).AddMonths(1);
            PlayerData.LeaderBoardRewardTakenMounthly = true;
            // Clears the monthly leaderboard score once the reward is claimed.
            PlayerData.Instance.LeaderBoardMounthlyScore = 0;
        }

        opened = false;
        // Releases the menu controller's stop flag before the window is deactivated.
        menuController.stop = false;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows one LbReward across the three cells. ResetCell runs first, so no icon from a previous
    /// reward of another type stays visible. Each cell is then turned on and gets its amount as
    /// text. Its WinTicketType then picks either the coins icon with the "coin" sprite or the
    /// boosters icon with that type's sprite name. A type with no case leaves both icons of that
    /// cell hidden while the amount still shows.
    /// </summary>
    public void SetReward(LbReward _reward)
    {
        reward = _reward;
        ResetCell();
        if (reward.isDailyReward)
        {
            
            rewardOne.SetActive(true);
            // The amount is written before the switch, so it shows for every type, not only for
            // coins.
            rewardOneAmount.GetComponent<tk2dTextMesh>().text = reward.oneAmount.ToString();

            switch (reward.rewardOne)
            {
                case WinTicketType.coins:
                    rewardOneCoins.SetActive(true);
                    rewardOneCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardOneAmount.GetComponent<tk2dTextMesh>().text = reward.oneAmount.ToString();
                    break;

                case WinTicketType.lottery:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;

                case WinTicketType.Immortal:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;

                case WinTicketType.Fury:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;

                case WinTicketType.nuclear:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;

                case WinTicketType.freez:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;

                case WinTicketType.armor:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;

                case WinTicketType.teleport:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;

                case WinTicketType.agro:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;

                case WinTicketType.BoostersChanceUp:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;

                case WinTicketType.energy:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }

            rewardTwo.SetActive(true);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().text = reward.twoAmount.ToString();
            switch (reward.rewardTwo)
            {
                case WinTicketType.coins:
                    rewardTwoCoins.SetActive(true);
                    rewardTwoCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardTwoAmount.GetComponent<tk2dTextMesh>().text = reward.twoAmount.ToString();
                    break;

                case WinTicketType.lottery:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;

                case WinTicketType.Immortal:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;

                case WinTicketType.Fury:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;

                case WinTicketType.nuclear:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;

                case WinTicketType.freez:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;

                case WinTicketType.armor:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;

                case WinTicketType.teleport:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;

                case WinTicketType.agro:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;

                case WinTicketType.BoostersChanceUp:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;

                case WinTicketType.energy:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;

            }

            rewardThree.SetActive(true);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().text = reward.threeAmount.ToString();
            switch (reward.rewardThree)
            {
                case WinTicketType.coins:
                    rewardThreeCoins.SetActive(true);
                    rewardThreeCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardThreeAmount.GetComponent<tk2dTextMesh>().text = reward.threeAmount.ToString();
                    break;

                case WinTicketType.lottery:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;

                case WinTicketType.Immortal:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;

                case WinTicketType.Fury:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;

                case WinTicketType.nuclear:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;

                case WinTicketType.freez:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;

                case WinTicketType.armor:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;

                case WinTicketType.teleport:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;

                case WinTicketType.agro:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;

                case WinTicketType.BoostersChanceUp:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;

                case WinTicketType.energy:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
        }
        else
        {
            // Non-daily rewards use the same objects, sprite names and order of steps as the daily
            // branch above.
            rewardOne.SetActive(true);
            rewardOneAmount.GetComponent<tk2dTextMesh>().text = reward.oneAmount.ToString();
            switch (reward.rewardOne)
            {
                case WinTicketType.coins:
                    rewardOneCoins.SetActive(true);
                    rewardOneCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardOneAmount.GetComponent<tk2dTextMesh>().text = reward.oneAmount.ToString();
                    break;

                case WinTicketType.lottery:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;

                case WinTicketType.Immortal:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;

                case WinTicketType.Fury:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;

                case WinTicketType.nuclear:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;

                case WinTicketType.freez:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;

                case WinTicketType.armor:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;

                case WinTicketType.teleport:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;

                case WinTicketType.agro:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;

                case WinTicketType.BoostersChanceUp:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;

                case WinTicketType.energy:
                    rewardOneBoosters.SetActive(true);
                    rewardOneBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }

            rewardTwo.SetActive(true);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().text = reward.twoAmount.ToString();
            switch (reward.rewardTwo)
            {
                case WinTicketType.coins:
                    rewardTwoCoins.SetActive(true);
                    rewardTwoCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardTwoAmount.GetComponent<tk2dTextMesh>().text = reward.twoAmount.ToString();
                    break;

                case WinTicketType.lottery:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;

                case WinTicketType.Immortal:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;

                case WinTicketType.Fury:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;

                case WinTicketType.nuclear:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;

                case WinTicketType.freez:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;

                case WinTicketType.armor:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;

                case WinTicketType.teleport:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;

                case WinTicketType.agro:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;

                case WinTicketType.BoostersChanceUp:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;

                case WinTicketType.energy:
                    rewardTwoBoosters.SetActive(true);
                    rewardTwoBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;

            }

            rewardThree.SetActive(true);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().text = reward.threeAmount.ToString();
            switch (reward.rewardThree)
            {
                case WinTicketType.coins:
                    rewardThreeCoins.SetActive(true);
                    rewardThreeCoins.GetComponent<tk2dSprite>().SetSprite("coin");
                    rewardThreeAmount.GetComponent<tk2dTextMesh>().text = reward.threeAmount.ToString();
                    break;

                case WinTicketType.lottery:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Lottery");
                    break;

                case WinTicketType.Immortal:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("ImmortalBooster");
                    break;

                case WinTicketType.Fury:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Fury");
                    break;

                case WinTicketType.nuclear:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Nuclear");
                    break;

                case WinTicketType.freez:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Freez");
                    break;

                case WinTicketType.armor:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Shield");
                    break;

                case WinTicketType.teleport:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunTeleportBooster");
                    break;

                case WinTicketType.agro:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("TrindunAgroBooster");
                    break;

                case WinTicketType.BoostersChanceUp:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("MagigBoosterSpawnMultiplayer");
                    break;

                case WinTicketType.energy:
                    rewardThreeBoosters.SetActive(true);
                    rewardThreeBoosters.GetComponent<tk2dSprite>().SetSprite("Energy");
                    break;
            }
        }
    }
    /// <summary>
    /// Sets the background and the three amount texts to one set of fixed colours, which UnHide
    /// replaces with another. Both branches on reward.isDailyReward apply the same colours.
    /// </summary>
    private void Hide()
    {
        background.color = new Color32(0xFF, 0xC1, 0x72, 0xFF);

        if (reward.isDailyReward)
        {
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xF2, 0XE8, 0X95, 0XFF);
            // Commit is called after each colour change so the tk2dTextMesh is rebuilt with the
            // new colour.
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xF2, 0XE8, 0X95, 0XFF);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xF2, 0XE8, 0X95, 0XFF);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();
        }
        else
        {
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xF2, 0XE8, 0X95, 0XFF);
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xF2, 0XE8, 0X95, 0XFF);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xF2, 0XE8, 0X95, 0XFF);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();
        }
    }

    /// <summary>
    /// Reverses Hide: the background goes back to white (all channels 0xFF), and each amount text
    /// gets a second fixed colour, committed at once.
    /// </summary>
    private void UnHide()
    {
        background.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

        if (reward.isDailyReward)
        {

            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xFF, 0X9E, 0X17, 0XFF);
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xFF, 0X9E, 0X17, 0XFF);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xFF, 0X9E, 0X17, 0XFF);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();

        }
        else
        {
            rewardOneAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xFF, 0X9E, 0X17, 0XFF);
            rewardOneAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardTwoAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xFF, 0X9E, 0X17, 0XFF);
            rewardTwoAmount.GetComponent<tk2dTextMesh>().Commit();
            rewardThreeAmount.GetComponent<tk2dTextMesh>().color = new Color32(0xFF, 0X9E, 0X17, 0XFF);
            rewardThreeAmount.GetComponent<tk2dTextMesh>().Commit();

        }
    }


    /// <summary>
    /// Empties each amount text and turns off both icons and the cell parent for all three cells.
    /// SetReward turns back on only the parts the new reward needs.
    /// </summary>
    private void ResetCell()
    {
        rewardOneAmount.GetComponent<tk2dTextMesh>().text = string.Empty;
        rewardOneBoosters.SetActive(false);
        rewardOneCoins.SetActive(false);
        rewardOneBoosters.SetActive(false);
        rewardOne.SetActive(false);

        rewardTwoAmount.GetComponent<tk2dTextMesh>().text = string.Empty;
        rewardTwoBoosters.SetActive(false);
        rewardTwoCoins.SetActive(false);
        rewardTwoBoosters.SetActive(false);
        rewardTwo.SetActive(false);

        rewardThreeAmount.GetComponent<tk2dTextMesh>().text = string.Empty;
        rewardThreeBoosters.SetActive(false);
        rewardThreeCoins.SetActive(false);
        rewardThreeBoosters.SetActive(false);
        rewardThree.SetActive(false);

    }
}
