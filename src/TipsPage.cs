using UnityEngine;

/// <summary>
/// The tips, opened from the settings: the tip texts the loading screen draws one of, one a line.
/// </summary>
public class TipsPage : MenuPage
{
    [SerializeField]
    private tk2dTextMesh _tips;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        string[] tips = new string[PlayerData.Instance.tipsId.Length];
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i] = PlayerData.Instance.GetLocalization(PlayerData.Instance.tipsId[i]);
        }
        _tips.text = string.Join("\n", tips);
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }
}
