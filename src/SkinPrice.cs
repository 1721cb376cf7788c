/// <summary>
/// Holds a skin price in coins and acorns, both defaulting to 0 and readable only. When both are
/// zero the price counts as free and displays a localized text. Otherwise a nonzero coin count
/// takes priority, both for display and for IsCoin.
/// </summary>
public class SkinPrice
{
    public SkinPrice(int coins = 0, int acorns = 0)
    {
        AcornsCount = acorns;
        CoinsCount = coins;
    }

    public int AcornsCount { get; private set; }

    public int CoinsCount { get; private set; }

    public bool IsFree()
    {
        return AcornsCount == 0 && CoinsCount == 0 ? true : false;
    }

    public override string ToString()
    {
        if (IsFree())
            return PlayerData.Instance.GetLocalization("528");
        if (CoinsCount != 0)
            return CoinsCount.ToString();
        return AcornsCount.ToString();
    }

    public bool IsCoin()
    {
        return CoinsCount != 0 ? true : false;
    }
}
