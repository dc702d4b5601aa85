// Stand-in for UnityEngine.ParticleSystem: plain state (play state on the frame clock, emitted count, module values written through the module structs); nothing is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, ConeVolume = 8, Circle = 10, SingleSidedEdge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14, BoxShell = 15, BoxEdge = 16, Donut = 17, Rectangle = 18, Sprite = 19, SpriteRenderer = 20 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            [SerializeField] ParticleSystemCurveMode m_Mode;
            [SerializeField] float m_ConstantMin, m_ConstantMax, m_CurveMultiplier;
            [SerializeField] AnimationCurve m_CurveMin, m_CurveMax;

            public MinMaxCurve(float constant) : this() { m_Mode = ParticleSystemCurveMode.Constant; m_ConstantMax = constant; m_CurveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) : this() { m_Mode = ParticleSystemCurveMode.TwoConstants; m_ConstantMin = min; m_ConstantMax = max; m_CurveMultiplier = 1f; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { m_Mode = ParticleSystemCurveMode.Curve; m_CurveMultiplier = multiplier; m_CurveMax = curve; }
            public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) : this() { m_Mode = ParticleSystemCurveMode.TwoCurves; m_CurveMultiplier = multiplier; m_CurveMin = min; m_CurveMax = max; }

            public ParticleSystemCurveMode mode { get => m_Mode; set => m_Mode = value; }
            public float constant { get => m_ConstantMax; set => m_ConstantMax = value; }
            public float constantMin { get => m_ConstantMin; set => m_ConstantMin = value; }
            public float constantMax { get => m_ConstantMax; set => m_ConstantMax = value; }
            public float curveMultiplier { get => m_CurveMultiplier; set => m_CurveMultiplier = value; }
            public AnimationCurve curve { get => m_CurveMax; set => m_CurveMax = value; }
            public AnimationCurve curveMin { get => m_CurveMin; set => m_CurveMin = value; }
            public AnimationCurve curveMax { get => m_CurveMax; set => m_CurveMax = value; }

            public float Evaluate(float time) => Evaluate(time, 1f);
            public float Evaluate(float time, float lerpFactor)
            {
                switch (m_Mode)
                {
                    case ParticleSystemCurveMode.Constant: return m_ConstantMax;
                    case ParticleSystemCurveMode.TwoConstants: return Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor);
                    case ParticleSystemCurveMode.Curve: return (m_CurveMax?.Evaluate(time) ?? 0f) * m_CurveMultiplier;
                    default: return Mathf.Lerp(m_CurveMin?.Evaluate(time) ?? 0f, m_CurveMax?.Evaluate(time) ?? 0f, lerpFactor) * m_CurveMultiplier;
                }
            }
            internal float Max => m_Mode == ParticleSystemCurveMode.Constant || m_Mode == ParticleSystemCurveMode.TwoConstants ? m_ConstantMax
                : (m_CurveMax != null && m_CurveMax.length > 0 ? m_CurveMax.keys.Max(k => k.value) : 0f) * m_CurveMultiplier;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField] ParticleSystemGradientMode m_Mode;
            [SerializeField] Gradient m_GradientMin, m_GradientMax;
            [SerializeField] Color m_ColorMin, m_ColorMax;

            public MinMaxGradient(Color color) : this() { m_Mode = ParticleSystemGradientMode.Color; m_ColorMax = color; }
            public MinMaxGradient(Color min, Color max) : this() { m_Mode = ParticleSystemGradientMode.TwoColors; m_ColorMin = min; m_ColorMax = max; }
            public MinMaxGradient(Gradient gradient) : this() { m_Mode = ParticleSystemGradientMode.Gradient; m_GradientMax = gradient; }
            public MinMaxGradient(Gradient min, Gradient max) : this() { m_Mode = ParticleSystemGradientMode.TwoGradients; m_GradientMin = min; m_GradientMax = max; }

            public ParticleSystemGradientMode mode { get => m_Mode; set => m_Mode = value; }
            public Color color { get => m_ColorMax; set => m_ColorMax = value; }
            public Color colorMin { get => m_ColorMin; set => m_ColorMin = value; }
            public Color colorMax { get => m_ColorMax; set => m_ColorMax = value; }
            public Gradient gradient { get => m_GradientMax; set => m_GradientMax = value; }
            public Gradient gradientMin { get => m_GradientMin; set => m_GradientMin = value; }
            public Gradient gradientMax { get => m_GradientMax; set => m_GradientMax = value; }

            public Color Evaluate(float time) => Evaluate(time, 1f);
            public Color Evaluate(float time, float lerpFactor)
            {
                switch (m_Mode)
                {
                    case ParticleSystemGradientMode.Color: return m_ColorMax;
                    case ParticleSystemGradientMode.TwoColors: return Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor);
                    case ParticleSystemGradientMode.TwoGradients:
                        return Color.Lerp(m_GradientMin?.Evaluate(time) ?? Color.white, m_GradientMax?.Evaluate(time) ?? Color.white, lerpFactor);
                    default: return m_GradientMax?.Evaluate(m_Mode == ParticleSystemGradientMode.RandomColor ? lerpFactor : time) ?? Color.white;
                }
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }

        public struct Burst
        {
            public Burst(float time, short count) : this(time, new MinMaxCurve(count), 1, 0.01f) { }
            public Burst(float time, short minCount, short maxCount) : this(time, new MinMaxCurve(minCount, maxCount), 1, 0.01f) { }
            public Burst(float time, MinMaxCurve count) : this(time, count, 1, 0.01f) { }
            public Burst(float time, MinMaxCurve count, int cycleCount, float repeatInterval) : this() { this.time = time; this.count = count; this.cycleCount = cycleCount; this.repeatInterval = repeatInterval; probability = 1f; }
            public float time { get; set; }
            public MinMaxCurve count { get; set; }
            public short minCount { get => (short)count.constantMin; set { var c = count; c.constantMin = value; count = c; } }
            public short maxCount { get => (short)count.constantMax; set { var c = count; c.constantMax = value; count = c; } }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
            public float probability { get; set; }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public Color32 startColor { get; set; }
            public float startSize { get; set; }
            public Vector3 startSize3D { get; set; }
            public float rotation { get; set; }
            public Vector3 rotation3D { get; set; }
            public float angularVelocity { get; set; }
            public uint randomSeed { get; set; }
            /// <summary>
            /// Gives startColor and ignores the system argument, unlike Unity, which applies the
            /// system's colour modules such as colour over lifetime to the particle's age.
            /// </summary>
            public Color32 GetCurrentColor(ParticleSystem system) => startColor;
            /// <summary>
            /// Gives startSize and ignores the system argument, unlike Unity, which applies the
            /// system's size modules to the particle's age.
            /// </summary>
            public float GetCurrentSize(ParticleSystem system) => startSize;
        }

        public struct EmitParams
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public bool applyShapeToPosition { get; set; }
        }

        /// The values a module struct writes through to.
        [Serializable]
        internal sealed class State
        {
            public float duration = 5f, simulationSpeed = 1f, rateOverTimeMultiplier = 1f, rateOverDistanceMultiplier = 1f, gravityMultiplier = 0f;
            public bool loop = true, playOnAwake = true, prewarm, emissionEnabled = true;
            public int maxParticles = 1000;
            public MinMaxCurve startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation = 0f, startDelay = 0f, gravityModifier = 0f;
            public MinMaxGradient startColor = Color.white;
            public ParticleSystemSimulationSpace simulationSpace;
            public ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;
            public ParticleSystemStopAction stopAction;
            public MinMaxCurve rateOverTime = 10f, rateOverDistance = 0f;
            public Burst[] bursts = new Burst[0];
            public bool shapeEnabled = true;
            public ParticleSystemShapeType shapeType = ParticleSystemShapeType.Cone;
            public float radius = 1f, angle = 25f, arc = 360f, radiusThickness = 1f;
            public Vector3 shapePosition, shapeRotation, shapeScale = Vector3.one;
            public bool velocityEnabled, colorEnabled;
            public MinMaxCurve velX = 0f, velY = 0f, velZ = 0f, speedModifier = 1f;
            public ParticleSystemSimulationSpace velocitySpace;
            public MinMaxGradient colorOverLifetime = Color.white;
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            State s => ps.state;
            public float duration { get => s.duration; set => s.duration = value; }
            public bool loop { get => s.loop; set => s.loop = value; }
            public bool prewarm { get => s.prewarm; set => s.prewarm = value; }
            public bool playOnAwake { get => s.playOnAwake; set => ps.SetPlayOnAwake(value); }
            public int maxParticles { get => s.maxParticles; set => s.maxParticles = value; }
            public float simulationSpeed { get => s.simulationSpeed; set => s.simulationSpeed = value; }
            public MinMaxCurve startLifetime { get => s.startLifetime; set => s.startLifetime = value; }
            /// <summary>
            /// The multiplier here always reads and writes the constant value (m_ConstantMax),
            /// whatever the mode; in Unity, in Curve or TwoCurves mode, the multiplier scales the
            /// curves. So in Curve mode, setting it here leaves curveMultiplier and the evaluated
            /// value unchanged, and the same holds for every other *Multiplier property in these
            /// modules.
            /// </summary>
            public float startLifetimeMultiplier { get => s.startLifetime.constant; set => s.startLifetime.constant = value; }
            public MinMaxCurve startSpeed { get => s.startSpeed; set => s.startSpeed = value; }
            public float startSpeedMultiplier { get => s.startSpeed.constant; set => s.startSpeed.constant = value; }
            public MinMaxCurve startSize { get => s.startSize; set => s.startSize = value; }
            public float startSizeMultiplier { get => s.startSize.constant; set => s.startSize.constant = value; }
            public MinMaxCurve startRotation { get => s.startRotation; set => s.startRotation = value; }
            public MinMaxCurve startDelay { get => s.startDelay; set => s.startDelay = value; }
            public MinMaxGradient startColor { get => s.startColor; set => s.startColor = value; }
            public MinMaxCurve gravityModifier { get => s.gravityModifier; set => s.gravityModifier = value; }
            public float gravityModifierMultiplier { get => s.gravityModifier.constant; set => s.gravityModifier.constant = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => s.simulationSpace; set => s.simulationSpace = value; }
            public ParticleSystemScalingMode scalingMode { get => s.scalingMode; set => s.scalingMode = value; }
            public ParticleSystemStopAction stopAction { get => s.stopAction; set => s.stopAction = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            State s => ps.state;
            public bool enabled { get => s.emissionEnabled; set => s.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => s.rateOverTime; set => s.rateOverTime = value; }
            public float rateOverTimeMultiplier { get => s.rateOverTime.constant; set => s.rateOverTime.constant = value; }
            public MinMaxCurve rateOverDistance { get => s.rateOverDistance; set => s.rateOverDistance = value; }
            public float rateOverDistanceMultiplier { get => s.rateOverDistance.constant; set => s.rateOverDistance.constant = value; }
            public int burstCount { get => s.bursts.Length; set => Array.Resize(ref s.bursts, Math.Max(0, value)); }
            public void SetBursts(Burst[] bursts) => s.bursts = bursts == null ? new Burst[0] : (Burst[])bursts.Clone();
            public void SetBursts(Burst[] bursts, int size) => s.bursts = bursts == null ? new Burst[0] : bursts.Take(size).ToArray();
            public int GetBursts(Burst[] bursts) { int n = Math.Min(bursts.Length, s.bursts.Length); Array.Copy(s.bursts, bursts, n); return n; }
            public void SetBurst(int index, Burst burst) => s.bursts[index] = burst;
            public Burst GetBurst(int index) => s.bursts[index];
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            State s => ps.state;
            public bool enabled { get => s.shapeEnabled; set => s.shapeEnabled = value; }
            public ParticleSystemShapeType shapeType { get => s.shapeType; set => s.shapeType = value; }
            public float radius { get => s.radius; set => s.radius = value; }
            public float radiusThickness { get => s.radiusThickness; set => s.radiusThickness = value; }
            public float angle { get => s.angle; set => s.angle = value; }
            public float arc { get => s.arc; set => s.arc = value; }
            public Vector3 position { get => s.shapePosition; set => s.shapePosition = value; }
            public Vector3 rotation { get => s.shapeRotation; set => s.shapeRotation = value; }
            public Vector3 scale { get => s.shapeScale; set => s.shapeScale = value; }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal VelocityOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            State s => ps.state;
            public bool enabled { get => s.velocityEnabled; set => s.velocityEnabled = value; }
            public MinMaxCurve x { get => s.velX; set => s.velX = value; }
            public MinMaxCurve y { get => s.velY; set => s.velY = value; }
            public MinMaxCurve z { get => s.velZ; set => s.velZ = value; }
            public float xMultiplier { get => s.velX.constant; set => s.velX.constant = value; }
            public float yMultiplier { get => s.velY.constant; set => s.velY.constant = value; }
            public float zMultiplier { get => s.velZ.constant; set => s.velZ.constant = value; }
            public MinMaxCurve speedModifier { get => s.speedModifier; set => s.speedModifier = value; }
            public ParticleSystemSimulationSpace space { get => s.velocitySpace; set => s.velocitySpace = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            State s => ps.state;
            public bool enabled { get => s.colorEnabled; set => s.colorEnabled = value; }
            public MinMaxGradient color { get => s.colorOverLifetime; set => s.colorOverLifetime = value; }
        }

        static int nextSerial = 1;
        // Not copied by Instantiate (read-only), so a copy notices that its play state is its original's and starts afresh.
        readonly int serial = nextSerial++;
        int stateSerial;
        internal State state = new State();
        bool playing, paused, controlled;
        float playStart, pausedTime, emittedCount;

        internal ParticleSystem() { stateSerial = serial; playing = true; playStart = Time.time; }

        void Fresh()
        {
            if (stateSerial == serial) return;
            stateSerial = serial; controlled = false; paused = false; emittedCount = 0;
            playing = state.playOnAwake; playStart = Time.time;
        }

        internal void SetPlayOnAwake(bool value)
        {
            Fresh();
            state.playOnAwake = value;
            // Unity reads playOnAwake only when the system wakes, so changing it later does not
            // start or stop playback. Here, if nothing has yet called Play, Pause, Stop or
            // Simulate on the system, it starts or stops playing at once, and the play clock
            // restarts from the current Time.time.
            if (!controlled) { playing = value; playStart = Time.time; }
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        float Elapsed => (paused ? pausedTime : Time.time - playStart) * state.simulationSpeed;
        bool Finished => !state.loop && Elapsed >= state.duration + state.startLifetime.Max;

        /// Playing from Play (or from the start when playOnAwake) until Stop, or until duration and particle lifetime have passed when not looping.
        public bool isPlaying { get { Fresh(); return playing && !paused && !Finished && gameObject != null && gameObject.activeInHierarchy; } }
        public bool isPaused { get { Fresh(); return playing && paused; } }
        public bool isStopped { get { Fresh(); return !playing || (!paused && Finished); } }
        public bool isEmitting { get { Fresh(); return isPlaying && (state.loop || Elapsed < state.duration); } }
        /// Every particle emitted by Emit since the last Clear (nothing is simulated, so none dies).
        public int particleCount { get { Fresh(); return (int)emittedCount; } }
        public float time
        {
            get
            {
                Fresh();
                if (!playing) return 0f;
                float t = Elapsed;
                return state.loop && state.duration > 0f ? t % state.duration : Mathf.Min(t, state.duration);
            }
            set { Fresh(); if (paused) pausedTime = value / Mathf.Max(1e-6f, state.simulationSpeed); else playStart = Time.time - value / Mathf.Max(1e-6f, state.simulationSpeed); }
        }
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;
        /// <summary>
        /// Always true here; Unity reports false when the system's module settings rule out
        /// procedural simulation.
        /// </summary>
        public bool proceduralSimulationSupported => true;

        [Obsolete] public Color startColor { get => state.startColor.color; set => state.startColor = value; }
        [Obsolete] public float startLifetime { get => state.startLifetime.constant; set => state.startLifetime = value; }
        [Obsolete] public float startSpeed { get => state.startSpeed.constant; set => state.startSpeed = value; }
        [Obsolete] public float startSize { get => state.startSize.constant; set => state.startSize = value; }
        [Obsolete] public float emissionRate { get => state.rateOverTime.constant; set => state.rateOverTime = value; }
        [Obsolete] public bool enableEmission { get => state.emissionEnabled; set => state.emissionEnabled = value; }
        [Obsolete] public bool loop { get => state.loop; set => state.loop = value; }
        [Obsolete] public bool playOnAwake { get => state.playOnAwake; set => SetPlayOnAwake(value); }
        [Obsolete] public float duration => state.duration;
        [Obsolete] public float playbackSpeed { get => state.simulationSpeed; set => state.simulationSpeed = value; }
        [Obsolete] public int maxParticles { get => state.maxParticles; set => state.maxParticles = value; }

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren)) p.PlayOne();
        }
        void PlayOne()
        {
            Fresh(); controlled = true;
            if (playing && paused) { paused = false; playStart = Time.time - pausedTime; return; }
            if (playing && !Finished) return;
            playing = true; paused = false; playStart = Time.time;
        }

        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var p in Systems(withChildren))
            {
                p.Fresh(); p.controlled = true; p.playing = false; p.paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.emittedCount = 0;
            }
        }

        public void Pause() => Pause(true);
        public void Pause(bool withChildren)
        {
            foreach (var p in Systems(withChildren))
            {
                p.Fresh(); p.controlled = true;
                if (p.playing && !p.paused) { p.pausedTime = Time.time - p.playStart; p.paused = true; }
            }
        }

        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (var p in Systems(withChildren)) { p.Fresh(); p.emittedCount = 0; } }

        public void Simulate(float t) => Simulate(t, true, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true, true);
        public void Simulate(float t, bool withChildren, bool restart) => Simulate(t, withChildren, restart, true);
        /// <summary>
        /// Unlike Unity, nothing is simulated: no particles are emitted and fixedTimeStep is
        /// ignored. The system is left paused at the given time, so with restart false the times
        /// add up. For example, Simulate(1) and then Simulate(0.5, true, false) leave time at 1.5
        /// seconds.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            foreach (var p in Systems(withChildren))
            {
                p.Fresh(); p.controlled = true; p.playing = true; p.paused = true;
                p.pausedTime = (restart ? 0f : p.pausedTime) + t;
            }
        }

        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => Systems(withChildren).Any(p => p.isPlaying || p.particleCount > 0 && !p.isStopped);

        /// <summary>
        /// The count grows without limit and is never reduced by particles dying. Unity never holds
        /// more live particles than maxParticles, so Emit(5000) with the default of 1000 gives a
        /// particleCount of 5000 here and at most 1000 in Unity.
        /// </summary>
        public void Emit(int count) { Fresh(); if (count > 0) emittedCount += count; }
        /// <summary>
        /// The emit parameters are ignored here, unlike Unity, which uses their position, velocity,
        /// lifetime, size and colour to override the emitted particles' start values.
        /// </summary>
        public void Emit(EmitParams emitParams, int count) => Emit(count);

        public int GetParticles(Particle[] particles) => GetParticles(particles, particles?.Length ?? 0);
        /// <summary>
        /// Unity copies the live particles' real state. Here each returned particle is made up on
        /// each call: it sits at the transform's position, with the constant start lifetime, size
        /// and colour and zero velocity. The number returned is capped by size, by the array's
        /// length and by the emitted count.
        /// </summary>
        public int GetParticles(Particle[] particles, int size)
        {
            Fresh();
            int n = Math.Min(Math.Min(size, particles?.Length ?? 0), (int)emittedCount);
            for (int i = 0; i < n; i++)
                particles[i] = new Particle { position = transform.position, startLifetime = state.startLifetime.constant, remainingLifetime = state.startLifetime.constant, startSize = state.startSize.constant, startColor = state.startColor.color };
            return n;
        }
        public void SetParticles(Particle[] particles) => SetParticles(particles, particles?.Length ?? 0);
        /// <summary>
        /// Only the count is kept and the particles' contents are dropped, unlike Unity, which
        /// writes each given particle back into the system. A later GetParticles builds fresh
        /// default particles rather than returning these.
        /// </summary>
        public void SetParticles(Particle[] particles, int size) { Fresh(); emittedCount = Math.Max(0, Math.Min(size, particles?.Length ?? 0)); }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Material trailMaterial { get; set; }
        public Mesh mesh { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public float sortingFudge { get; set; }
        public Vector3 pivot { get; set; }
        public bool allowRoll { get; set; } = true;
    }
}
