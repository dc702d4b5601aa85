// Stand-in for UnityEngine.Resources: Load returns what the host registered under that path, else null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Lookups read a dictionary the host fills, and async requests complete at once.
    /// </summary>
    public class ResourceRequest : AsyncOperation
    {
        internal Object result;
        public Object asset => result;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path) => registered.TryGetValue(path, out var o) && o != null ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null;
        public static T[] LoadAll<T>(string path) where T : Object =>
            registered.Where(p => p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/")).Select(p => p.Value).OfType<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll<Object>(path);
        public static ResourceRequest LoadAsync(string path) { var r = new ResourceRequest { result = Load(path) }; r.Complete(); return r; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { var r = new ResourceRequest { result = Load<T>(path) }; r.Complete(); return r; }
        public static T GetBuiltinResource<T>(string path) where T : Object => Load<T>(path);
        /// <summary>
        /// Does nothing here; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.FindObjectsOfType<T>(true);
    }
}
