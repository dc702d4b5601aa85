namespace CalveNor.Shared.Models
{
    /// <summary>
    /// Preference names shared by the models.
    /// </summary>
    internal static class Config
    {
        internal const string DAILY_HIGHSCORES_PREF = "dailyHighscores";
        internal const string ALL_TIME_HIGHSCORE_PREF = "allTimeHighscore";
    }
}
