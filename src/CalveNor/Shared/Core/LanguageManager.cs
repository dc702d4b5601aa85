using UnityEngine;

namespace CalveNor.Shared.Core
{
    internal class LanguageManager
    {
        internal const string CURRENT_LANGUAGE_PREF = "currentLanguage";

        internal static LanguageManager instance { get; } = new LanguageManager();

        /// <summary>
        /// The language the player chose, else the device's.
        /// </summary>
        internal string language => PlayerPrefs.GetString(CURRENT_LANGUAGE_PREF, Application.systemLanguage.ToString());
    }
}
