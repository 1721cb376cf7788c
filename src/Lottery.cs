/*
 * Runs a lottery menu page in which tanks travel along four coloured waypoint paths, and each
 * lottery ticket spent picks a weighted random reward for the tank passed in. Open reads the path
 * points from the background's children, rebuilds the reward table, spawns one tank per path, and
 * starts a poll that runs once a second and brings the menu back when no tickets and no rewards
 * remain. GenerateReward spends a ticket, zeroes the weights of booster rewards the player cannot
 * currently hold, builds cumulative weights and hands the picked ticket to the tank. Tickets come
 * from coins through Buy or from a rewarded video. The video's completion arrives through the ad
 * worker's event, which Open subscribes and Close removes; Close also destroys the extra tanks and
 * stops the poll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;
using DG.Tweening;

public class Lottery : MenuPage
{
    public GameObject backGround;
    public GameObject menu;
    /// <summary>
    /// World positions of each coloured path, filled by FindWay on the first Open and reused on
    /// later opens. Element i holds the waypoint whose name ends in the digit i+1.
    /// </summary>
    private Vector3[] blueLine;
    private Vector3[] redLine;
    private Vector3[] yellowLine;
    private Vector3[] greenLine;
    /// <summary>
    /// Subscribers are invoked once when the page closes and the event is then cleared, so each
    /// subscription fires at most once.
    /// </summary>
    public delegate void TankReward();
    public event TankReward RewardsForClaim;
    /// <summary>
    /// Holds the most recently started TryShowMenu run. Each run starts its successor, so Close can
    /// stop the live run through this field.
    /// </summary>
    private Coroutine TryShowMenuCorutine;
    /// <summary>
    /// Read by TryShowMenu, where a nonzero value keeps the menu hidden. Open resets the field
    /// directly, so that reset skips the log in the setter.
    /// </summary>
    private int _rewardsOnScreen;
    public int RewardsOnScreen
    {
        get { return _rewardsOnScreen; }
        set
        {
            _rewardsOnScreen = value;
                Debug.Log($" Rewards on Screen = {_rewardsOnScreen}");
        }

    }
    /// <summary>
    /// Polls once a second. The menu is shown only when no rewards are on screen, the player holds
    /// zero lottery tickets and the menu is not already active.
    /// </summary>
    private IEnumerator TryShowMenu()
    {
        yield return new WaitForSeconds(1f);
        if (_rewardsOnScreen == 0 && PlayerData.Instance.Lottery == 0 && !menu.activeInHierarchy)
            ShowMenu();
        // Starting a fresh run instead of looping keeps TryShowMenuCorutine pointing at the active
        // coroutine. The current run ends right after this line.
        TryShowMenuCorutine = StartCoroutine(TryShowMenu());
    }

    /// <summary>
    /// Four fixed slots: 0 blue, 1 red, 2 yellow, 3 green, matching the switch in initTanks. A
    /// destroyed slot compares equal to null under Unity's equality rules, and that is how
    /// initTanks knows to refill it.
    /// </summary>
    private GameObject[] tanks = new GameObject[4];
    /// <summary>
    /// tickets and chances are parallel lists. chances[i] is the running total of ticket weights up
    /// to and including tickets[i], and sumChance is the last total.
    /// </summary>
    private List<LotteryTicket> tickets = new List<LotteryTicket>();
    private List<float> chances = new List<float>();
    private float sumChance = 0;

    /// <summary>
    /// True while the ad button shows a cooldown countdown instead of the remaining ad count.
    /// SetAdsSpriteAndTime sets it when no ads are left, and Update clears it once the cooldown has
    /// passed.
    /// </summary>
    private bool adsTextIsTime = false;
    [SerializeField]private tk2dTextMesh _addsChargesText;
    [SerializeField] private tk2dTextMesh _lotteriesCountText;
    [SerializeField] private tk2dTextMesh _loteryCost;
    [SerializeField] private tk2dTextMesh _loteryBuyCount;
    [SerializeField] private tk2dTextMesh _loteryADSRewardCount;
    [SerializeField] private tk2dSprite addsSprite;
    

    [SerializeField] private Animation _showAnim;

    /// <summary>
    /// Per-line tank counters. initTanks raises them and ChangeTanksOnLine adjusts them.
    /// </summary>
    public int TanksOnYellowLine;
    public int TanksOnRedLine;
    public int TanksOnBlueLine;
    public int TanksOnGreenLine;
    
    /// <summary>
    /// count is added, so a negative count lowers the counter. A value outside the four handled
    /// colours changes nothing.
    /// </summary>
    public void ChangeTanksOnLine(LineCollor line, int count)
    {
        switch (line)
        {
            case LineCollor.Blue:
                TanksOnBlueLine += count;
                break;
            case LineCollor.Green:
                TanksOnGreenLine += count;
                break;
            case LineCollor.Red:
                TanksOnRedLine += count;
                break;
            case LineCollor.Yellow:
                TanksOnYellowLine += count;
                break;
        }
    }
    public int ReturnTanksOnLine(LineCollor line)
    {
        switch (line)
        {
            case LineCollor.Blue:
                return TanksOnBlueLine;
                
            case LineCollor.Green:
                return TanksOnGreenLine;

            case LineCollor.Red:
                return TanksOnRedLine;
                
            case LineCollor.Yellow:
                return TanksOnYellowLine;
            // Any colour not handled above is logged as an error and reported as zero tanks.
            default:
                    Debug.LogError("unexpected Collor");
                return 0;
        }
    }
    private void Start()
    {
        // Price labels are written once at start. The two reward counts get an X prefix, so a
        // reward of 3 shows as X3.
        _loteryCost.text = PricesModel.Instance.LoteryBuyCost.ToString();
        _loteryBuyCount.text = "X"+PricesModel.Instance.LoteryBuyReward;
        _loteryADSRewardCount.text = "X" + PricesModel.Instance.LoteryADSReward;
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    protected override void Open()
    {
       // Open order matters: the ad event is subscribed before any video can finish, and FindWay
       // must fill the path arrays before initTanks hands them to the tanks.
       menuController.GoogleAnalytics().LogScreen("Lottery");
         
        SetAdsSpriteAndTime();
        // Close removes this handler again. Without that, every Open would add another copy and
        // one finished video would grant tickets several times.
        AppodealWorker.Instance.rewardedVideoEvent += HandleShowResult;
        ShowMenu();
        TryShowMenuCorutine = StartCoroutine(TryShowMenu());
        // Resetting after the poll starts is harmless because the poll waits a second before its
        // first check.
        _rewardsOnScreen = 0;
        ShowAnim();
        // The reward table is rebuilt on every Open, so weights zeroed during the previous session
        // are restored before the new caps are applied.
        InitLotteryTickets();
        FindWay();
        initTanks();
        _lotteriesCountText.text =PlayerData.Instance.Lottery.ToString();
        // With tickets in hand the menu is hidden right away so the tanks can be used. The poll
        // shows the menu again once the count reaches zero.
        if (PlayerData.Instance.Lottery > 0)
        {
            HideMenu();
        }
    }

    /// <summary>
    /// Builds each path only while its array is still null. For one colour, every transform under
    /// backGround whose name contains the colour fragment is collected by name, and its position is
    /// stored at the index given by the name's last digit.
    /// </summary>
    private void FindWay()
    {
        if (blueLine == null)
        {
            // GetComponentsInChildren also returns backGround's own transform, so its name is
            // tested too.
            Transform[] tt = backGround.GetComponentsInChildren<Transform>();
            Dictionary<string, Transform> Dir = new Dictionary<string, Transform>();
            foreach (Transform trans in tt)
            {
                if (trans.name.Contains("way_blue_"))
                {
                    // Dictionary.Add throws if two matching transforms share a name, so the names
                    // must be unique.
                    Dir.Add(trans.name, trans);
                }
            }

            blueLine = new Vector3[Dir.Count];
            foreach (string key in Dir.Keys)
            {
                // Only the final character is parsed. With way_blue_1, way_blue_3 and way_blue_2
                // the array has length 3 and receives positions at indices 0, 2 and 1. The
                // suffixes must therefore be the single digits 1 through the match count; anything
                // else throws on parse or indexing.
                string index = key[key.Length - 1].ToString();
                blueLine[int.Parse(index) - 1] = Dir[key].position;
            }
        }

        // Red, yellow and green follow the same procedure, differing only in the name fragment and
        // the target array.
        if (redLine == null)
        {
            Transform[] tt = backGround.GetComponentsInChildren<Transform>();
            Dictionary<string, Transform> Dir = new Dictionary<string, Transform>();
            foreach (Transform trans in tt)
            {
                if (trans.name.Contains("way_red_"))
                {
                    Dir.Add(trans.name, trans);
                }
            }

            redLine = new Vector3[Dir.Count];
            foreach (string key in Dir.Keys)
            {
                string index = key[key.Length - 1].ToString();
                redLine[int.Parse(index) - 1] = Dir[key].position;
            }
        }

        if (yellowLine == null)
        {
            Transform[] tt = backGround.GetComponentsInChildren<Transform>();
            Dictionary<string, Transform> Dir = new Dictionary<string, Transform>();
            foreach (Transform trans in tt)
            {
                if (trans.name.Contains("way_yellow_"))
                {
                    Dir.Add(trans.name, trans);
                }
            }

            yellowLine = new Vector3[Dir.Count];
            foreach (string key in Dir.Keys)
            {
                string index = key[key.Length - 1].ToString();
                yellowLine[int.Parse(index) - 1] = Dir[key].position;
            }
        }

        if (greenLine == null)
        {
            Transform[] tt = backGround.GetComponentsInChildren<Transform>();
            Dictionary<string, Transform> Dir = new Dictionary<string, Transform>();
            foreach (Transform trans in tt)
            {
                if (trans.name.Contains("way_green_"))
                {
                    Dir.Add(trans.name, trans);
                }
            }

            greenLine = new Vector3[Dir.Count];
            foreach (string key in Dir.Keys)
            {
                string index = key[key.Length - 1].ToString();
                greenLine[int.Parse(index) - 1] = Dir[key].position;
            }
        }
    }

    /// <summary>
    /// Fills only the empty tank slots, so after a restart only destroyed tanks are recreated. Each
    /// new tank is launched on its slot's path, tagged with that colour, and counted on that line.
    /// </summary>
    private void initTanks()
    {
        // Loaded from Resources on every call. The as-cast yields null if the asset is not a
        // GameObject.
        var template = Resources.Load("LotteryTank");
        for (int i = 0; i < 4; i++)
        {
            if (tanks[i] == null)
            {
                tanks[i] = Instantiate(template) as GameObject;
                // Appends the slot index, so slot 2 becomes LotteryTank(Clone)2 given Unity's
                // default clone naming.
                tanks[i].name += i;

                switch (i)
                {
                    case 0:
                        tanks[i].GetComponent<LotteryTank>().LaunchBasic(blueLine, this);
                        tanks[i].GetComponent<LotteryTank>().SetLineCollor(LineCollor.Blue);
                        TanksOnBlueLine ++;
                        break;
                    case 1:
                        tanks[i].GetComponent<LotteryTank>().LaunchBasic(redLine,this);
                        tanks[i].GetComponent<LotteryTank>().SetLineCollor(LineCollor.Red);
                        TanksOnRedLine ++;
                        break;
                    case 2:
                        tanks[i].GetComponent<LotteryTank>().LaunchBasic(yellowLine,this);
                        tanks[i].GetComponent<LotteryTank>().SetLineCollor(LineCollor.Yellow);
                        TanksOnYellowLine ++;
                        break;
                    case 3:
                        tanks[i].GetComponent<LotteryTank>().LaunchBasic(greenLine,this);
                        tanks[i].GetComponent<LotteryTank>().SetLineCollor(LineCollor.Green);
                        TanksOnGreenLine ++;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the ad button every frame. In count mode it rechecks the cooldown and shows
    /// remaining/per-day. In countdown mode it shows the time until AdsCdDate and drops back to
    /// count mode once that time has passed.
    /// </summary>
    private void Update()
    {
        // This branch never enters countdown mode; only SetAdsSpriteAndTime does that, when no ads
        // remain.
        if (!adsTextIsTime)
        {
            PlayerData.Instance.CheckAdsCD();
            addsSprite.SetSprite("ADSButtonOn");
           
            _addsChargesText.text = PlayerData.Instance.AdsToShow + "/" + PlayerData.Instance.AdsPerDay;

        }
        else
        {
            addsSprite.SetSprite("ADSButtonOff");
            adsTextIsTime = true;
  
        }

        if (adsTextIsTime)
        {
            // The difference between the cooldown end and the app clock. If AdsCdDate is 1 h 30
            // min 5 s ahead, the label reads 1:30:05.
            TimeSpan time = PlayerData.Instance.AdsCdDate - AppTimer.AppDateTime;

            // Once the cooldown has passed, the timer is clamped to zero and count mode resumes on
            // the next frame.
            if (time < TimeSpan.Zero)
            {
                time = TimeSpan.Zero;
                adsTextIsTime = false;
            }

            Debug.Log(time);

            // Only the Hours, Minutes and Seconds components are formatted, with minutes and
            // seconds padded to two digits.
            _addsChargesText.text = string.Format("{0:0}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);

        }
    }

    /// <summary>
    /// Chooses the button state from AdsToShow. Zero or fewer ads switch Update into countdown
    /// mode; otherwise the count is shown immediately.
    /// </summary>
    private void SetAdsSpriteAndTime()
    {
        if (PlayerData.Instance.AdsToShow > 0 )
        {
            addsSprite.SetSprite("ADSButtonOn");
            _addsChargesText.text = PlayerData.Instance.AdsToShow + "/" + PlayerData.Instance.AdsPerDay;

        }
        else
        {
            addsSprite.SetSprite("ADSButtonOff");
            adsTextIsTime = true;

        }

    }

    public override void Close()
    {
        // Pending reward callbacks run exactly once and are then dropped before the page closes.
        if (RewardsForClaim != null)
        {
            RewardsForClaim();
            RewardsForClaim = null;
        }
        AppodealWorker.Instance.rewardedVideoEvent -= HandleShowResult;
        // Destroys the extra tanks launched through lunchNewTank. The four base tanks are
        // destroyed in OnDisable.
        foreach (GameObject tank in AllTanks)
        {
            Destroy(tank);
        }
        // Stops the latest poll run; because each run starts the next, stopping an older run would
        // leave the loop alive.
        StopCoroutine(TryShowMenuCorutine);
        base.Close();
    }

    /// <summary>
    /// CalculateChance resets sumChance, so anything added here is lost at the next recalculation.
    /// </summary>
    public void AddSumChance(float value)
    {
        sumChance += value;
    }

    /// <summary>
    /// Turns ticket weights into running totals. Weights 850, 825 and 650 give chances 850, 1675
    /// and 2325, with sumChance 2325. A zero weight repeats the previous total.
    /// </summary>
    public void CalculateChance()
    {
        chances.Clear();
        sumChance = 0f;
        foreach (LotteryTicket ticket in tickets)
        {
            sumChance += ticket.chance;
            chances.Add(sumChance);
        }
    }

    /// <summary>
    /// Builds the reward table from scratch. Each entry pairs a WinTicketType with the Add method
    /// that grants it; the list order fixes each ticket's position in chances.
    /// </summary>
    private void InitLotteryTickets()
    {
        
        tickets.Clear();
        tickets.Add(new LotteryTicket(850, 10, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(825, 25, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(650, 125, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(930, 90, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(920, 80, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(970, 75, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(970, 60, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(980, 50, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(990, 40, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(985, 30, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(940, 100, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(850, 110, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(850, 150, WinTicketType.coins, AddCoins, this));

        tickets.Add(new LotteryTicket(325, 275, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(275, 250, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(195, 500, WinTicketType.coins, AddCoins, this));

        tickets.Add(new LotteryTicket(180, 750, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(55, 1000, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(15, 1250, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(10, 1500, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(5, 2000, WinTicketType.coins, AddCoins, this));
        tickets.Add(new LotteryTicket(5, 2500, WinTicketType.coins, AddCoins, this));

        tickets.Add(new LotteryTicket(950, 1, WinTicketType.agro, AddAgro, this));
        tickets.Add(new LotteryTicket(200, 2, WinTicketType.agro, AddAgro, this));

        tickets.Add(new LotteryTicket(975, 1, WinTicketType.armor, AddArmor, this));
        tickets.Add(new LotteryTicket(225, 2, WinTicketType.armor, AddArmor, this));

        tickets.Add(new LotteryTicket(950, 1, WinTicketType.Fury, AddFury, this));
        tickets.Add(new LotteryTicket(275, 2, WinTicketType.Fury, AddFury, this));

        tickets.Add(new LotteryTicket(975, 1, WinTicketType.freez, AddFreez, this));
        tickets.Add(new LotteryTicket(200, 2, WinTicketType.freez, AddFreez, this));

        tickets.Add(new LotteryTicket(975, 1, WinTicketType.Immortal, AddImmortal, this));
        tickets.Add(new LotteryTicket(225, 2, WinTicketType.Immortal, AddImmortal, this));

        tickets.Add(new LotteryTicket(950, 1, WinTicketType.BoostersChanceUp, AddBoostersChanceUp, this));
        tickets.Add(new LotteryTicket(250, 2, WinTicketType.BoostersChanceUp, AddBoostersChanceUp, this));

        tickets.Add(new LotteryTicket(950, 1, WinTicketType.nuclear, AddNuclear, this));
        tickets.Add(new LotteryTicket(250, 2, WinTicketType.nuclear, AddNuclear, this));

        tickets.Add(new LotteryTicket(950, 1, WinTicketType.teleport, AddTeleport, this));
        tickets.Add(new LotteryTicket(275, 2, WinTicketType.teleport, AddTeleport, this));

        tickets.Add(new LotteryTicket(5, 1, WinTicketType.agroUnlock, AddAgroUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.armorUnlock, AddArmorUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.FuryUnlock, AddBrushUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.freezUnlock, AddFreezUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.ImmortalUnlock, AddImmortaUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.BoostersChanceUpUnlock, AddBoostersChanceUpUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.nuclearUnlock, AddNuclearUnlock, this));
        tickets.Add(new LotteryTicket(5, 1, WinTicketType.teleportUnlock, AddTeleportUnlock, this));

        tickets.Add(new LotteryTicket(75, 1, WinTicketType.energy, AddEnergy, this));
        tickets.Add(new LotteryTicket(50, 2, WinTicketType.energy, AddEnergy, this));
        tickets.Add(new LotteryTicket(30, 3, WinTicketType.energy, AddEnergy, this));

        tickets.Add(new LotteryTicket(125, 2, WinTicketType.lottery, AddLottery, this));
        tickets.Add(new LotteryTicket(70, 3, WinTicketType.lottery, AddLottery, this));
        tickets.Add(new LotteryTicket(50, 4, WinTicketType.lottery, AddLottery, this));

        tickets.Add(new LotteryTicket(10, 1, WinTicketType.goopaloHealth, AddGoopaloHealth, this));
        // The caps must zero weights before CalculateChance builds the totals, or capped rewards
        // could still be picked.
        CheckBoosterAmount();
        CalculateChance();
        
    }

    /// <summary>
    /// Zeroes the weight of rewards the player cannot take now. Weights are only ever lowered here,
    /// so a zeroed ticket stays at zero until InitLotteryTickets rebuilds the list.
    /// </summary>
    public void CheckBoosterAmount()
    {
        BoosterData bd;
        foreach (LotteryTicket lt in tickets)
        {
            switch (lt.ticketType)
            {
                case WinTicketType.agro:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry);
                    // Stock tickets are removed while the booster is locked or already holds its
                    // current maximum.
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.agroUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry);
                    // Unlock tickets are removed while the booster is locked or its current
                    // maximum has reached the absolute maximum.
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    } break;
                case WinTicketType.teleport:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                    break;
                case WinTicketType.teleportUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.armor:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Armor);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.armorUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Armor);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.Fury:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Fury);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.FuryUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Fury);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.Immortal:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Immortal);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.ImmortalUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Immortal);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.freez:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Clock);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.freezUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Clock);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.nuclear:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Nuclear);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.nuclearUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.Nuclear);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.BoostersChanceUp:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp);
                    if (!bd.IsUnlock || bd.CurentBoosterCount >= bd.CurrentMaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.BoostersChanceUpUnlock:
                    bd = BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp);
                    if (!bd.IsUnlock || bd.CurrentMaxBoosterCount >= bd.MaxBoosterCount)
                    {
                        lt.chance = 0;
                    }
                        break;
                case WinTicketType.goopaloHealth:
                    // The health reward is removed once health is at or above the priced maximum.
                    if (PlayerData.Instance.GoopaloHealth >= PricesModel.Instance.MaxGoopaloHealth)
                    {
                        lt.chance = 0;
                    }break;
                
            }
        }
    }

    /// <summary>
    /// Called with the tank that should carry the reward. If UseLottery(1) fails, nothing else
    /// happens: no log, no label update, no reward.
    /// </summary>
    public void GenerateReward(LotteryTank tank)
    {
        SoundManager.PlaySFX("MagicSound");
        if (PlayerData.Instance.UseLottery(1))
        {
            menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Lottery").SetEventAction("Used"));
            _lotteriesCountText.text = PlayerData.Instance.Lottery.ToString();
            // Caps are rechecked on every draw because earlier rewards in the same session may
            // have filled a booster.
            CheckBoosterAmount();
            CalculateChance();
            SetReward(tank);
        }
    }

    /// <summary>
    /// Picks the first ticket whose running total exceeds a random value in the total range. With
    /// totals 10, 10 and 15 (middle weight zero), a roll of 3 picks index 0 and a roll of 12 picks
    /// index 2. The strict comparison never lands on a zero-weight ticket.
    /// </summary>
    private void SetReward(LotteryTank tank)
    {
        float random = UnityEngine.Random.Range(0, sumChance);
        for (int i = 0; i < chances.Count; i++)
        {
            if (chances[i] > random)
            {
                tank.SetReward(tickets[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Destroying the base tanks leaves their slots equal to null, so the next initTanks recreates
    /// them.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < 4; i++)
        {
            Destroy(tanks[i]);
        }
    }

    /// <summary>
    /// Extra tanks created by LanchNewTank; Close destroys them.
    /// </summary>
    public List<GameObject> AllTanks = new List<GameObject>();

    /// <summary>
    /// Spends the coin price for a ticket bundle. On success it adds LoteryBuyReward tickets and
    /// hides the menu; otherwise it flags the shortage and opens the money info.
    /// </summary>
    private void Buy()
    {
        SoundManager.PlaySFX("ButtonClick");
        if (PlayerData.Instance.UseCoins((int)PricesModel.Instance.LoteryBuyCost))
        {
            menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Lottery").SetEventAction("Bought").SetEventValue(500));
            PlayerData.Instance.AddLottery((int)PricesModel.Instance.LoteryBuyReward);
            _lotteriesCountText.text = PlayerData.Instance.Lottery.ToString();

            HideMenu();
        }
        else
        {
            PlayerData.Instance.IsNotEnoughCoins = true;
            menuController.ShowMoneyInfo();
        }
    }

    private void HideMenu()
    {
        menu.SetActive(false);
    }

    private void ShowMenu()
    {
        ShowAnim();
        menu.SetActive(true);
    }

    /// <summary>
    /// Only starts the video. The tickets are granted later by HandleShowResult when the ad worker
    /// raises its rewarded event. When offline or no video is loaded, a notification window opens
    /// instead.
    /// </summary>
    public void StartWatchVideo()
    {
        SoundManager.PlaySFX("ButtonClick");

        if (!PlayerData.Instance.WorkOffline)
        {
           
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                Appodeal.show(Appodeal.REWARDED_VIDEO);
                if (PlayerData.Instance.AdsToShow > 0)
                {
                    
                    _lotteriesCountText.text = PlayerData.Instance.Lottery.ToString();
                    
                }
            }
            else
            {
                menuController.SetBlackAntiClickWindow = false;
                menuController.notificationController.NoADSWindowShow(this, Scene.MainMenu);
            }
        }
        else
        {
            menuController.SetBlackAntiClickWindow = false;
            menuController.notificationController.NoConectionWindowShow(this, Scene.MainMenu);
        }
    }

    /// <summary>
    /// Does nothing when no ads remain today. The anti-click flag is true only for the duration of
    /// the StartWatchVideo call.
    /// </summary>
    public void WatchVideo()
    {
        if (PlayerData.Instance.AdsToShow>0)
        {
            menuController.SetBlackAntiClickWindow = true;
            StartWatchVideo();
            menuController.SetBlackAntiClickWindow = false;
        }
    }
   
    /// <summary>
    /// Runs when a rewarded video finishes. It decrements the daily count without going below zero,
    /// then grants LoteryADSReward tickets and hides the menu.
    /// </summary>
    private void HandleShowResult()
    {
        menuController.SetBlackAntiClickWindow = false;
        if (PlayerData.Instance.AdsToShow > 0)
        {
            PlayerData.Instance.AdsToShow--;
        }

        // When this call brought the count to zero, the button switches into countdown mode.
        SetAdsSpriteAndTime();
        menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Lottery").SetEventAction("Ads"));
        menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Ads").SetEventAction("Used").SetEventLabel("Lottery"));
        PlayerData.Instance.AddLottery((int)PricesModel.Instance.LoteryADSReward);
        _lotteriesCountText.text = PlayerData.Instance.Lottery.ToString();
        HideMenu();
    }


    public void AddGoopaloHealth(int amount)
    {
        PlayerData.Instance.GoopaloHealth += amount;
        // Assigning the property to itself runs its setter with the current value.
        menuController.HealsStatus = menuController.HealsStatus;
    }
    public void AddCoins(int amount)
    {
        PlayerData.Instance.AddCoins(amount);
    }

    public void AddHardCoins(int amount)
    {
        
        PlayerData.Instance.AddHardCoins(amount);
    }

    public void AddLottery(int amount)
    {
        PlayerData.Instance.AddLottery(amount);
        _lotteriesCountText.text = PlayerData.Instance.Lottery.ToString();
    }

    public void AddImmortal(int amount)
    {
        // The booster's count is an unsigned field, so amount is cast to uint. A negative amount
        // would wrap to a very large value.
        BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount += (uint)amount;
    }
    public void AddAgro(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount += (uint)amount;
    }
    public void AddArmor(int amount)
    {
        // Armor is scaled by increaseByLevel, so amount 2 with increaseByLevel 3 adds 6.
        BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount +=
            (uint)amount * BoostersModel.Instance.GetBoosterData(Booster.Armor).increaseByLevel;
    }
    public void AddFury(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount += (uint)amount;
    }
    public void AddFreez(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount += (uint)amount;
    }
    public void AddBoostersChanceUp(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount += (uint)amount;
    }
    public void AddNuclear(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurentBoosterCount += (uint)amount;
    }
    public void AddTeleport(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount += (uint)amount;
    }
    public void AddImmortaUnlock(int amount)
    {
        // Unlock rewards raise the current maximum and the count by the same amount, so the new
        // slot arrives filled. A maximum of 3 with a count of 1 becomes 4 and 2.
        BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount += (uint)amount;
    }
    public void AddAgroUnlock(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount += (uint)amount;
    }
    public void AddArmorUnlock(int amount)
    {
        // Armor's unlock is scaled by increaseByLevel for both values, like AddArmor.
        BoostersModel.Instance.GetBoosterData(Booster.Armor).CurrentMaxBoosterCount +=
            (uint)amount * BoostersModel.Instance.GetBoosterData(Booster.Armor).increaseByLevel;
        BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount +=
            (uint)amount * BoostersModel.Instance.GetBoosterData(Booster.Armor).increaseByLevel;
    }
    public void AddBrushUnlock(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.Fury).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount += (uint)amount;
    }
    public void AddFreezUnlock(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.Clock).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount += (uint)amount;
    }
    public void AddBoostersChanceUpUnlock(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount += (uint)amount;
    }
    public void AddNuclearUnlock(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurentBoosterCount += (uint)amount;
    }
    public void AddTeleportUnlock(int amount)
    {
        BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurrentMaxBoosterCount += (uint)amount;
        BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount += (uint)amount;
    }
    public void AddEnergy(int amount)
    {
   
        PlayerData.Instance.AddEnergyRestore(amount);
    }
    /// <summary>
    /// After the wait the menu is shown again and the empty tank slots are refilled.
    /// </summary>
    private IEnumerator Delay(float time)
    {
        yield return new WaitForSeconds(time);
        ShowMenu();
        initTanks();
       
    }

   
    /// <summary>
    /// The waypoints are passed to the new tank unchanged; the spawn itself runs as a coroutine.
    /// </summary>
    public void lunchNewTank(Vector3[] Waypoints)
    {
        StartCoroutine(LanchNewTank(Waypoints));
    }
    
    /// <summary>
    /// Spawns an extra tank tracked in AllTanks. Its sprite stays hidden for 0.1 s before Launch
    /// sends it along the given waypoints.
    /// </summary>
    private IEnumerator LanchNewTank(Vector3[] Waypoints)
    {
        var template = Resources.Load("LotteryTank");
        GameObject clone = Instantiate(template) as GameObject;
        AllTanks.Add(clone);
        LotteryTank tankClone = clone.GetComponent<LotteryTank>();
        tankClone.tankSprite.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        tankClone.tankSprite.SetActive(true);
        tankClone.Launch(Waypoints,this);

    }

   
    /// <summary>
    /// Shows the menu and refills the tanks after 0.4 s, through Delay.
    /// </summary>
    public void Restart()
    {
        StartCoroutine(Delay(0.4f));
    }


}
