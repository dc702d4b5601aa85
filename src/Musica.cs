using UnityEngine;

/// <summary>
/// Another game's music and skins: the skin a toy is dressed in, by its key. This game has no skins.
/// </summary>
public static class Musica
{
    /// <summary> The key of the skin last asked for. </summary>
    public static string skinCorrente;

    /// <summary> The skin's rescale, by slot; empty: the toy keeps its own size. </summary>
    public static string[] descaleDa = { "", "" };

    public static void DefinisciSkin(string chiave)
    {
        skinCorrente = chiave;
    }

    /// <summary>
    /// The prefab of the skin of that key; with no skins, predefinito (trovata false).
    /// </summary>
    public static GameObject DefinisciSkin(string chiave, GameObject predefinito, out bool trovata)
    {
        skinCorrente = chiave;
        trovata = false;
        return predefinito;
    }

    /// <summary>
    /// The prefab the level's skin dresses the toy in; with no skins, none (the toy keeps its own).
    /// </summary>
    public static void DefinisciSkin(Stato.InfoLivello livello, out GameObject prefab)
    {
        prefab = null;
    }
}
