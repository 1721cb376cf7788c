/// <summary>
/// Holds four non-negative reward amounts (coins, acorns, tank and percent) that cannot change
/// after construction, and offers six preset packs as static properties.
/// </summary>
public class SpecialOffersPack
{

    private int coins;
    private int acorns;
    private int percent;
    private int tank;

    // static store and functions 
    public static SpecialOffersPack SpeciaOfferOneSmall => new SpecialOffersPack(5000, 5, 5, 200);
    /// <summary>
    /// Each preset property builds a new instance on every read, so callers never share one object.
    /// </summary>
    public static SpecialOffersPack SpeciaOfferTwoSmall => new SpecialOffersPack(25000, 5, 5, 200);
    public static SpecialOffersPack SpeciaOfferThreeSmall => new SpecialOffersPack(25000, 5, 5, 200);

    public static SpecialOffersPack SpeciaOfferOneBig => new SpecialOffersPack(10000, 5, 5, 300);
    public static SpecialOffersPack SpeciaOfferTwoBig => new SpecialOffersPack(50000, 10, 10, 300);
    public static SpecialOffersPack SpeciaOfferThreeBig => new SpecialOffersPack(50000, 10, 10, 300);

    /// <summary>
    /// Arguments bind in the order coins, acorns, tank, percent, so (5000, 5, 5, 200) gives Tank 5
    /// and Percent 200.
    /// </summary>
    public SpecialOffersPack(int _coins, int _acorns, int _tank, int _percent)
    {
        Acorns = _acorns;
        Coins = _coins;
        Tank = _tank;
        Percent = _percent;
    }

    public SpecialOffersPack()
    {
        Acorns = 0;
        Coins = 0;
        Tank = 0;
        Percent = 0;
    }

    public int Coins
    {
        get { return coins; }
        // Negative input is clamped to zero, so -3 stores 0; the same rule holds for all four
        // properties.
        private set { coins = System.Math.Max(0, value); }
    }
    public int Acorns
    {
        get { return acorns; }
        private set { acorns = System.Math.Max(0, value); }
    }
    public int Percent
    {
        get { return percent; }
        private set { percent = System.Math.Max(0, value); }
    }
    public int Tank
    {
        get { return tank; }
        private set { tank = System.Math.Max(0, value); }
    }

}
