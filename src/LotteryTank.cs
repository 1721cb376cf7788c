using System.Collections;
using UnityEngine;

/// <summary>
/// A tank driving round one of the lottery's lines. Shooting it spends a lottery ticket and draws a
/// prize, which shows over the tank for a moment and is then given; the tank leaves and a new one
/// drives in on the same line. A prize still showing when the lottery closes is given then.
/// </summary>
public class LotteryTank : MonoBehaviour
{
    public GameObject tankSprite;

    [SerializeField]
    private GameObject _reward;
    [SerializeField]
    private tk2dSprite _rewardIcon;
    [SerializeField]
    private tk2dTextMesh _rewardText;

    /// <summary>
    /// World units a second along the line.
    /// </summary>
    [SerializeField]
    private float _speed = 2f;

    [SerializeField]
    private float _rewardShowTime = 1.5f;

    private Lottery _lottery;
    private Vector3[] _waypoints;
    private int _nextWaypoint;
    private LineCollor _line;
    /// <summary>
    /// One of the lottery's four first tanks, which are counted on their line.
    /// </summary>
    private bool _basic;
    private bool _hit;
    private LotteryTicket _ticket;

    /// <summary>
    /// The first tanks start somewhere along their line, so the lines are busy when the lottery opens.
    /// </summary>
    public void LaunchBasic(Vector3[] waypoints, Lottery lottery)
    {
        Launch(waypoints, lottery);
        _basic = true;
        if (waypoints.Length > 1)
        {
            _nextWaypoint = Random.Range(1, waypoints.Length);
            transform.position = waypoints[_nextWaypoint - 1];
        }
    }

    /// <summary>
    /// Starts at the line's first waypoint.
    /// </summary>
    public void Launch(Vector3[] waypoints, Lottery lottery)
    {
        _lottery = lottery;
        _waypoints = waypoints;
        _nextWaypoint = 1;
        _hit = false;
        _reward.SetActive(false);
        if (waypoints.Length > 0)
        {
            transform.position = waypoints[0];
        }
    }

    public void SetLineCollor(LineCollor line)
    {
        _line = line;
    }

    /// <summary>
    /// Drives to the next waypoint; past the last one the tank starts the line again.
    /// </summary>
    private void Update()
    {
        if (_hit || _waypoints == null || _waypoints.Length < 2)
        {
            return;
        }
        Vector3 target = _waypoints[_nextWaypoint];
        transform.position = Vector3.MoveTowards(transform.position, target, _speed * Time.deltaTime);
        if (transform.position == target)
        {
            _nextWaypoint++;
            if (_nextWaypoint >= _waypoints.Length)
            {
                transform.position = _waypoints[0];
                _nextWaypoint = 1;
            }
        }
    }

    /// <summary>
    /// The tap on the tank. Nothing happens while its prize shows or without tickets, since the
    /// lottery draws only when it could spend one.
    /// </summary>
    public void Shoot()
    {
        if (_hit || _lottery == null)
        {
            return;
        }
        _lottery.GenerateReward(this);
    }

    public void SetReward(LotteryTicket ticket)
    {
        _hit = true;
        _ticket = ticket;
        ShowReward(ticket);
        _lottery.RewardsOnScreen++;
        _lottery.RewardsForClaim += Claim;
        StartCoroutine(Collect());
    }

    private IEnumerator Collect()
    {
        yield return new WaitForSeconds(_rewardShowTime);
        Claim();
        _lottery.RewardsOnScreen--;
        if (_basic)
        {
            _lottery.ChangeTanksOnLine(_line, -1);
        }
        _lottery.lunchNewTank(_waypoints);
        Destroy(gameObject);
    }

    /// <summary>
    /// Gives the prize once, whether the show ended or the lottery closed first.
    /// </summary>
    private void Claim()
    {
        if (_ticket == null)
        {
            return;
        }
        _lottery.RewardsForClaim -= Claim;
        LotteryTicket ticket = _ticket;
        _ticket = null;
        ticket.GiveReward();
    }

    /// <summary>
    /// Coins show the bare amount, everything else "X" and the amount, as the prize cells do.
    /// </summary>
    private void ShowReward(LotteryTicket ticket)
    {
        _reward.SetActive(true);
        _rewardIcon.SetSprite(RewardSpriteName(ticket.ticketType));
        _rewardText.text = ticket.ticketType == WinTicketType.coins ? ticket.amount.ToString() : "X" + ticket.amount;
    }

    private static string RewardSpriteName(WinTicketType type)
    {
        switch (type)
        {
            case WinTicketType.coins:
                return "coin";
            case WinTicketType.Immortal:
            case WinTicketType.ImmortalUnlock:
                return "ImmortalBooster";
            case WinTicketType.Fury:
            case WinTicketType.FuryUnlock:
                return "Fury";
            case WinTicketType.nuclear:
            case WinTicketType.nuclearUnlock:
                return "Nuclear";
            case WinTicketType.freez:
            case WinTicketType.freezUnlock:
                return "Freez";
            case WinTicketType.armor:
            case WinTicketType.armorUnlock:
                return "Shield";
            case WinTicketType.teleport:
            case WinTicketType.teleportUnlock:
                return "TrindunTeleportBooster";
            case WinTicketType.agro:
            case WinTicketType.agroUnlock:
                return "TrindunAgroBooster";
            case WinTicketType.BoostersChanceUp:
            case WinTicketType.BoostersChanceUpUnlock:
                return "MagigBoosterSpawnMultiplayer";
            case WinTicketType.energy:
                return "Energy";
            case WinTicketType.lottery:
                return "Lottery";
            default:
                return "heart";
        }
    }
}
