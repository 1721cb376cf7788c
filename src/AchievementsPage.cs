using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements and their status: a reached one shows its claim button, a claimed one its
/// mark. Claiming opens the achievement window, whose OK pays the achievement once.
/// </summary>
public class AchievementsPage : MenuPage
{
    /// <summary>
    /// One of each per achievement, in AchievementData order.
    /// </summary>
    [SerializeField]
    private GameObject[] _claimButtons;
    [SerializeField]
    private GameObject[] _claimedMarks;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        AchievementController.Instance.UnlockActionAchievements();
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    /// <summary>
    /// The window pays on its own OK, so the status is followed every frame.
    /// </summary>
    private void Update()
    {
        List<Achievement> achievements = AchievementData.GetAllAchievements();
        for (int i = 0; i < achievements.Count; i++)
        {
            int status = AchievementController.Instance.GetAchievementStatus(achievements[i]);
            _claimButtons[i].SetActive(status == 1);
            _claimedMarks[i].SetActive(status == 2);
        }
    }

    public void Claim(AchievementEnum id)
    {
        SoundManager.PlaySFX("ButtonClick");
        menuController.notificationController.AchievementWindowShow(AchievementData.GetAllAchievements()[(int)id]);
    }
}
