using UnityEngine;

/// <summary>
/// Another game's level state, as the popcorn toy reads it: the level's details and the mode
/// reached. This game has no levels: its one level is a single detail, a pot of a hundred popcorns.
/// </summary>
public static class Stato
{
    public static InfoLivello infoLivello = new InfoLivello();

    public static int modalitaCorrente;

    public static void AvanzaModalita()
    {
        modalitaCorrente++;
    }

    /// <summary>
    /// The level's details (their type) and, by the same index, how many of each are left.
    /// </summary>
    public class InfoLivello
    {
        public Dettaglio[] total_details = { new Dettaglio() };
        public int[] total_details_left = { 100 };

        public class Dettaglio
        {
            public int type;
        }
    }
}
