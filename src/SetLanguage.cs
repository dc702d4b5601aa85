using System.Globalization;

/// <summary>
/// The language the device speaks, as its culture code ("it-IT", "en-US").
/// </summary>
public static class SetLanguage
{
    public static string Language()
    {
        return CultureInfo.CurrentUICulture.Name;
    }
}
