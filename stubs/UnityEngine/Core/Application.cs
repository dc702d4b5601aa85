// Stand-in for UnityEngine.Application, Screen, SystemInfo, Handheld, Cursor and QualitySettings: the device as the host describes it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }
    public enum CursorLockMode { None, Locked, Confined }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static string dataFolder;
        internal static readonly List<string> openedUrls = new List<string>();
        internal static bool quitRequested;

        internal static void Reset(string folder)
        {
            dataFolder = folder ?? Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataFolder);
            openedUrls.Clear(); quitRequested = false;
            systemLanguage = SystemLanguage.English; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1; version = "1.0"; logMessageReceived = null; quitting = null; focusChanged = null;
        }

        public static string persistentDataPath => dataFolder;
        public static string temporaryCachePath => Path.Combine(dataFolder, "cache");
        public static string dataPath => Path.Combine(dataFolder, "data");
        public static string streamingAssetsPath => Path.Combine(dataFolder, "StreamingAssets");
        /// <summary>
        /// Always Android here, whereas Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => true;
        /// <summary>
        /// Fixed at true, whereas Unity returns false while the player has lost focus.
        /// </summary>
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static string version { get; internal set; } = "1.0";
        public static string identifier { get; internal set; } = "com.company.game";
        public static string productName { get; internal set; } = "Game";
        public static string companyName { get; internal set; } = "Company";
        public static string unityVersion => "2021.3.0f1";
        public static string installerName => "com.android.vending";
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        [Obsolete] public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        [Obsolete] public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;

        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        internal static void RaiseLog(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);

        /// <summary>
        /// Records the URL in openedUrls and logs it without opening anything, whereas Unity hands
        /// it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }
        public static void Quit() => Quit(0);
        /// <summary>
        /// The exit code is ignored and the process keeps running: this only sets quitRequested,
        /// raises quitting and logs, whereas Unity ends the player.
        /// </summary>
        public static void Quit(int exitCode)
        {
            quitRequested = true;
            quitting?.Invoke();
            Debug.Log("Application.Quit");
        }
    }

    public static class Screen
    {
        internal static void Reset() { width = 1080; height = 1920; dpi = 420f; orientation = ScreenOrientation.Portrait; fullScreen = true; sleepTimeout = -2; }
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi { get; internal set; } = 420f;
        /// <summary>
        /// Always the whole screen here, whereas Unity reports the device's safe area, which can
        /// leave out notches and rounded corners.
        /// </summary>
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = -2;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static int systemMemorySize { get; internal set; } = 4096;
        /// Free memory in megabytes, as the host sets it (the Android bridge hands it back as ActivityManager's availMem).
        internal static int freeMemorySize;
        public static int graphicsMemorySize => 1024;
        public static bool supportsGyroscope { get; internal set; } = true;
        public static bool supportsAccelerometer => true;
        public static bool supportsVibration => true;
        public static string deviceModel => "StandIn Device";
        public static string deviceName => "StandIn";
        public static string deviceUniqueIdentifier => "standin-device";
        public static string operatingSystem => "Android OS 13 / API-33";
        public static int processorCount => Environment.ProcessorCount;
        public static string graphicsDeviceName => "StandIn GPU";
    }

    public static class Handheld
    {
        internal static int vibrations;
        /// <summary>
        /// Only counts calls in vibrations, whereas Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { vibrations++; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static int qualityLevel => level;
        static int level = 2;
        public static string[] names => new[] { "Low", "Medium", "High" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }
}
