/// <summary>
/// Versions of the game's own inspector tools, shown on their buttons.
/// </summary>
public static class TabManager
{
    public const string versioneOmbra = "1.0";
}
