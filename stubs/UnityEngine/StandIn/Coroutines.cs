// The engine stand-in's coroutine scheduler and Invoke timers, run on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    internal static class Coroutines
    {
        internal enum Phase { Fixed, Normal, EndOfFrame }
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() => running.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.waiting = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { Finish(co); return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine other && other.done) continue;
                if (y is AsyncOperation op && op.isDone) continue;
                co.waiting = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.waiting)
            {
                case WaitForFixedUpdate _: return phase == Phase.Fixed;
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForSeconds _: return phase == Phase.Normal && Time.time >= co.until;
                case CustomYieldInstruction c: return phase == Phase.Normal && co.frame < Time.frameCount && !c.keepWaiting;
                case Coroutine other: return phase == Phase.Normal && other.done;
                case AsyncOperation op: return phase == Phase.Normal && op.isDone;
                default: return phase == Phase.Normal && co.frame < Time.frameCount;
            }
        }

        internal static void Tick(Phase phase)
        {
            foreach (var co in running.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, phase)) Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co) { if (co != null && co.owner == owner) Finish(co); }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in running.Where(c => c.owner == owner && c.root == routine).ToList()) Finish(co);
        }
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var co in running.Where(c => c.owner == owner && c.methodName == methodName).ToList()) Finish(co);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(co);
        }
    }

    internal static class Invokes
    {
        class Pending { public MonoBehaviour owner; public string method; public float time; public float repeat; }
        static readonly List<Pending> pending = new List<Pending>();

        internal static void Clear() => pending.Clear();

        internal static void Add(MonoBehaviour owner, string method, float delay, float repeat) =>
            pending.Add(new Pending { owner = owner, method = method, time = Time.time + delay, repeat = repeat });

        internal static void Cancel(MonoBehaviour owner, string method) =>
            pending.RemoveAll(p => ReferenceEquals(p.owner, owner) && (method == null || p.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            pending.Any(p => ReferenceEquals(p.owner, owner) && (method == null || p.method == method));

        internal static void Tick()
        {
            foreach (var p in pending.ToList())
            {
                if (!pending.Contains(p)) continue;
                if (p.owner.destroyed) { pending.Remove(p); continue; }
                if (Time.time < p.time) continue;
                if (p.repeat > 0f) p.time += p.repeat; else pending.Remove(p);
                if (!Messages.Call(p.owner, p.method))
                    Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
            }
        }
    }
}
