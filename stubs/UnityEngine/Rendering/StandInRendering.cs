// The stand-in's side of the rendering, audio, animation and media stand-ins: a frame hook for what completes on a later frame, their reset, and what the host may read of them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace StandIn
{
    /// A hidden behaviour (its object is not listed among the scene's objects) that runs queued work on later frames, in Update.
    internal sealed class FramePump : MonoBehaviour
    {
        static FramePump instance;
        static readonly List<(int frame, Action action)> queued = new List<(int, Action)>();
        static readonly List<Func<bool>> tickers = new List<Func<bool>>();

        /// Runs the action during the next frame.
        internal static void NextFrame(Action action) { Ensure(); queued.Add((Time.frameCount, action)); }
        /// Calls the ticker every frame until it answers false.
        internal static void EveryFrame(Func<bool> ticker) { Ensure(); tickers.Add(ticker); }

        static void Ensure()
        {
            if (instance != null && Engine.behaviours.Contains(instance)) return;
            var go = new GameObject("StandIn.FramePump");
            Engine.gameObjects.Remove(go);
            instance = go.AddComponent<FramePump>();
        }

        internal static void Reset() { queued.Clear(); tickers.Clear(); instance = null; }

        void Update()
        {
            var due = queued.Where(q => q.frame < Time.frameCount).ToList();
            queued.RemoveAll(q => q.frame < Time.frameCount);
            foreach (var q in due) Run(q.action);
            foreach (var t in tickers.ToList())
            {
                bool keep = false;
                try { keep = t(); } catch (Exception e) { Debug.LogException(e); }
                if (!keep) tickers.Remove(t);
            }
        }

        static void Run(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }
    }

    internal static class RenderingState
    {
#pragma warning disable CA2255 // the stubs hook their reset into the host's once, as the assembly loads
        [ModuleInitializer]
        internal static void Init() => Host.Resetting += Reset;
#pragma warning restore CA2255

        static void Reset()
        {
            FramePump.Reset();
            Shader.ResetGlobals();
            RenderTexture.ResetActive();
            RenderSettings.Reset();
            UnityEngine.Rendering.GraphicsSettings.Reset();
            Gizmos.Reset();
            AudioListener.volume = 1f; AudioListener.pause = false;
            AudioSource.playedAtPoint.Clear();
        }
    }

    public static partial class Host
    {
        /// How many one-shots the source played (PlayOneShot) and the last of their clips.
        public static int OneShots(AudioSource source) => source.oneShots;
        public static AudioClip LastOneShot(AudioSource source) => source.lastOneShot;
        /// How many times Play was called on the source.
        public static int Plays(AudioSource source) => source.plays;
        /// Every AudioSource.PlayClipAtPoint since the last Reset, in order.
        public static IReadOnlyList<(AudioClip clip, Vector3 position, float volume)> ClipsPlayedAtPoint => AudioSource.playedAtPoint;
        /// Every trigger set on the animator (SetTrigger), in order, whether reset since or not.
        public static IReadOnlyList<string> AnimatorTriggers(Animator animator) => animator.triggerHistory;
        /// An animator controller with those clips (their names are the states' names, their lengths the states' lengths) and layers ("Base Layer" if none).
        public static RuntimeAnimatorController CreateAnimatorController(string name, AnimationClip[] clips = null, string[] layers = null) =>
            new RuntimeAnimatorController { name = name, clips = clips ?? new AnimationClip[0], layers = layers != null && layers.Length > 0 ? layers : new[] { "Base Layer" } };
        /// A video clip of that length in seconds.
        public static UnityEngine.Video.VideoClip CreateVideoClip(string name, double length, double frameRate = 30) =>
            new UnityEngine.Video.VideoClip { name = name, length = length, frameRate = frameRate };
        /// Fills the render texture's pixels with one colour, as if a camera had drawn into it (ReadPixels then reads them).
        public static void FillRenderTexture(RenderTexture texture, Color color)
        {
            texture.pixels = new Color[texture.width * texture.height];
            for (int i = 0; i < texture.pixels.Length; i++) texture.pixels[i] = color;
        }
    }
}
