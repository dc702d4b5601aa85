// The engine stand-in's Instantiate: a copy of the object tree whose internal references point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly stubs = typeof(Cloner).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) return CloneAsset(original);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            Engine.Build(() =>
            {
                copy = CloneTree(go, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src) CopyFields(src, pair.Value, map);
                copy.name = go.name + "(Clone)";
                copy.MoveToScene(UnityEngine.SceneManagement.SceneManager.activeData);
                var t = copy.transform;
                if (parent != null)
                {
                    if (position.HasValue || worldSpace)
                    {
                        t.localPosition = go.transform.position; t.localRotation = go.transform.rotation;
                        t.SetParent(parent, true);
                    }
                    else t.SetParent(parent, false);
                }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            });
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var copy = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            map[src] = copy;
            copy.tag = src.tag; copy.layer = src.layer; copy.activeSelfValue = src.activeSelfValue;
            var st = src.transform; var ct = copy.transform;
            map[st] = ct;
            CopyAllFields(st, ct, typeof(Transform), map, true);
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachComponent(nc);
                map[c] = nc;
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                Engine.ComponentAdded(nc);
            }
            foreach (var child in st.children.ToList())
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = ct;
                ct.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyAllFields(object src, object dst, Type stopAt, Dictionary<object, object> map, bool transformOnly)
        {
            if (!transformOnly) return;
            foreach (var f in new[] { "localPos", "localRot", "localScl" })
            {
                var fi = typeof(Transform).GetField(f, Fields);
                fi.SetValue(dst, fi.GetValue(src));
            }
            if (src is RectTransform rs && dst is RectTransform rd)
            {
                rd.anchorMin = rs.anchorMin; rd.anchorMax = rs.anchorMax; rd.pivot = rs.pivot; rd.sizeDelta = rs.sizeDelta;
            }
        }

        static bool IsEngineBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(Transform) || t == typeof(object);

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Transform) return;
            for (var t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                bool all = t.Assembly == stubs;
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!all && !Serialized(f)) continue;
                    var v = f.GetValue(src);
                    if (!all && !CopiedType(f.FieldType, v)) continue;
                    f.SetValue(dst, Copy(v, map));
                }
            }
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true));

        static bool CopiedType(Type type, object v)
        {
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) return true;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            // Any type marked Serializable passes, Dictionary among them, so dictionaries in
            // serialized fields are copied here; Unity does not serialize dictionaries, so
            // Instantiate does not carry their contents over.
            return type.IsSerializable || (v != null && v.GetType().IsSerializable);
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            var type = v.GetType();
            if (type.IsValueType || v is string || v is Delegate || v is Type) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // A plain object reached twice through the clone's fields becomes one shared copy
            // here; outside SerializeReference fields, Unity serializes such objects by value, so
            // each field gets its own copy.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                map[v] = nl;
                foreach (var e in list) nl.Add(Copy(e, map));
                return nl;
            }
            if (!type.IsSerializable) return v;
            var clone = RuntimeHelpers.GetUninitializedObject(type);
            map[v] = clone;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields)) f.SetValue(clone, Copy(f.GetValue(v), map));
            return clone;
        }

        static Object CloneAsset(Object original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            map[original] = clone;
            for (var t = original.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields)) f.SetValue(clone, t == typeof(Object) ? f.GetValue(original) : Copy(f.GetValue(original), map));
            clone.instanceId = Object.NewId();
            clone.name = original.name + "(Clone)";
            return clone;
        }
    }
}
