/// <summary>
/// Store products, coin packs from the smallest up, then acorn packs. PricesModel.StoreCoinsAmount
/// maps each to the amount it gives.
/// </summary>
public enum ProductID
{
    coins_very_small,
    coins_small,
    coins_medium,
    coins_big,
    coins_very_big,
    acorns_small,
    acorns_medium,
    acorns_big
}
