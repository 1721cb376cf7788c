/*
 * Shows the current hot offer's small and big pack with a countdown to its end, and closes itself
 * once the offer stops being buyable. Open sets the title from CurrentHotOffer and fills both
 * packs' labels through GetPack and SetPackTexts. It then starts the countdown, which Update
 * refreshes each frame. BuySmall and BuyBig send the matching SpecialOffer's name to the store as
 * the product id. Only the store's success callback, OnBought, credits the pack, ends the offer
 * and logs the purchase.
 */
using System;
using UnityEngine;

/// <summary>
/// The hot offer window: the special offer PlayerData.CurrentHotOffer names (1, 2 or 3), sold as a
/// small and a big pack while PlayerData.HotOfferBuyable holds and its time lasts. Buying goes to
/// the store; a pack is given only when the store reports it paid, and the offer then ends.
/// </summary>
public class HotOffer : MenuPage
{
    [SerializeField]
    private tk2dTextMesh _timeText;
    [SerializeField]
    private tk2dTextMesh _titleText;
    [SerializeField]
    private tk2dTextMesh _smallCoinsText;
    [SerializeField]
    private tk2dTextMesh _smallAcornsText;
    [SerializeField]
    private tk2dTextMesh _smallLotteryText;
    [SerializeField]
    private tk2dTextMesh _smallPercentText;
    [SerializeField]
    private tk2dTextMesh _bigCoinsText;
    [SerializeField]
    private tk2dTextMesh _bigAcornsText;
    [SerializeField]
    private tk2dTextMesh _bigLotteryText;
    [SerializeField]
    private tk2dTextMesh _bigPercentText;
    [SerializeField]
    private Animation _showAnim;

    protected override void Open()
    {
        // The same titles as the main menu's hot offer banner.
        switch (PlayerData.Instance.CurrentHotOffer)
        {
            // A value outside 1 to 3 leaves the title as it was, while the packs still fall back
            // to offer 1 through SmallOffer's clamp.
            case 1:
                _titleText.text = PlayerData.Instance.GetLocalization("57");
                break;
            case 2:
                _titleText.text = PlayerData.Instance.GetLocalization("221");
                break;
            case 3:
                _titleText.text = PlayerData.Instance.GetLocalization("222");
                break;
        }
        SetPackTexts(GetPack(SmallOffer), _smallCoinsText, _smallAcornsText, _smallLotteryText, _smallPercentText);
        SetPackTexts(GetPack(BigOffer), _bigCoinsText, _bigAcornsText, _bigLotteryText, _bigPercentText);
        UpdateTime();
        ShowAnim();
    }

    public override void ShowAnim()
    {
        _showAnim.Play();
    }

    private void Update()
    {
        // An offer bought or ended elsewhere closes the window on its next frame.
        if (!PlayerData.Instance.HotOfferBuyable)
        {
            Close();
            return;
        }
        UpdateTime();
    }

    private void UpdateTime()
    {
        // Only the Hours part is shown, so a span of a day or more drops its days; 90 minutes left
        // shows as 1:30:00.
        TimeSpan left = PlayerData.Instance.HotOfferEndTime - AppTimer.AppDateTime;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        _timeText.text = string.Format("{0:0}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
    }

    /// <summary>
    /// Small offers sit at even SpecialOffer values and big ones at the odd value after them; hot
    /// offer 1 is specialOneSmall and specialOneBig. Values outside 1 to 3 count as 1.
    /// </summary>
    private SpecialOffer SmallOffer
    {
        // For example, CurrentHotOffer 3 gives (3 - 1) * 2 = 4 for the small pack and 5 for the
        // big one.
        get { return (SpecialOffer)((Mathf.Clamp(PlayerData.Instance.CurrentHotOffer, 1, 3) - 1) * 2); }
    }

    private SpecialOffer BigOffer
    {
        get { return SmallOffer + 1; }
    }

    private static SpecialOffersPack GetPack(SpecialOffer offer)
    {
        switch (offer)
        {
            case SpecialOffer.specialOneBig:
                return SpecialOffersPack.SpeciaOfferOneBig;
            case SpecialOffer.specialTwoSmall:
                return SpecialOffersPack.SpeciaOfferTwoSmall;
            case SpecialOffer.specialTwoBig:
                return SpecialOffersPack.SpeciaOfferTwoBig;
            case SpecialOffer.specialThreeSmall:
                return SpecialOffersPack.SpeciaOfferThreeSmall;
            case SpecialOffer.specialThreeBig:
                return SpecialOffersPack.SpeciaOfferThreeBig;
            default:
                // This also covers specialOneSmall, so offer 1's small pack needs no case of its
                // own.
                return SpecialOffersPack.SpeciaOfferOneSmall;
        }
    }

    private static void SetPackTexts(SpecialOffersPack pack, tk2dTextMesh coins, tk2dTextMesh acorns, tk2dTextMesh lottery, tk2dTextMesh percent)
    {
        coins.text = pack.Coins.ToString();
        acorns.text = "X" + pack.Acorns;
        lottery.text = "X" + pack.Tank;
        percent.text = pack.Percent + "%";
    }

    public void BuySmall()
    {
        Buy(SmallOffer);
    }

    public void BuyBig()
    {
        Buy(BigOffer);
    }

    private void Buy(SpecialOffer offer)
    {
        SoundManager.PlaySFX("ButtonClick");
        // The offer's enum name is the store's product id; no failure callback is given, so a
        // failed or cancelled purchase changes nothing.
        Purchaser.Instance.BuyProduct(offer.ToString(), () => OnBought(offer), null);
    }

    private void OnBought(SpecialOffer offer)
    {
        SpecialOffersPack pack = GetPack(offer);
        PlayerData.Instance.AddCoins(pack.Coins);
        PlayerData.Instance.AddEnergyRestore(pack.Acorns);
        PlayerData.Instance.AddLottery(pack.Tank);
        // Clearing this ends the offer, so the window can't sell the same pack twice.
        PlayerData.Instance.HotOfferBuyable = false;
        menuController.GoogleAnalytics().LogEvent(new EventHitBuilder().SetEventCategory("Offer").SetEventAction("Bought").SetEventLabel(offer.ToString()));
        // The store may answer after the window has already closed, so Close runs only while the
        // window is still shown.
        if (gameObject.activeSelf)
        {
            Close();
        }
    }
}
