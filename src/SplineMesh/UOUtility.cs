using UnityEngine;
using UnityEditor;

namespace SplineMesh {
    /// <summary>
    /// Utility methods for using GameObject at editor time.
    /// </summary>
    public static class UOUtility {
        /// <summary>
        /// Create a GameObject at editor time, with UNDO support.
        /// </summary>
        public static GameObject Create(string name, GameObject parent, params System.Type[] components) {
            GameObject go = new GameObject(name, components);
            // Registering the creation lets one editor undo remove the object.
            Undo.RegisterCreatedObjectUndo(go, "UOUtility.Create");
            // The parent is dereferenced, so it must not be null.
            Undo.SetTransformParent(go.transform, parent.transform, "UOUtility.Create");
            return go;
        }

        /// <summary>
        /// Instantiate a GameObject at editor time, with UNDO support.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Transform parent) {
            // A null prefab yields an empty GameObject instead of failing.
            GameObject go = prefab != null ? GameObject.Instantiate(prefab) : new GameObject();
            Undo.RegisterCreatedObjectUndo(go, "UOUtility.Instantiate");
            Undo.SetTransformParent(go.transform, parent, "UOUtility.Instantiate");
            return go;
        }

        /// <summary>
        /// Destroying through Undo lets the deletion be undone in the editor.
        /// </summary>
        public static void Destroy(GameObject go) {
            Undo.DestroyObjectImmediate(go);
        }

        public static void Destroy(UnityEngine.Component comp) {
            Undo.DestroyObjectImmediate(comp);
        }

        public static void DestroyChildren(GameObject go) {
            // Destroying child 0 shrinks childCount at once, so the loop ends when no children are
            // left.
            while (go.transform.childCount > 0) {
                Undo.DestroyObjectImmediate(go.transform.GetChild(0).gameObject);
            }
        }
    }
}
