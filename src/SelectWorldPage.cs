using UnityEngine;

/// <summary>
/// The worlds a survival or time run can be played in, one card each, shown locked until the world
/// opens. Picking an open world starts the run there; the random card draws a world each wave.
/// </summary>
public class SelectWorldPage : MenuPage
{
    [SerializeField]
    private WorldCard[] _worldCards;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        menuController.GoogleAnalytics().LogScreen("SelectWorld" + PlayerData.Instance.CurrentGameMode);
        foreach (WorldCard card in _worldCards)
        {
            bool open = IsWorldOpen(card.WorldType);
            card.LockParts.SetActive(!open);
            card.Button.SetActive(open);
        }
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    public void CityWorld()
    {
        SelectWorld(WorldType.CityWorld);
    }

    public void SpaceWorld()
    {
        SelectWorld(WorldType.SpaceWorld);
    }

    public void WaterWorld()
    {
        SelectWorld(WorldType.WaterWorld);
    }

    public void RandomWorld()
    {
        SelectWorld(WorldType.None);
    }

    private void SelectWorld(WorldType world)
    {
        if (!IsWorldOpen(world))
        {
            return;
        }
        SoundManager.PlaySFX("ButtonClick");
        PlayerData.Instance.SurvivalType = world;
        menuController.StartGame();
    }

    /// <summary>
    /// The city opens with the mode itself; the other worlds and the random card have their own
    /// survival unlocks.
    /// </summary>
    private static bool IsWorldOpen(WorldType world)
    {
        switch (world)
        {
            case WorldType.CityWorld:
                return PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode
                    ? PlayerData.Instance.TimeModeLvlIsUnlock
                    : PlayerData.SurvivalLvlIsUnlock;
            case WorldType.SpaceWorld:
                return PlayerData.SurvivalSpaceLvlIsUnlock;
            case WorldType.WaterWorld:
                return PlayerData.SurvivalWaterLvlIsUnlock;
            default:
                return PlayerData.SurvivalRandomLvlIsUnlock;
        }
    }
}
