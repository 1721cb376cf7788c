/// <summary>
/// Enumerates four general saved data keys: coins, ads delay counter, tutorial flag and language.
/// </summary>
public enum GeneralData
{
    Coins,
    AdsDelayCounter,
    TutorialComplete,
    Language
}
