// Stand-in for UnityEngine.Gizmos (colour and matrix kept, drawing does nothing) and the Android Java bridge (AndroidJavaClass/Object: calls answer default; "vibrate" counts as a vibration; a MemoryInfo's "availMem" is the free memory the host set).
using System;

namespace UnityEngine
{
    public static class Gizmos
    {
        internal static void Reset() { color = Color.white; matrix = Matrix4x4.identity; }
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
    }

    /// A Java object as the bridge hands it back: every call answers the type's default, and an object-typed answer is another such object (never null), so chains of calls go on.
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        static T Answer<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object")
            : typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass("java.lang.Class")
            : typeof(T) == typeof(string) ? (T)(object)"" : default;

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "vibrate") Handheld.vibrations++;
        }
        public T Call<T>(string methodName, params object[] args) => Answer<T>();
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>();
        public T Get<T>(string fieldName) => fieldName == "availMem" && typeof(T) == typeof(long) ? (T)(object)(SystemInfo.freeMemorySize * 1024L * 1024L) : Answer<T>();
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) => Answer<T>();
        public void SetStatic<T>(string fieldName, T val) { }
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
