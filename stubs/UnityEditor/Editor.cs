// Stand-in for the UnityEditor API the game names (player build: no editor). Undo's calls do their plain effect (parenting, destroying) without undo history; the rest reports "not in the editor".
using UnityEngine;

namespace UnityEditor
{
    public static class EditorApplication
    {
        public static bool isPlaying => false;
        public static bool isPaused => false;
    }

    public static class EditorUtility
    {
        public static void SetDirty(Object target) { }
    }

    public static class Handles
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireDisc(Vector3 center, Vector3 normal, float radius) { }
        public static void DrawWireDisc(Vector3 center, Vector3 normal, float radius, float thickness) { }
    }

    public static class PrefabUtility
    {
        public static Object InstantiatePrefab(Object assetComponentOrGameObject) => Object.Instantiate(assetComponentOrGameObject);
        public static Object InstantiatePrefab(Object assetComponentOrGameObject, Transform parent) => Object.Instantiate(assetComponentOrGameObject, parent);
    }

    public static class Selection
    {
        public static GameObject activeGameObject { get; set; }
        /// <summary>
        /// Setting anything other than a GameObject leaves the selection null here, unlike the
        /// editor, where activeObject can hold any Object, such as an asset.
        /// </summary>
        public static Object activeObject { get => activeGameObject; set => activeGameObject = value as GameObject; }
    }

    public static class Undo
    {
        public static void RegisterCreatedObjectUndo(Object objectToUndo, string name) { }
        public static void RecordObject(Object objectToUndo, string name) { }
        public static void SetTransformParent(Transform transform, Transform newParent, string name) => transform.SetParent(newParent);
        public static void DestroyObjectImmediate(Object objectToUndo) => Object.DestroyImmediate(objectToUndo);
    }
}
