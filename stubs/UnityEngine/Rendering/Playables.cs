// Stand-in for UnityEngine.Playables' PlayableDirector: plain state (asset, play state, time on the frame clock, events); no timeline is evaluated.
using System;
using StandIn;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1, Delayed = 2 }
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }
    public enum DirectorUpdateMode { DSPClock = 0, GameTime = 1, UnscaledGameTime = 2, Manual = 3 }

    public interface IPlayableAsset { double duration { get; } }

    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public virtual double duration => 0;
    }

    public class PlayableDirector : Behaviour
    {
        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        bool running, watching;
        double baseTime;
        float startedAt;

        public PlayableAsset playableAsset { get; set; }
        public bool playOnAwake { get; set; } = true;
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public double initialTime { get; set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0;
        public PlayState state => running ? PlayState.Playing : PlayState.Paused;
        /// Seconds into the timeline, growing with the frame clock while playing.
        public double time
        {
            // Time always follows Time.time, whatever timeUpdateMode is set to. Unity drives time
            // from the DSP clock, unscaled time or manual updates in those modes.
            get => running ? baseTime + (Time.time - startedAt) : baseTime;
            set { baseTime = value; startedAt = Time.time; }
        }

        public void Play(PlayableAsset asset) { playableAsset = asset; Play(); }
        public void Play(PlayableAsset asset, DirectorWrapMode mode) { extrapolationMode = mode; Play(asset); }
        public void Play()
        {
            if (running) return;
            running = true; startedAt = Time.time;
            played?.Invoke(this);
            if (watching) return;
            watching = true;
            FramePump.EveryFrame(() =>
            {
                if (destroyed || !running) { watching = false; return false; }
                double d = duration, t = time;
                if (d <= 0 || t < d) return true;
                if (extrapolationMode == DirectorWrapMode.Loop) { baseTime = t % d; startedAt = Time.time; return true; }
                if (extrapolationMode == DirectorWrapMode.Hold) { baseTime = d; startedAt = Time.time; return true; }
                watching = false; Stop();
                return false;
            });
        }
        public void Pause() { if (!running) return; baseTime = time; running = false; paused?.Invoke(this); }
        public void Resume() => Play();
        public void Stop()
        {
            bool was = running;
            running = false; baseTime = initialTime;
            if (was) stopped?.Invoke(this);
        }
        /// <summary>
        /// These three do nothing here; in Unity they evaluate the timeline graph or rebuild it.
        /// </summary>
        public void Evaluate() { }
        public void RebuildGraph() { }
        public void DeferredEvaluate() { }
    }
}
