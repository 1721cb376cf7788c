using System;
using UnityEngine;

/// <summary>
/// The profile: the creature's skins, one button each. A skin not owned yet is bought with what
/// its price names, coins or acorns, and refused without enough; an owned skin is chosen, and the
/// creature wears the chosen one in play. The free skin is taken once, while its time is on (the
/// main menu starts it once the free skin is unlocked).
/// </summary>
public class ProfilePage : MenuPage
{
    /// <summary>
    /// One per skin, in GoopaloSkin order: the price of a skin not owned yet.
    /// </summary>
    [SerializeField]
    private tk2dTextMesh[] _prices;
    /// <summary>
    /// One per skin, in GoopaloSkin order: shown on the chosen skin.
    /// </summary>
    [SerializeField]
    private GameObject[] _chosenMarks;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        UpdateView();
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    public void Skin(GoopaloSkin skin)
    {
        SoundManager.PlaySFX("ButtonClick");
        if (!PlayerData.Instance.SkinBought(skin) && !Buy(skin))
        {
            return;
        }
        PlayerData.Instance.GoopSkin = skin;
        UpdateView();
    }

    /// <summary>
    /// Short of coins, the player is told so and offered the coin packs; short of acorns, the store
    /// opens on the acorn packs.
    /// </summary>
    private bool Buy(GoopaloSkin skin)
    {
        SkinPrice price = PricesModel.Instance.GoopaloSkinPrice[skin];
        if (price.IsFree())
        {
            if (!PlayerData.Instance.FreeSkinTime)
            {
                return false;
            }
            PlayerData.Instance.FreeSkinTime = false;
        }
        else if (price.IsCoin())
        {
            if (!PlayerData.Instance.UseCoins(price.CoinsCount))
            {
                PlayerData.Instance.IsNotEnoughCoins = true;
                menuController.ShowMoneyInfo();
                return false;
            }
        }
        else if (!PlayerData.Instance.UseAccorn(price.AcornsCount))
        {
            menuController.storeCoinsMenu = false;
            menuController.NextMenu(MenuType.store);
            return false;
        }
        PlayerData.Instance.BuySkin(skin);
        return true;
    }

    private void UpdateView()
    {
        foreach (GoopaloSkin skin in Enum.GetValues(typeof(GoopaloSkin)))
        {
            if (!PlayerData.Instance.SkinBought(skin))
            {
                _prices[(int)skin].text = PricesModel.Instance.GoopaloSkinPrice[skin].ToString();
            }
            else
            {
                _prices[(int)skin].text = string.Empty;
            }
            _chosenMarks[(int)skin].SetActive(skin == PlayerData.Instance.GoopSkin);
        }
    }
}
