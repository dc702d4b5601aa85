// Stand-in for UnityEngine.SceneManagement: scenes are named sets of root objects built by the host's builders.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal sealed class Data { public string name; public int buildIndex; public bool loaded; public readonly int handle = ++count; static int count; }
        internal readonly Data data;
        internal Scene(Data data) { this.data = data; }

        public string name => data?.name;
        /// <summary>
        /// The path is always built from the name under Assets/Scenes, wherever the scene asset
        /// lies; Unity returns the scene asset's actual path.
        /// </summary>
        public string path => data == null ? null : "Assets/Scenes/" + data.name + ".unity";
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.loaded;
        public int handle => data?.handle ?? 0;
        public bool IsValid() => data != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            var d = data;
            return Engine.LiveGameObjects().Where(g => g.sceneData == d && g.transform.parent == null).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(GetRootGameObjects()); }
        public bool Equals(Scene other) => data == other.data;
        public override bool Equals(object obj) => obj is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
    }

    public static class SceneManager
    {
        internal static readonly List<Scene.Data> loaded = new List<Scene.Data>();
        internal static readonly List<string> buildScenes = new List<string>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static Scene.Data activeData;
        internal static Scene.Data DontDestroyScene = new Scene.Data { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
        static readonly List<(AsyncOperation op, int frame)> pending = new List<(AsyncOperation, int)>();

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;

        internal static void Reset()
        {
            loaded.Clear(); buildScenes.Clear(); builders.Clear(); pending.Clear();
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
            DontDestroyScene = new Scene.Data { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
            activeData = new Scene.Data { name = "Untitled", buildIndex = -1, loaded = true };
            loaded.Add(activeData);
        }

        public static int sceneCount => loaded.Count;
        public static int loadedSceneCount => loaded.Count;
        public static int sceneCountInBuildSettings => buildScenes.Count;
        public static Scene GetActiveScene() => new Scene(activeData);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            var old = activeData;
            activeData = scene.data;
            if (old != activeData) activeSceneChanged?.Invoke(new Scene(old), scene);
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name || s.name == System.IO.Path.GetFileNameWithoutExtension(name ?? "")));
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(loaded.FirstOrDefault(s => s.buildIndex == buildIndex));

        static string NameOf(int buildIndex) => buildIndex >= 0 && buildIndex < buildScenes.Count ? buildScenes[buildIndex] : null;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(NameOf(sceneBuildIndex), mode);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode, true);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode, false);

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode, bool sync)
        {
            // Only a name that exactly matches an entry of buildScenes loads here; Unity also
            // accepts the scene's asset path.
            if (sceneName == null || !buildScenes.Contains(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            op.onActivate = () => Load(sceneName, mode);
            pending.Add((op, Time.frameCount));
            return op;
        }

        /// Loads a scene now: a single load first unloads every loaded scene; the builder registered for the name creates its objects.
        internal static Scene Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var s in loaded.ToList()) Unload(s);
            var data = new Scene.Data { name = sceneName, buildIndex = buildScenes.IndexOf(sceneName), loaded = true };
            loaded.Add(data);
            var previous = activeData;
            if (mode == LoadSceneMode.Single || previous == null || !previous.loaded) activeData = data;
            var keep = activeData;
            activeData = data;
            try { Engine.Build(() => { if (builders.TryGetValue(sceneName, out var b)) b?.Invoke(); }); }
            finally { activeData = keep; }
            if (mode == LoadSceneMode.Single) Time.LevelLoaded();
            sceneLoaded?.Invoke(new Scene(data), mode);
            if (previous != activeData) activeSceneChanged?.Invoke(new Scene(previous), new Scene(activeData));
            return new Scene(data);
        }

        static void Unload(Scene.Data s)
        {
            foreach (var go in new Scene(s).GetRootGameObjects()) Engine.DestroyNow(go);
            s.loaded = false;
            loaded.Remove(s);
            sceneUnloaded?.Invoke(new Scene(s));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        /// <summary>
        /// options is ignored, so UnloadAllEmbeddedSceneObjects does nothing more than None here.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options = UnloadSceneOptions.None)
        {
            if (!scene.isLoaded || loaded.Count <= 1) return null;
            var op = new AsyncOperation();
            op.onActivate = () =>
            {
                Unload(scene.data);
                if (activeData == scene.data) activeData = loaded.FirstOrDefault();
            };
            pending.Add((op, Time.frameCount));
            return op;
        }
        [Obsolete] public static bool UnloadScene(string sceneName) { var s = GetSceneByName(sceneName); if (!s.isLoaded) return false; Unload(s.data); return true; }

        public static void MoveGameObjectToScene(GameObject go, Scene scene) => go.MoveToScene(scene.data);

        /// Loads and unloads asked for during a frame finish at its end, in the order asked.
        internal static void EndOfFrame()
        {
            // The frame recorded with each request is never checked, so an operation that allows
            // activation completes at the end of the frame it was requested in, with no progress
            // in between; Unity's async loads usually take several frames.
            foreach (var p in pending.ToList())
            {
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                p.op.Complete();
            }
        }
    }
}
