// The host's side of the engine stand-in: reset, frames, touches, mouse, keys, sensors, messages, scenes and resources.
// Only the start and the tests call it; the game's scripts never do.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static partial class Host
    {
        /// Packages of stubs/ that keep state of their own clear it here on Reset.
        public static event Action Resetting;

        /// Every line the game logged since the last Reset.
        public static IReadOnlyList<string> Log => Debug.lines;
        /// Every address Application.OpenURL was given since the last Reset.
        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;
        public static bool QuitRequested => Application.quitRequested;

        /// Destroys everything and starts again from an empty scene, with PlayerPrefs kept in dataPath (a new folder if null).
        public static void Reset(string dataPath = null)
        {
            Resetting?.Invoke();
            Engine.DestroyAll();
            Coroutines.Clear();
            Invokes.Clear();
            MainThread.Clear();
            Time.Reset();
            Input.Reset();
            MouseMessages.Clear();
            Screen.Reset();
            Application.Reset(dataPath);
            PlayerPrefs.Reset();
            Resources.registered.Clear();
            Debug.lines.Clear();
            SceneManager.Reset();
            Handheld.vibrations = 0;
            SystemInfo.freeMemorySize = 0;
            UnityEngine.Random.InitState(12345);
        }

        /// Length of one frame in seconds (0.02 unless set).
        public static float FrameTime { get => Time.frameStep; set => Time.frameStep = value; }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }
        public static void StepSeconds(float seconds) { int n = Mathf.CeilToInt(seconds / Time.frameStep - 1e-4f); Step(Math.Max(1, n)); }
        /// Runs frames until the condition holds; false if it did not within maxFrames.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Engine.Frame(); }
            return condition();
        }

        /// Creates objects as a scene holds them: Awake and OnEnable run once the builder has set every field.
        public static void Build(Action build) => Engine.Build(build);

        /// Registers a scene's builder under its name, in build-settings order.
        public static void RegisterScene(string name, Action builder)
        {
            if (!SceneManager.buildScenes.Contains(name)) SceneManager.buildScenes.Add(name);
            SceneManager.builders[name] = builder;
        }
        /// Loads a registered scene at once, as the player loads its first scene.
        public static Scene LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!SceneManager.buildScenes.Contains(name)) SceneManager.buildScenes.Add(name);
            return SceneManager.Load(name, mode);
        }

        public static void RegisterResource(string path, Object asset) => Resources.registered[path] = asset;

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetLanguage(SystemLanguage language) => Application.systemLanguage = language;
        public static void SetInternet(NetworkReachability reachability) => Application.internetReachability = reachability;
        public static void SetVersion(string version) => Application.version = version;
        public static void SetMemory(int megabytes) => SystemInfo.systemMemorySize = megabytes;
        /// The device's free memory in megabytes (0 after Reset).
        public static void SetFreeMemory(int megabytes) => SystemInfo.freeMemorySize = megabytes;
        public static int Vibrations => Handheld.vibrations;

        // Touches: pressed, moved and released between frames; the next frame reports them with their phases.
        public static void TouchDown(int fingerId, Vector2 screenPosition) => Input.HostTouch(fingerId, screenPosition, true, false, false);
        public static void TouchMove(int fingerId, Vector2 screenPosition) => Input.HostTouch(fingerId, screenPosition, false, false, false);
        public static void TouchUp(int fingerId) => Input.HostTouch(fingerId, Input.HostFingerPosition(fingerId), false, true, false);
        public static void TouchUp(int fingerId, Vector2 screenPosition) => Input.HostTouch(fingerId, screenPosition, false, true, false);
        public static void TouchCancel(int fingerId) => Input.HostTouch(fingerId, Input.HostFingerPosition(fingerId), false, false, true);

        public static void MouseMove(Vector2 screenPosition) => Input.HostMouse(screenPosition, 0, null);
        public static void MouseDown(Vector2 screenPosition, int button = 0) => Input.HostMouse(screenPosition, button, true);
        public static void MouseUp(Vector2 screenPosition, int button = 0) => Input.HostMouse(screenPosition, button, false);

        public static void KeyDown(KeyCode key) => Input.HostKey(key, true);
        public static void KeyUp(KeyCode key) => Input.HostKey(key, false);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
        public static void SetAcceleration(Vector3 acceleration) => Input.acceleration = acceleration;
        public static void SetGyro(Quaternion attitude, Vector3 rotationRate) { Input.gyro.attitude = attitude; Input.gyro.rotationRate = rotationRate; Input.gyro.rotationRateUnbiased = rotationRate; }

        /// Sends a message to the scripts of an object, as the engine sends OnTriggerEnter, OnApplicationPause, ...
        public static bool Send(GameObject target, string message, object argument = null) => Messages.Send(target, message, argument);
    }
}
