// Stand-in for UnityEngine.Video's VideoPlayer and VideoClip: plain state (source, prepared and play state, time on the frame clock, events on later frames); nothing is decoded or shown.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }
    public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2, APIOnly = 3 }
    public enum VideoAspectRatio { NoScaling = 0, FitVertically = 1, FitHorizontally = 2, FitInside = 3, FitOutside = 4, Stretch = 5 }
    public enum VideoTimeReference { Freerun = 0, InternalTime = 1, ExternalTime = 2 }

    public sealed class VideoClip : Object
    {
        internal VideoClip() { }
        public double length { get; internal set; }
        public double frameRate { get; internal set; } = 30;
        public ulong frameCount => (ulong)Math.Round(length * frameRate);
        public uint width { get; internal set; } = 1920;
        public uint height { get; internal set; } = 1080;
        public ushort audioTrackCount { get; internal set; } = 1;
        public string originalPath => name;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
        public delegate void TimeEventHandler(VideoPlayer source, double seconds);

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;
        public event EventHandler seekCompleted;
        public event ErrorEventHandler errorReceived;
        /// <summary>
        /// Never raised, even with sendFrameReadyEvents on; Unity raises frameReady for each new
        /// frame while that flag is set.
        /// </summary>
        public event FrameReadyEventHandler frameReady;
        public event TimeEventHandler clockResyncOccurred;

        VideoClip clipValue;
        string urlValue = "";
        bool prepared, preparing, playing, paused, playAfterPrepare, watching;
        double baseTime;
        float startedAt;
        readonly Dictionary<ushort, bool> audioTracks = new Dictionary<ushort, bool>();
        readonly Dictionary<ushort, AudioSource> audioTargets = new Dictionary<ushort, AudioSource>();
        readonly Dictionary<ushort, float> directVolumes = new Dictionary<ushort, float>();

        public VideoSource source { get; set; }
        public VideoClip clip { get => clipValue; set { if (clipValue != value) Unprepare(); clipValue = value; } }
        public string url { get => urlValue; set { if (urlValue != value) Unprepare(); urlValue = value ?? ""; } }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public bool skipOnDrop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public bool sendFrameReadyEvents { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Camera targetCamera { get; set; }
        public float targetCameraAlpha { get; set; } = 1f;
        public Renderer targetMaterialRenderer { get; set; }
        public string targetMaterialProperty { get; set; } = "_MainTex";
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public VideoTimeReference timeReference { get; set; }
        public ushort controlledAudioTrackCount { get; set; } = 1;
        public ushort audioTrackCount => clipValue != null ? clipValue.audioTrackCount : (ushort)1;

        public bool isPrepared => prepared;
        public bool isPlaying => playing && !paused && isActiveAndEnabled;
        public bool isPaused => playing && paused;
        public bool canSetTime => true;
        public bool canStep => true;
        /// <summary>
        /// A URL source always gives 0 here, as frameRate does, so frameCount and frame are 0 as
        /// well; Unity reports the URL's length once the player is prepared.
        /// </summary>
        public double length => source == VideoSource.VideoClip && clipValue != null ? clipValue.length : 0;
        public double frameRate => source == VideoSource.VideoClip && clipValue != null ? clipValue.frameRate : 0;
        public ulong frameCount => (ulong)Math.Round(length * frameRate);
        public uint width => clipValue?.width ?? 0;
        public uint height => clipValue?.height ?? 0;
        /// <summary>
        /// This only echoes targetTexture, so it is null in the camera and material render modes
        /// unless targetTexture is set; Unity returns the player's internal texture in every render
        /// mode.
        /// </summary>
        public Texture texture => targetTexture;

        /// Seconds into the video, growing with the frame clock while playing (wrapped when looping, held at the end otherwise).
        public double time
        {
            get
            {
                double t = playing && !paused ? baseTime + (Time.time - startedAt) * playbackSpeed : baseTime;
                if (length > 0) t = isLooping ? t % length : Math.Min(t, length);
                return t;
            }
            // The jump takes effect at once, and seekCompleted is never raised; Unity seeks
            // asynchronously and raises seekCompleted when the seek has finished.
            set { baseTime = value; startedAt = Time.time; }
        }
        public long frame { get => (long)Math.Floor(time * frameRate); set => time = frameRate > 0 ? value / frameRate : 0; }

        void Unprepare() { prepared = false; }

        /// Prepared on the next frame (prepareCompleted then), whatever the source: nothing is decoded.
        public void Prepare()
        {
            if (prepared || preparing) return;
            preparing = true;
            FramePump.NextFrame(() =>
            {
                preparing = false;
                if (destroyed) return;
                prepared = true;
                prepareCompleted?.Invoke(this);
                if (playAfterPrepare) { playAfterPrepare = false; Begin(); }
            });
        }

        public void Play()
        {
            if (playing && paused) { paused = false; startedAt = Time.time; return; }
            if (playing) return;
            if (!prepared) { playAfterPrepare = true; Prepare(); return; }
            Begin();
        }

        void Begin()
        {
            playing = true; paused = false; startedAt = Time.time;
            started?.Invoke(this);
            if (watching) return;
            watching = true;
            FramePump.EveryFrame(() =>
            {
                if (destroyed || !playing) { watching = false; return false; }
                if (paused || length <= 0) return true;
                double t = baseTime + (Time.time - startedAt) * playbackSpeed;
                if (t < length) return true;
                loopPointReached?.Invoke(this);
                if (isLooping) { baseTime = t % length; startedAt = Time.time; return true; }
                baseTime = length; playing = false; watching = false;
                return false;
            });
        }

        public void Pause()
        {
            if (!prepared && !playing) { Prepare(); return; }
            if (playing && !paused) { baseTime = baseTime + (Time.time - startedAt) * playbackSpeed; paused = true; }
            else if (!playing) { playing = true; paused = true; }
        }

        public void Stop() { playing = paused = playAfterPrepare = false; prepared = false; baseTime = 0; }
        public void StepForward() { if (frameRate > 0) time = time + 1 / frameRate; }

        public void EnableAudioTrack(ushort trackIndex, bool enabled) => audioTracks[trackIndex] = enabled;
        public bool IsAudioTrackEnabled(ushort trackIndex) => !audioTracks.TryGetValue(trackIndex, out var on) || on;
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) => audioTargets[trackIndex] = source;
        public AudioSource GetTargetAudioSource(ushort trackIndex) => audioTargets.TryGetValue(trackIndex, out var s) ? s : null;
        public void SetDirectAudioVolume(ushort trackIndex, float volume) => directVolumes[trackIndex] = volume;
        public float GetDirectAudioVolume(ushort trackIndex) => directVolumes.TryGetValue(trackIndex, out var v) ? v : 1f;
        /// <summary>
        /// The body is empty, so the mute flag is ignored and not stored; Unity mutes that
        /// direct-output track.
        /// </summary>
        public void SetDirectAudioMute(ushort trackIndex, bool mute) { }
    }
}
