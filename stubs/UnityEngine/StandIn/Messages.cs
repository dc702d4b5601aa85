// The engine stand-in's message dispatch: Unity's messages found by name through reflection, private ones too.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> cache = new ConcurrentDictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// The method of that name with that many parameters, declared on the type or a base of it (-1: any count).
        internal static MethodInfo Find(Type type, string name, int parameters) =>
            cache.GetOrAdd((type, name, parameters), key =>
            {
                for (var t = key.Item1; t != null && t != typeof(object); t = t.BaseType)
                {
                    var m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == key.Item2 && !x.IsGenericMethodDefinition
                        && (key.Item3 < 0 || x.GetParameters().Length == key.Item3));
                    if (m != null) return m;
                }
                return null;
            });

        internal static bool Has(object target, string name) => Find(target.GetType(), name, -1) != null;

        /// Calls a message with no argument, as Unity calls Awake, Start, Update, ...
        internal static bool Call(object target, string name) => Invoke(target, Find(target.GetType(), name, 0), null);

        /// Calls a message that takes one argument, or its form without one (OnCollisionEnter(Collision) or OnCollisionEnter()).
        internal static bool Call(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name, 1);
            if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) return Invoke(target, m, new[] { arg });
            m = Find(target.GetType(), name, 0);
            return Invoke(target, m, null);
        }

        static bool Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine, m.Name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        /// SendMessage: every script on an active object that has the method gets the call.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Call(mb, name, value);
            return any;
        }
    }

    internal static class Lookup
    {
        static IEnumerable<Component> Live(GameObject go) => go.components.Where(c => !c.destroyed);
        internal static T First<T>(GameObject go) { foreach (var c in Live(go)) if (c is T t) return t; return default; }
        internal static Component First(GameObject go, Type type) => Live(go).FirstOrDefault(type.IsInstanceOfType);
        internal static IEnumerable<T> All<T>(GameObject go) => Live(go).OfType<T>().ToList();
        internal static IEnumerable<Component> All(GameObject go, Type type) => Live(go).Where(type.IsInstanceOfType).ToList();

        static IEnumerable<GameObject> Down(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (var c in go.transform.children.ToList())
                foreach (var d in Down(c.gameObject, includeInactive)) yield return d;
        }
        static IEnumerable<GameObject> Up(GameObject go, bool includeInactive)
        {
            for (var t = go.transform; t != null; t = t.parentTransform)
                if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
        }
        internal static IEnumerable<T> InChildren<T>(GameObject go, bool includeInactive) => Down(go, includeInactive).SelectMany(All<T>).ToList();
        internal static IEnumerable<Component> InChildren(GameObject go, Type type, bool includeInactive) => Down(go, includeInactive).SelectMany(g => All(g, type)).ToList();
        internal static IEnumerable<T> InParent<T>(GameObject go, bool includeInactive) => Up(go, includeInactive).SelectMany(All<T>).ToList();
        internal static IEnumerable<Component> InParent(GameObject go, Type type, bool includeInactive) => Up(go, includeInactive).SelectMany(g => All(g, type)).ToList();
    }
}
