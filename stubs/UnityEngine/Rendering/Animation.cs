// Stand-in for UnityEngine.Animator, Animation and their clips, states and events: plain state (parameters, the state played, times on the frame clock); nothing is animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; } = "";
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }

    public sealed class AnimationClip : Motion
    {
        readonly List<(string path, Type type, string property, AnimationCurve curve)> curves = new List<(string, Type, string, AnimationCurve)>();
        List<AnimationEvent> eventList = new List<AnimationEvent>();
        public AnimationClip() { }

        /// The end of the latest curve set by SetCurve (0 for a clip without curves).
        public float length => curves.Count == 0 ? 0f : curves.Max(c => c.curve != null && c.curve.length > 0 ? c.curve.keys[c.curve.length - 1].time : 0f);
        public float frameRate { get; set; } = 60f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool empty => curves.Count == 0;
        public bool isLooping => wrapMode == WrapMode.Loop;
        public Bounds localBounds { get; set; }
        public AnimationEvent[] events { get => eventList.ToArray(); set => eventList = value == null ? new List<AnimationEvent>() : value.ToList(); }
        public void AddEvent(AnimationEvent evt) { if (evt != null) eventList.Add(evt); }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves.RemoveAll(c => c.path == relativePath && c.type == type && c.property == propertyName);
            if (curve != null) curves.Add((relativePath, type, propertyName, curve));
        }
        public void ClearCurves() => curves.Clear();
        /// <summary>
        /// SampleAnimation leaves the GameObject untouched, unlike Unity, which poses it as the
        /// clip is at that time.
        /// </summary>
        public void EnsureQuaternionContinuity() { }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class Motion : Object { }

    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] clips = new AnimationClip[0];
        internal string[] layers = { "Base Layer" };
        public AnimationClip[] animationClips => (AnimationClip[])clips.Clone();
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal int full, shortHash, tag;
        internal float normalized, len, spd;
        internal bool looping;
        public int fullPathHash => full;
        public int shortNameHash => shortHash;
        [Obsolete] public int nameHash => full;
        public float normalizedTime => normalized;
        public float length => len;
        public float speed => spd;
        public float speedMultiplier => 1f;
        public int tagHash => tag;
        public bool loop => looping;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == full || h == shortHash; }
        public bool IsTag(string tag) => Animator.StringToHash(tag) == this.tag;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
        static uint[] crcTable;

        internal sealed class LayerState { public string state = ""; public int full, shortHash; public float start, offset, weight = 1f; public bool played; }

        // Read-only, so that Instantiate (which copies other fields) gives a copy its own fresh parameters and states, as in Unity.
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        internal readonly List<string> triggerHistory = new List<string>();
        readonly Dictionary<int, LayerState> layerStates = new Dictionary<int, LayerState>();

        /// Unity's hash of a name (CRC-32 of its UTF-8 bytes); the name is remembered so that calls made with the hash can be read back.
        public static int StringToHash(string name)
        {
            name = name ?? "";
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
                crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name)) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int h = (int)(crc ^ 0xFFFFFFFFu);
            lock (hashNames) hashNames[h] = name;
            return h;
        }
        static string NameOf(int hash) { lock (hashNames) return hashNames.TryGetValue(hash, out var n) ? n : null; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool fireEvents { get; set; } = true;
        public bool logWarnings { get; set; } = true;
        public bool isInitialized => gameObject != null && gameObject.activeInHierarchy;
        public bool hasBoundPlayables => runtimeAnimatorController != null;
        public bool isHuman => false;

        string[] Layers => runtimeAnimatorController != null && runtimeAnimatorController.layers.Length > 0 ? runtimeAnimatorController.layers : new[] { "Base Layer" };
        public int layerCount => Layers.Length;
        public int GetLayerIndex(string layerName) => Array.IndexOf(Layers, layerName);
        public string GetLayerName(int layerIndex) => layerIndex >= 0 && layerIndex < Layers.Length ? Layers[layerIndex] : null;
        public float GetLayerWeight(int layerIndex) => Layer(layerIndex).weight;
        public void SetLayerWeight(int layerIndex, float weight) => Layer(layerIndex).weight = weight;

        /// <summary>
        /// Lists only the parameters that calls have set, with their current values as defaults,
        /// whereas Unity lists the controller's declared parameters.
        /// </summary>
        public AnimatorControllerParameter[] parameters =>
            bools.Select(p => new AnimatorControllerParameter { name = p.Key, type = AnimatorControllerParameterType.Bool, defaultBool = p.Value })
            .Concat(floats.Select(p => new AnimatorControllerParameter { name = p.Key, type = AnimatorControllerParameterType.Float, defaultFloat = p.Value }))
            .Concat(ints.Select(p => new AnimatorControllerParameter { name = p.Key, type = AnimatorControllerParameterType.Int, defaultInt = p.Value }))
            .Concat(triggers.Select(t => new AnimatorControllerParameter { name = t, type = AnimatorControllerParameterType.Trigger })).ToArray();
        public int parameterCount => parameters.Length;

        static string Param(int id) => NameOf(id) ?? "#" + id;
        /// <summary>
        /// Parameters are only stored. Unlike Unity, no transition reads them, so the played state
        /// changes only through Play or CrossFade. A name the controller never declared is accepted
        /// without a warning.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetBool(int id, bool value) => SetBool(Param(id), value);
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) ? v : triggers.Contains(name);
        public bool GetBool(int id) => GetBool(Param(id));
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(int id, float value) => SetFloat(Param(id), value);
        /// <summary>
        /// Jumps straight to the value and ignores dampTime and deltaTime, unlike Unity, which
        /// moves the parameter toward the value over time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public float GetFloat(int id) => GetFloat(Param(id));
        public void SetInteger(string name, int value) => ints[name] = value;
        public void SetInteger(int id, int value) => SetInteger(Param(id), value);
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public int GetInteger(int id) => GetInteger(Param(id));
        /// Set until ResetTrigger (nothing consumes it); every trigger set is also kept in order (Host.AnimatorTriggers).
        public void SetTrigger(string name) { triggers.Add(name); triggerHistory.Add(name); }
        public void SetTrigger(int id) => SetTrigger(Param(id));
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void ResetTrigger(int id) => ResetTrigger(Param(id));
        public bool IsParameterControlledByCurve(string name) => false;

        LayerState Layer(int layer)
        {
            if (layer < 0) layer = 0;
            if (!layerStates.TryGetValue(layer, out var s)) layerStates[layer] = s = new LayerState { start = Time.time };
            return s;
        }

        /// Records the state: a short name ("Open") or a full path ("Base Layer.Open").
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int li = layer < 0 ? 0 : layer;
            string name = stateName ?? "";
            string fullPath = name.Contains(".") ? name : (GetLayerName(li) ?? "Base Layer") + "." + name;
            string shortName = name.Contains(".") ? name.Substring(name.LastIndexOf('.') + 1) : name;
            var s = Layer(li);
            bool same = s.played && s.state == shortName;
            s.state = shortName; s.full = StringToHash(fullPath); s.shortHash = StringToHash(shortName); s.played = true;
            if (!float.IsNegativeInfinity(normalizedTime) || !same) { s.start = Time.time; s.offset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength(shortName); }
        }
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            var n = NameOf(stateNameHash);
            if (n != null) { Play(n, layer, normalizedTime); return; }
            var s = Layer(layer);
            s.state = "#" + stateNameHash; s.full = s.shortHash = stateNameHash; s.played = true; s.start = Time.time;
            s.offset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) =>
            Play(stateName, layer, float.IsNegativeInfinity(fixedTime) ? fixedTime : fixedTime / StateLength(stateName));
        /// <summary>
        /// Each CrossFade switches state at once with no blend. IsInTransition and
        /// GetNextAnimatorStateInfo report no transition, unlike Unity.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName, -1, float.NegativeInfinity);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateHashName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1) => Play(stateName, layer, float.NegativeInfinity);

        /// The length of a state: that of the controller's clip of the same name, else one second.
        float StateLength(string shortName)
        {
            var clip = runtimeAnimatorController?.clips.FirstOrDefault(c => c != null && c.name == shortName);
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        /// The state last played on that layer; its normalized time grows with the frame clock (seconds since Play times speed, over the state's length).
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = Layer(layerIndex);
            float len = StateLength(s.state);
            float t = s.offset + (Time.time - s.start) * speed;
            return new AnimatorStateInfo { full = s.full, shortHash = s.shortHash, normalized = t / len, len = len, spd = 1f, looping = false };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clip = runtimeAnimatorController?.clips.FirstOrDefault(c => c != null && c.name == Layer(layerIndex).state);
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }
        /// <summary>
        /// Always true, unlike Unity, which checks the controller for the state.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) => true;

        /// Moves the played states on by deltaTime (times speed), as a manual evaluation does.
        public void Update(float deltaTime) { foreach (var s in layerStates.Values) s.offset += deltaTime * speed; }
        public void Rebind() { layerStates.Clear(); triggers.Clear(); }
        public void WriteDefaultValues() { }
        public void StopPlayback() { }
        public void StartPlayback() { }
    }

    public class Avatar : Object { public bool isValid => true; public bool isHuman => false; }

    [Serializable]
    public sealed class AnimationState
    {
        internal Animation owner;
        internal bool playing;
        float start, baseTime;
        float speedValue = 1f;

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get => playing; set { if (value && !playing) Begin(); else if (!value) Pause(); } }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length => clip != null && clip.length > 0f ? clip.length : 1f;
        public float speed { get => speedValue; set { baseTime = time; start = Time.time; speedValue = value; } }
        /// Seconds into the clip, growing with the frame clock while playing.
        public float time
        {
            get => playing ? baseTime + (Time.time - start) * speedValue : baseTime;
            set { baseTime = value; start = Time.time; }
        }
        public float normalizedTime { get => time / length; set => time = value * length; }
        public float normalizedSpeed { get => speedValue / length; set => speed = value * length; }

        internal void Begin() { start = Time.time; playing = true; }
        void Pause() { baseTime = time; playing = false; }
        internal void Halt() { playing = false; baseTime = 0f; }
        internal bool Running
        {
            get
            {
                if (!playing) return false;
                var mode = wrapMode != WrapMode.Default ? wrapMode : owner != null && owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
                float t = time;
                return speedValue >= 0f ? t < length : t > 0f;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        AnimationClip defaultClip;

        public AnimationClip clip { get => defaultClip; set { defaultClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
        public int GetClipCount() => states.Count;
        public AnimationClip GetClip(string name) => this[name]?.clip;
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            var s = this[newName];
            if (s == null) states.Add(new AnimationState { name = newName, clip = clip, owner = this });
            else s.clip = clip;
        }
        /// <summary>
        /// The frame range and loop frame are ignored and the whole clip is added, unlike Unity,
        /// which builds a clip from those frames.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName);
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) => AddClip(clip, newName);
        public void RemoveClip(string clipName) => states.RemoveAll(s => s.name == clipName);
        public void RemoveClip(AnimationClip clip) => states.RemoveAll(s => s.clip == clip);

        /// True while a played state has not reached its clip's end (or loops); a clip-less state lasts one second.
        public bool isPlaying => isActiveAndEnabled && states.Any(s => s.Running);
        public bool IsPlaying(string name) => isActiveAndEnabled && (this[name]?.Running ?? false);

        AnimationState StateFor(string name)
        {
            var s = this[name];
            // This is how a name with no clip gets a state. Unity's Play instead returns false for
            // such a name.
            if (s == null && name != null) states.Add(s = new AnimationState { name = name, owner = this });
            return s;
        }

        public bool Play() => Play(PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) => defaultClip != null && Play(defaultClip.name, mode);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        /// Plays a state from its start; a name with no clip becomes a state of its own.
        public bool Play(string animation, PlayMode mode)
        {
            var s = StateFor(animation);
            if (s == null) return false;
            foreach (var o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.Halt();
            if (!s.Running) s.time = 0f;
            s.Begin();
            return true;
        }
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);
        /// <summary>
        /// Ignores targetWeight and fadeLength and only starts the state, unlike Unity, which fades
        /// its weight in.
        /// </summary>
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { var s = StateFor(animation); if (s != null && !s.playing) s.Begin(); }
        /// <summary>
        /// Plays at once whatever the queue mode and returns the state itself, unlike Unity, which
        /// waits for others and returns a new copy of the state.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); return this[animation]; }
        public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) => PlayQueued(animation, queue, mode);
        public void Stop() { foreach (var s in states) s.Halt(); }
        public void Stop(string name) => this[name]?.Halt();
        public void Rewind() { foreach (var s in states) s.time = 0f; }
        public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0f; }
        /// <summary>
        /// Does nothing, unlike Unity, which applies the current state of each animation to the
        /// object.
        /// </summary>
        public void Sample() { }
    }
}
