using UnityEngine;

/// <summary>
/// One day of the daily rewards calendar: the day, its prize (and a second one for a combined
/// reward), a mark on days already claimed, and the shine and claim buttons on today's prize while
/// it can be claimed.
/// </summary>
public class RewardCell : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh _dayText;
    [SerializeField]
    private tk2dSprite _icon;
    [SerializeField]
    private tk2dTextMesh _amountText;
    [SerializeField]
    private GameObject _secondReward;
    [SerializeField]
    private tk2dSprite _secondIcon;
    [SerializeField]
    private tk2dTextMesh _secondAmountText;
    [SerializeField]
    private GameObject _takenMark;
    [SerializeField]
    private GameObject _availableShine;
    [SerializeField]
    private GameObject _claimButtons;

    /// <summary>
    /// notTaken is true from today's slot on and false for the days already claimed.
    /// </summary>
    public void SetReward(Reward reward, bool isAvailable, bool notTaken)
    {
        _dayText.text = reward.day;
        SetPrize(_icon, _amountText, reward.firstReward, reward.firstAmount);
        _secondReward.SetActive(!reward.isSingleReward);
        if (!reward.isSingleReward)
        {
            SetPrize(_secondIcon, _secondAmountText, reward.secondReward, reward.secondAmount);
        }
        _takenMark.SetActive(!notTaken);
        _availableShine.SetActive(isAvailable);
        _claimButtons.SetActive(isAvailable);
    }

    /// <summary>
    /// Coins show the bare amount, everything else "X" and the amount.
    /// </summary>
    private static void SetPrize(tk2dSprite icon, tk2dTextMesh amountText, WinTicketType type, int amount)
    {
        amountText.text = type == WinTicketType.coins ? amount.ToString() : "X" + amount;
        switch (type)
        {
            case WinTicketType.coins:
                icon.SetSprite("coin");
                break;
            case WinTicketType.energy:
                icon.SetSprite("Energy");
                break;
            case WinTicketType.Immortal:
                icon.SetSprite("ImmortalBooster");
                break;
            case WinTicketType.Fury:
                icon.SetSprite("Fury");
                break;
            case WinTicketType.nuclear:
                icon.SetSprite("Nuclear");
                break;
            case WinTicketType.freez:
                icon.SetSprite("Freez");
                break;
            case WinTicketType.armor:
                icon.SetSprite("Shield");
                break;
            case WinTicketType.teleport:
                icon.SetSprite("TrindunTeleportBooster");
                break;
            case WinTicketType.agro:
                icon.SetSprite("TrindunAgroBooster");
                break;
            case WinTicketType.BoostersChanceUp:
                icon.SetSprite("MagigBoosterSpawnMultiplayer");
                break;
        }
    }
}
