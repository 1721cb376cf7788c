using UnityEngine;

/// <summary>
/// The credits, opened from the settings; the page only shows.
/// </summary>
public class CreditsPage : MenuPage
{
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }
}
