/// <summary>
/// Another game's music and skins: the skin a toy is dressed in, by its key. This game has no skins.
/// </summary>
public static class Musica
{
    /// <summary> The key of the skin last asked for. </summary>
    public static string skinCorrente;

    public static void DefinisciSkin(string chiave)
    {
        skinCorrente = chiave;
    }
}
