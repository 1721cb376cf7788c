using System;
using UnityEngine;

/// <summary>
/// The shop window opened over a level when the player lacks coins or acorns. It has a coins page
/// and a specials page; closing it runs the handlers added to OnCloseShop once, then drops them.
/// </summary>
public class InGameShop : MonoBehaviour, ICloseWindow
{
    [SerializeField] private GameObject _coinsPage;
    [SerializeField] private GameObject _specialsPage;

    /// <summary>
    /// Handlers wait for the next close only: each close runs the ones added since the last.
    /// </summary>
    public event Action OnCloseShop;

    private void OnEnable()
    {
        UIManager.Instance.CurrentOpenedWindow = this;
    }

    public void ChangeMenuToCoins()
    {
        _coinsPage.SetActive(true);
        _specialsPage.SetActive(false);
    }

    public void ChangeMenuToSpecials()
    {
        _coinsPage.SetActive(false);
        _specialsPage.SetActive(true);
    }

    public void Close()
    {
        SoundManager.PlaySFX("ButtonClick");
        gameObject.SetActive(false);
        UIManager.Instance.CurrentOpenedWindow = null;
        Action onClose = OnCloseShop;
        OnCloseShop = null;
        if (onClose != null)
        {
            onClose();
        }
    }
}
