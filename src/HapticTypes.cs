/// <summary>
/// Seven values; casting to int gives Selection = 0 up to HeavyImpact = 6.
/// </summary>
public enum HapticTypes
{
    Selection,
    Success,
    Warning,
    Failure,
    LightImpact,
    MediumImpact,
    HeavyImpact
}
