/*
 * Open sets the visible shelf and fills each cart's amount and first-buy flag from the price table
 * and the stored first-buy keys. Buy passes the product to Purchaser, with OnBought as the
 * callback that credits the pack. OnBought looks up the same first-buy key as Open through
 * FirstBuyKey, so the doubling and the cart's panel agree. The open shelf is kept in
 * menuController.storeCoinsMenu and is reused on the next Open.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The store: coin packs and acorn packs on two shelves. A pack is bought through the store's
/// billing and given only once the purchase is paid; the first purchase of each pack gives double,
/// which its first-buy panel shows until then.
/// </summary>
public class StorePage : MenuPage
{
    [SerializeField]
    private CoinsCart[] _carts;
    [SerializeField]
    private GameObject _coinsShelf;
    [SerializeField]
    private GameObject _acornsShelf;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        menuController.GoogleAnalytics().LogScreen("Store");
        // Sent here for want of coins: the coin packs are what the player needs.
        if (PlayerData.Instance.IsNotEnoughCoins)
        {
            // Cleared so that only this visit is forced onto the coin shelf, and later visits open
            // on the remembered shelf.
            PlayerData.Instance.IsNotEnoughCoins = false;
            menuController.storeCoinsMenu = true;
        }
        ShowShelf(menuController.storeCoinsMenu);
        foreach (CoinsCart cart in _carts)
        {
            cart.CoinsAmountText.text = PricesModel.Instance.StoreCoinsAmount[cart.ProductId].ToString();
            // Stored under the key's enum name, which OnBought also writes, so a pack bought
            // earlier shows as done.
            cart.FirstBuyComplete = ObscuredPrefs.GetBool(FirstBuyKey(cart.ProductId).ToString());
        }
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    public void CoinsShelf()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowShelf(true);
    }

    public void AcornsShelf()
    {
        SoundManager.PlaySFX("ButtonClick");
        ShowShelf(false);
    }

    private void ShowShelf(bool coins)
    {
        // Remembered so that the next Open shows this same shelf.
        menuController.storeCoinsMenu = coins;
        _coinsShelf.SetActive(coins);
        _acornsShelf.SetActive(!coins);
    }

    public void Buy(ProductID product)
    {
        SoundManager.PlaySFX("ButtonClick");
        Purchaser.Instance.BuyProduct(product.ToString(), () => OnBought(product), null);
    }

    private void OnBought(ProductID product)
    {
        ServerKeys firstBuy = FirstBuyKey(product);
        // The base amount is read before doubling: a pack listed at 500 gives 1000 on its first
        // purchase, and 500 once its key is set.
        int amount = PricesModel.Instance.StoreCoinsAmount[product];
        if (!ObscuredPrefs.GetBool(firstBuy.ToString()))
        {
            amount *= 2;
            ObscuredPrefs.SetBool(firstBuy.ToString(), true);
        }
        // The three acorn packs credit energy restores, and every other product credits coins.
        if (IsAcorns(product))
        {
            PlayerData.Instance.AddEnergyRestore(amount);
        }
        else
        {
            PlayerData.Instance.AddCoins(amount);
        }
        // Set on every credited purchase, whether or not it was the first.
        ObscuredPrefs.SetBool(ServerKeys.PurchaseMade.ToString(), true);
        menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Store").SetEventAction("Bought").SetEventLabel(product.ToString()));
        // Updates the carts already on screen so that their first-buy panels change without a
        // reopen.
        foreach (CoinsCart cart in _carts)
        {
            if (cart.ProductId == product)
            {
                cart.FirstBuyComplete = true;
            }
        }
    }

    private static bool IsAcorns(ProductID product)
    {
        return product == ProductID.acorns_small || product == ProductID.acorns_medium || product == ProductID.acorns_big;
    }

    /// <summary>
    /// The default branch returns acorns_big's key, so any product not listed above shares that
    /// key.
    /// </summary>
    private static ServerKeys FirstBuyKey(ProductID product)
    {
        switch (product)
        {
            case ProductID.coins_very_small:
                return ServerKeys.FirstCoinsBuyVerySmall;
            case ProductID.coins_small:
                return ServerKeys.FirstCoinsBuySmall;
            case ProductID.coins_medium:
                return ServerKeys.FirstCoinsBuyMedium;
            case ProductID.coins_big:
                return ServerKeys.FirstCoinsBuyBig;
            case ProductID.coins_very_big:
                return ServerKeys.FirstCoinsBuyVeryBig;
            case ProductID.acorns_small:
                return ServerKeys.FirstAcornsBuySmall;
            case ProductID.acorns_medium:
                return ServerKeys.FirstAcornsBuyMedium;
            default:
                return ServerKeys.FirstAcornsBuyBig;
        }
    }
}
