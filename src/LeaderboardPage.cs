using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The menu's leaderboards: the survival and the time board from the game's server, each with its
/// daily, monthly and all-time tab, the top hundred a row each. The daily and monthly tabs show
/// the prizes of their first three places; the all-time board has none. It opens on the daily
/// survival board.
/// </summary>
public class LeaderboardPage : MenuPage
{
    private const string onSpriteName = "CircleButtonFondLongYellow";
    private const string offSpriteName = "CircleButtonFondLong";

    public tk2dUILayout template;
    public GameObject content;
    public tk2dSprite survivalButtonSprite;
    public tk2dSprite timeButtonSprite;
    public tk2dSprite dailyButtonSprite;
    public tk2dSprite monthlyButtonSprite;
    public tk2dSprite alltimeButtonSprite;
    public GameObject rewards;
    /// <summary>
    /// The prizes of the first three places.
    /// </summary>
    public LeaderboardsCellReward[] cells;
    [SerializeField]
    private Animation _showAnim;

    private LeaderboardMode _mode;
    /// <summary>
    /// The tab shown: daily is 0, monthly 1, all-time 2, as LeaderboardType orders each mode's boards.
    /// </summary>
    private int _tab;
    private readonly List<LbReward> _prizes = new List<LbReward>();

    protected override void Open()
    {
        LeaderboardsRewards.Instance.RewardEditor(_prizes);
        ShowBoard(LeaderboardMode.Survival, 0);
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    public void SurvivalModeButton()
    {
        ShowBoard(LeaderboardMode.Survival, _tab);
    }

    public void TimeModeButton()
    {
        ShowBoard(LeaderboardMode.Time, _tab);
    }

    public void DailyButton()
    {
        ShowBoard(_mode, 0);
    }

    public void MonthlyButton()
    {
        ShowBoard(_mode, 1);
    }

    public void AlltimeButton()
    {
        ShowBoard(_mode, 2);
    }

    private void ShowBoard(LeaderboardMode mode, int tab)
    {
        SoundManager.PlaySFX("ButtonClick");
        _mode = mode;
        _tab = tab;
        survivalButtonSprite.SetSprite(mode == LeaderboardMode.Survival ? onSpriteName : offSpriteName);
        timeButtonSprite.SetSprite(mode == LeaderboardMode.Time ? onSpriteName : offSpriteName);
        dailyButtonSprite.SetSprite(tab == 0 ? onSpriteName : offSpriteName);
        monthlyButtonSprite.SetSprite(tab == 1 ? onSpriteName : offSpriteName);
        alltimeButtonSprite.SetSprite(tab == 2 ? onSpriteName : offSpriteName);
        // The prize table holds the daily places, then the monthly ones.
        rewards.SetActive(tab < 2);
        for (int i = 0; i < cells.Length && tab < 2; i++)
        {
            cells[i].SetReward(_prizes[tab * cells.Length + i]);
        }
        LeaderboardType board = (LeaderboardType)((mode == LeaderboardMode.Time ? 3 : 0) + tab);
        PlayerData.Instance.server.GetLeaderboardFromIndecis(PlayerData.Instance.GetLeaderboardName(board), 0, 100, FillLeaderboard,
            () => menuController.notificationController.NoConectionWindowShow(this, Scene.MainMenu));
    }

    /// <summary>
    /// A survival score packs the waves times 100000 plus the kills: only rows with a full wave
    /// stand. A time score stands when above 0.
    /// </summary>
    private void FillLeaderboard(List<PlayerLeaderboardEntry> entries)
    {
        foreach (Transform row in content.transform)
        {
            Destroy(row.gameObject);
        }
        float yStep = (template.GetMaxBounds() - template.GetMinBounds()).y;
        float y = 0f;
        foreach (PlayerLeaderboardEntry entry in entries)
        {
            if (entry.StatValue <= (_mode == LeaderboardMode.Survival ? 100000 : 0))
            {
                continue;
            }
            tk2dUILayout row = Instantiate(template);
            row.transform.SetParent(content.transform, false);
            row.transform.localPosition = new Vector3(row.transform.localPosition.x, y, 0f);
            LeaderboardMember member = row.GetComponent<LeaderboardMember>();
            member.gameMode = _mode;
            member.SetMember(entry);
            row.gameObject.SetActive(true);
            y -= yStep;
        }
    }
}
