// Stand-in for UnityEngine.Time: time advancing by the host's fixed frame step.
namespace UnityEngine
{
    /// <summary>
    /// Advances time by a fixed frameStep each BeginFrame, scaled by timeScale, and StepFixed
    /// repeats fixed steps while enough scaled time has built up, during which deltaTime and time
    /// report the fixed values.
    /// </summary>
    public static class Time
    {
        internal static float frameStep = 0.02f;
        static float fixedAccumulator;
        static bool inFixed;
        static float scaledTime, unscaled, fixedTimeValue, levelLoadTime, lastDelta, lastUnscaledDelta;
        static int frames;

        internal static void Reset()
        {
            frameStep = 0.02f; fixedAccumulator = 0f; inFixed = false;
            scaledTime = unscaled = fixedTimeValue = levelLoadTime = lastDelta = lastUnscaledDelta = 0f;
            frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f; maximumDeltaTime = 0.3333333f;
        }

        internal static void BeginFrame()
        {
            frames++;
            lastUnscaledDelta = frameStep;
            lastDelta = frameStep * timeScale;
            unscaled += lastUnscaledDelta;
            scaledTime += lastDelta;
            fixedAccumulator += lastDelta;
            Mathf.StandInDeltaTime = lastDelta;
        }

        internal static bool StepFixed()
        {
            if (fixedDeltaTime <= 0f || fixedAccumulator + 1e-6f < fixedDeltaTime) return false;
            fixedAccumulator -= fixedDeltaTime;
            fixedTimeValue += fixedDeltaTime;
            inFixed = true;
            Mathf.StandInDeltaTime = fixedDeltaTime;
            return true;
        }

        internal static void EndFixed() { inFixed = false; Mathf.StandInDeltaTime = lastDelta; }
        internal static void LevelLoaded() => levelLoadTime = scaledTime;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float maximumParticleDeltaTime { get; set; } = 0.03f;
        public static int captureFramerate { get; set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : lastDelta;
        public static float unscaledDeltaTime => inFixed ? fixedDeltaTime : lastUnscaledDelta;
        public static float smoothDeltaTime => lastDelta;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float time => inFixed ? fixedTimeValue : scaledTime;
        public static double timeAsDouble => time;
        public static float fixedTime => fixedTimeValue;
        public static float unscaledTime => unscaled;
        public static float fixedUnscaledTime => fixedTimeValue;
        /// <summary>
        /// Stepped time, not the wall clock Unity uses.
        /// </summary>
        public static float realtimeSinceStartup => unscaled;
        public static double realtimeSinceStartupAsDouble => unscaled;
        public static float timeSinceLevelLoad => scaledTime - levelLoadTime;
        public static int frameCount => frames;
        public static bool inFixedTimeStep => inFixed;
    }
}
