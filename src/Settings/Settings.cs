using UnityEngine;

namespace Settings
{
    /// <summary>
    /// The zen stones' saved values.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The stones placed today.
        /// </summary>
        public static readonly Impostazione PietreZenFattoOggi = new Impostazione("PietreZenFattoOggi", 0);

        /// <summary>
        /// The stones there are to place in a day.
        /// </summary>
        public static readonly Impostazione PietreZenDaMettereOggi = new Impostazione("PietreZenDaMettereOggi", 10);

        /// <summary>
        /// The stone of the current episode, which the scene holds already placed.
        /// </summary>
        public static readonly Impostazione PuntataZen = new Impostazione("PuntataZen", 0);
    }

    /// <summary>
    /// A whole number kept in the player's preferences under chiave.
    /// </summary>
    public class Impostazione
    {
        private readonly string chiave;
        private readonly int predefinito;

        public Impostazione(string chiave, int predefinito)
        {
            this.chiave = chiave;
            this.predefinito = predefinito;
        }

        public int Value
        {
            get => PlayerPrefs.GetInt(chiave, predefinito);
            set => PlayerPrefs.SetInt(chiave, value);
        }
    }
}
