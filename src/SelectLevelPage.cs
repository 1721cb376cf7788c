using UnityEngine;

/// <summary>
/// The story level map: the scene's level buttons in level order, each bound to its level. A level
/// opened since the map was last shown plays its unlock animation once; a button plays its level
/// when the level is open.
/// </summary>
public class SelectLevelPage : MenuPage
{
    [SerializeField]
    private LevelView[] _levelViews;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        menuController.GoogleAnalytics().LogScreen("SelectLevel");
        LevelModel[] levels = PlayerData.Instance.GetCurrentLevels();
        int count = Mathf.Min(levels.Length, _levelViews.Length);
        for (int i = 0; i < count; i++)
        {
            _levelViews[i].SetLevelModel(levels[i], false, menuController);
            // The first level is open from the start and has nothing to announce.
            if (levels[i].IsOpen && !levels[i].IsLevelOpenAnimShowed && i > 0)
            {
                _levelViews[i].ShowAnimation();
                levels[i].IsLevelOpenAnimShowed = true;
            }
        }
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }
}
