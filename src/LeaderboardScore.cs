using UnityEngine;

/// <summary>
/// The leaderboard's records of play, kept in PlayerPrefs.
/// </summary>
public static class LeaderboardScore
{
    /// <summary>
    /// Records, without telling the player, that the special input was used.
    /// </summary>
    public static void saveSpecialInputUsedSilent(string input)
    {
        PlayerPrefs.SetInt("SpecialInputUsed_" + input, 1);
        PlayerPrefs.Save();
    }
}
