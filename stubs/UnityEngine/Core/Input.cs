// Stand-in for UnityEngine.Input: touches, mouse, keys and sensors as the host (StandIn.Host) sets them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Queues what the host reports through the internal Host methods, and NewFrame turns it into
    /// this frame's touches, mouse buttons and keys, so the public getters read per-frame state
    /// that stays fixed until the next NewFrame.
    /// </summary>
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public TouchType type { get; set; }
        public float altitudeAngle { get; set; }
        public float azimuthAngle { get; set; }
        public float radius { get; set; }
        public float radiusVariance { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
        public Vector3 rotationRate { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
        public Vector3 gravity { get; set; } = new Vector3(0f, -1f, 0f);
        public Vector3 userAcceleration { get; set; }
        public float updateInterval { get; set; } = 0.0167f;
    }

    public class Compass
    {
        public bool enabled { get; set; }
        public float magneticHeading { get; set; }
        public float trueHeading { get; set; }
        public Vector3 rawVector { get; set; }
    }

    public static class Input
    {
        class Finger { public int id; public Vector2 pos, reported; public bool beganSent, released, canceled; public float downTime; }
        static readonly List<Finger> fingers = new List<Finger>();
        static Touch[] frameTouches = new Touch[0];
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static readonly Queue<(int button, bool down)> mouseEvents = new Queue<(int, bool)>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Queue<(KeyCode key, bool down)> keyEvents = new Queue<(KeyCode, bool)>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 hostMouse, lastMouse;
        static bool hostUsesMouse;

        internal static void Reset()
        {
            fingers.Clear(); frameTouches = new Touch[0]; mouseEvents.Clear(); keyEvents.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
            keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear();
            hostMouse = lastMouse = mousePosition = Vector3.zero; hostUsesMouse = false;
            acceleration = new Vector3(0f, 0f, -1f); gyro = new Gyroscope(); compass = new Compass();
            simulateMouseWithTouches = true; multiTouchEnabled = true; deviceOrientation = DeviceOrientation.Portrait;
        }

        // The host's side: StandIn.Host calls these between frames.
        internal static void HostTouch(int id, Vector2 pos, bool down, bool up, bool cancel)
        {
            var f = fingers.FirstOrDefault(x => x.id == id && !x.released);
            if (down)
            {
                if (f != null) return;
                fingers.Add(new Finger { id = id, pos = pos, reported = pos, downTime = Time.time });
                return;
            }
            if (f == null) return;
            f.pos = pos;
            if (up) f.released = true;
            if (cancel) { f.released = true; f.canceled = true; }
        }
        internal static void HostMouse(Vector2 pos, int button, bool? down)
        {
            hostUsesMouse = true;
            hostMouse = pos;
            if (down.HasValue) mouseEvents.Enqueue((button, down.Value));
        }
        internal static void HostKey(KeyCode key, bool down) => keyEvents.Enqueue((key, down));
        internal static Vector2 HostFingerPosition(int id) => fingers.FirstOrDefault(x => x.id == id && !x.released)?.pos ?? Vector2.zero;

        /// Turns what the host did since the last frame into this frame's touches, buttons and keys.
        internal static void NewFrame()
        {
            var list = new List<Touch>();
            foreach (var f in fingers.ToList())
            {
                TouchPhase phase;
                if (!f.beganSent) { phase = TouchPhase.Began; f.beganSent = true; }
                else if (f.released) { phase = f.canceled ? TouchPhase.Canceled : TouchPhase.Ended; fingers.Remove(f); }
                else phase = f.pos != f.reported ? TouchPhase.Moved : TouchPhase.Stationary;
                var delta = phase == TouchPhase.Began ? Vector2.zero : f.pos - f.reported;
                f.reported = f.pos;
                list.Add(new Touch { fingerId = f.id, position = f.pos, rawPosition = f.pos, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase, pressure = 1f, maximumPossiblePressure = 1f });
            }
            frameTouches = list.ToArray();

            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
            var seen = new HashSet<int>();
            while (mouseEvents.Count > 0 && !seen.Contains(mouseEvents.Peek().button))
            {
                var (b, d) = mouseEvents.Dequeue();
                seen.Add(b);
                if (d && !mouseHeld[b]) { mouseHeld[b] = true; mouseDown[b] = true; }
                else if (!d && mouseHeld[b]) { mouseHeld[b] = false; mouseUp[b] = true; }
            }
            lastMouse = mousePosition;
            if (!hostUsesMouse && simulateMouseWithTouches && frameTouches.Length > 0)
            {
                var t = frameTouches[0];
                mousePosition = t.position;
                mouseDown[0] = t.phase == TouchPhase.Began;
                mouseUp[0] = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
                mouseHeld[0] = !mouseUp[0];
            }
            else if (hostUsesMouse) mousePosition = hostMouse;
            else if (!hostUsesMouse && simulateMouseWithTouches && mouseHeld[0]) mouseHeld[0] = false;

            keysDown.Clear(); keysUp.Clear();
            var seenKeys = new HashSet<KeyCode>();
            while (keyEvents.Count > 0 && !seenKeys.Contains(keyEvents.Peek().key))
            {
                var (k, d) = keyEvents.Dequeue();
                seenKeys.Add(k);
                if (d && keysHeld.Add(k)) keysDown.Add(k);
                else if (!d && keysHeld.Remove(k)) keysUp.Add(k);
            }
        }

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// Always true here; Unity gives true only on devices with touch input.
        /// </summary>
        public static bool touchSupported => true;
        public static bool mousePresent => hostUsesMouse;
        public static bool compensateSensors { get; set; } = true;
        public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.Portrait;
        public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
        public static Compass compass { get; internal set; } = new Compass();
        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; internal set; }
        public static int touchCount => frameTouches.Length;
        public static Touch[] touches => (Touch[])frameTouches.Clone();
        public static Touch GetTouch(int index) => frameTouches[index];

        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && (mouseHeld[button] || mouseDown[button]);
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && mouseDown[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && mouseUp[button];

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// Matches lowercased enum names, so "leftshift" works but Unity's key name "left shift"
        /// gives false; an unknown name gives false where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKey(string name) => keysHeld.Any(k => k.ToString().ToLowerInvariant() == name.ToLowerInvariant());
        public static bool GetKeyDown(string name) => keysDown.Any(k => k.ToString().ToLowerInvariant() == name.ToLowerInvariant());
        public static bool GetKeyUp(string name) => keysUp.Any(k => k.ToString().ToLowerInvariant() == name.ToLowerInvariant());
        public static bool anyKey => keysHeld.Count > 0 || mouseHeld.Any(b => b) || frameTouches.Length > 0;
        public static bool anyKeyDown => keysDown.Count > 0 || mouseDown.Any(b => b);
        /// <summary>
        /// Always empty here; Unity gives the characters typed this frame.
        /// </summary>
        public static string inputString => "";

        public static float GetAxis(string axisName)
        {
            if (axes.TryGetValue(axisName, out var v)) return v;
            if (axisName == "Mouse X") return (mousePosition.x - lastMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (mousePosition.y - lastMouse.y) * 0.1f;
            // Reads only the arrow keys, without smoothing; Unity's default axis also uses A and D
            // and eases toward its target value.
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
            // An axis that is not set up gives 0 here, where Unity throws an ArgumentException.
            return 0f;
        }
        /// <summary>
        /// Always -1, 0 or 1 here, even for "Mouse X", where Unity's raw value is the mouse delta
        /// itself.
        /// </summary>
        public static float GetAxisRaw(string axisName) => Mathf.Sign(GetAxis(axisName)) * (GetAxis(axisName) == 0f ? 0f : 1f);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;
        /// <summary>
        /// Always false here; Unity reports the frame a virtual button goes down or up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetButtonUp(string buttonName) => false;
        /// <summary>
        /// Clears only the host-set axes, so held keys and buttons still count, while Unity zeroes
        /// all input for a frame.
        /// </summary>
        public static void ResetInputAxes() { axes.Clear(); }
    }
}
