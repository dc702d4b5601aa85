// Stand-in for UnityEngine.PlayerPrefs: a real key-value store kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every key with its kind and value in a dictionary loaded lazily from a JSON file, so a
    /// getter of another kind returns its default.
    /// </summary>
    public class PlayerPrefsException : System.Exception { public PlayerPrefsException(string error) : base(error) { } }

    public static class PlayerPrefs
    {
        // Each key keeps its kind ("int", "float", "string") and its value as text, as Unity keeps the three kinds apart.
        static Dictionary<string, string[]> store;
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Reset() => store = null;

        static Dictionary<string, string[]> Store => store ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(File))
            : new Dictionary<string, string[]>();

        /// <summary>
        /// Writes the file on every set, where Unity writes on Save or on quit.
        /// </summary>
        static void Set(string key, string kind, string value) { Store[key] = new[] { kind, value }; Save(); }
        static bool TryGet(string key, string kind, out string value)
        {
            value = null;
            if (!Store.TryGetValue(key, out var v) || v[0] != kind) return false;
            value = v[1];
            return true;
        }

        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => TryGet(key, "int", out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => TryGet(key, "float", out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => TryGet(key, "string", out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
        public static void DeleteAll() { Store.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Store));
        }
    }
}
