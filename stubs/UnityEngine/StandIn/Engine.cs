// The engine stand-in's core: the live objects, their lifecycle messages and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static int building;

        internal static void Clear()
        {
            gameObjects.Clear(); behaviours.Clear(); destroyQueue.Clear(); assets.Clear(); building = 0;
        }

        internal static void Register(GameObject go) => gameObjects.Add(go);

        internal static IEnumerable<GameObject> LiveGameObjects() => gameObjects.Where(g => !g.destroyed).ToList();

        internal static int RootIndex(Transform t) =>
            gameObjects.Where(g => !g.destroyed && g.transform.parentTransform == null && g.sceneData == t.gameObject.sceneData).ToList().IndexOf(t.gameObject);

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in LiveGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
            foreach (var a in assets) if (!a.destroyed && type.IsInstanceOfType(a)) yield return a;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                var attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(mb.GetType(), typeof(DefaultExecutionOrder), true);
                mb.order = attr?.order ?? 0;
                behaviours.Add(mb);
                if (building == 0) Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.awoken || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Messages.Call(mb, "Awake");
            if (mb.isActiveAndEnabled && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        /// Runs the lifecycle messages that a change of activity (SetActive, SetParent) calls for.
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go == null) return;
            foreach (var t in go.transform.SelfAndDescendants().ToList())
                foreach (var c in t.gameObject.components.ToList())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building == 0 && b is MonoBehaviour mb) Sync(mb);
        }

        static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { Awaken(mb); return; }
            bool on = mb.isActiveAndEnabled;
            if (on && !mb.enableCalled) { mb.enableCalled = true; Messages.Call(mb, "OnEnable"); }
            else if (!on && mb.enableCalled)
            {
                mb.enableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy) Coroutines.StopAll(mb);
        }

        /// Builds objects as a scene would hold them: Awake and OnEnable run once all of them exist.
        internal static void Build(Action build) => MainThread.Run(() => BuildBody(build));

        static void BuildBody(Action build)
        {
            building++;
            try { build(); }
            finally
            {
                building--;
                if (building == 0) AwakenAll();
            }
        }

        internal static void AwakenAll()
        {
            foreach (var mb in behaviours.Where(b => !b.awoken).OrderBy(b => b.order).ToList()) Awaken(mb);
        }

        static List<MonoBehaviour> Running() =>
            behaviours.Where(b => !b.destroyed && b.awoken).OrderBy(b => b.order).ToList();

        internal static void RunStarts()
        {
            foreach (var mb in Running())
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in Running())
                if (mb.started && mb.isActiveAndEnabled) Messages.Call(mb, message);
        }

        internal static void Frame() => MainThread.Run(FrameBody);

        static void FrameBody()
        {
            Time.BeginFrame();
            Input.NewFrame();
            RunStarts();
            while (Time.StepFixed())
            {
                Broadcast("FixedUpdate");
                // Unlike Unity, no physics step runs between FixedUpdate and these fixed-phase
                // coroutines. Collision and trigger messages come only when the host sends them.
                Coroutines.Tick(Coroutines.Phase.Fixed);
                Time.EndFixed();
            }
            RunStarts();
            MouseMessages.Send();
            Broadcast("Update");
            MainThread.Drain();
            Invokes.Tick();
            Coroutines.Tick(Coroutines.Phase.Normal);
            Broadcast("LateUpdate");
            Coroutines.Tick(Coroutines.Phase.EndOfFrame);
            // Objects handed to Destroy are removed only here, after LateUpdate and the
            // end-of-frame coroutines, so those coroutines still find them alive. Unity does it
            // differently: it destroys them after the current Update loop and before rendering,
            // which is before WaitForEndOfFrame coroutines resume.
            ProcessDestroyQueue();
            SceneManager.EndOfFrame();
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.destroyPending && t <= 0f && destroyQueue.Any(d => ReferenceEquals(d.obj, obj) && d.time <= Time.time)) return;
            obj.destroyPending = true;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void ProcessDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    foreach (var t in go.transform.SelfAndDescendants().Reverse().ToList())
                    {
                        var g = t.gameObject;
                        foreach (var c in g.components.ToList()) if (!(c is Transform)) DestroyComponent(c);
                    }
                    foreach (var t in go.transform.SelfAndDescendants().ToList())
                    {
                        t.gameObject.destroyed = true;
                        t.destroyed = true;
                        gameObjects.Remove(t.gameObject);
                    }
                    go.transform.parentTransform?.children.Remove(go.transform);
                    break;
                case Transform tr:
                    DestroyNow(tr.gameObject);
                    break;
                case Component comp:
                    DestroyComponent(comp);
                    break;
                default:
                    obj.destroyed = true;
                    assets.Remove(obj);
                    if (obj is ScriptableObject) { Messages.Call(obj, "OnDisable"); Messages.Call(obj, "OnDestroy"); }
                    break;
            }
            obj.OnDestroyedByEngine();
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.enableCalled) { mb.enableCalled = false; Messages.Call(mb, "OnDisable"); }
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.gameObject?.components.Remove(c);
            c.OnDestroyedByEngine();
        }

        internal static void DestroyAll()
        {
            foreach (var go in gameObjects.Where(g => g.transform.parentTransform == null).ToList()) DestroyNow(go);
            Clear();
        }
    }
}
