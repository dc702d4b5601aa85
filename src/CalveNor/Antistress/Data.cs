using UnityEngine;

namespace CalveNor.Antistress
{
    internal static class Data
    {
        /// <summary>
        /// The game's page in the store.
        /// </summary>
        internal static string GetProductUrl() => "https://play.google.com/store/apps/details?id=" + Application.identifier;
    }
}
