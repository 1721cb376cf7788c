using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The language switcher, opened from the settings: the languages the game has texts for, one a
/// line, and the chosen one. The choice is kept in the player's data, so it holds after a restart;
/// the texts shown follow it at once, and each page's texts as it opens.
/// </summary>
public class LanguageSwitcherPage : MenuPage
{
    [SerializeField]
    private tk2dTextMesh _languages;
    [SerializeField]
    private tk2dTextMesh _chosen;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        // The title-case names, English (the default) to Japanese; the upper-case ones before
        // them are older duplicates of three of these, and NotSet is none.
        List<string> languages = new List<string>();
        for (Languages language = Languages.English; language < Languages.NotSet; language++)
        {
            languages.Add(language.ToString());
        }
        _languages.text = string.Join("\n", languages);
        _chosen.text = PlayerData.Instance.Language.ToString();
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    public void Choose(Languages language)
    {
        SoundManager.PlaySFX("ButtonClick");
        PlayerData.Instance.Language = language;
        _chosen.text = language.ToString();
        foreach (LocalizationTextChanger text in FindObjectsOfType<LocalizationTextChanger>())
        {
            text.ApplyLocalization();
        }
    }
}
