using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs.
/// </summary>
internal static class CellarDoor
{
    internal static bool GetBool(string key) => PlayerPrefs.GetInt(key, 0) != 0;

    internal static int GetInt(string key) => PlayerPrefs.GetInt(key, 0);

    internal static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

    internal static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
}
