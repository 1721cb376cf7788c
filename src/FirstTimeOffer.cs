using System;
using UnityEngine;

/// <summary>
/// The first-time offer window: one pack sold once, while PlayerData.FirstTimeOfferBuyable holds and
/// its time lasts. Buying goes to the store; the pack is given only when the store reports it paid,
/// and the offer then ends.
/// </summary>
public class FirstTimeOffer : MenuPage
{
    [SerializeField]
    private tk2dTextMesh _timeText;
    [SerializeField]
    private tk2dTextMesh _coinsText;
    [SerializeField]
    private tk2dTextMesh _acornsText;
    [SerializeField]
    private tk2dTextMesh _lotteryText;
    [SerializeField]
    private tk2dTextMesh _percentText;
    [SerializeField]
    private Animation _showAnim;

    /// <summary>
    /// Coins, acorns, lottery tanks and the value badge's percent.
    /// </summary>
    private readonly SpecialOffersPack _pack = new SpecialOffersPack(10000, 5, 5, 300);

    protected override void Open()
    {
        _coinsText.text = _pack.Coins.ToString();
        _acornsText.text = "X" + _pack.Acorns;
        _lotteryText.text = "X" + _pack.Tank;
        _percentText.text = _pack.Percent + "%";
        UpdateTime();
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    private void Update()
    {
        // The offer can end while the window is up, by time or by a purchase elsewhere.
        if (!PlayerData.Instance.FirstTimeOfferBuyable)
        {
            Close();
            return;
        }
        UpdateTime();
    }

    /// <summary>
    /// Same format as the main menu's offer timer: hours, minutes and seconds, days dropped.
    /// </summary>
    private void UpdateTime()
    {
        TimeSpan left = PlayerData.Instance.FirstTimeOfferEndTime - AppTimer.AppDateTime;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        _timeText.text = string.Format("{0:0}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
    }

    public void Buy()
    {
        SoundManager.PlaySFX("ButtonClick");
        Purchaser.Instance.BuyProduct(Purchaser.FirstTimeOfferProduct, OnBought, null);
    }

    private void OnBought()
    {
        PlayerData.Instance.AddCoins(_pack.Coins);
        PlayerData.Instance.AddEnergyRestore(_pack.Acorns);
        PlayerData.Instance.AddLottery(_pack.Tank);
        PlayerData.Instance.FirstTimeOfferBuyable = false;
        menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Offer").SetEventAction("Bought").SetEventLabel("FirstTimeOffer"));
        if (gameObject.activeSelf)
        {
            Close();
        }
    }
}
