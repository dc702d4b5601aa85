// Stand-in for UnityEngine's AnimationCurve, Keyframe, WrapMode and WeightedMode (Hermite-evaluated keyframe curves).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1,
    }

    public enum WeightedMode
    {
        None = 0,
        In = 1,
        Out = 2,
        Both = 3,
    }

    [Serializable]
    public struct Keyframe
    {
        const float DefaultWeight = 1f / 3f;

        float m_Time, m_Value, m_InTangent, m_OutTangent;
        int m_WeightedMode;
        float m_InWeight, m_OutWeight;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
            : this(time, value, inTangent, outTangent, DefaultWeight, DefaultWeight) { }
        public Keyframe(float time, float value, float inTangent, float outTangent, float inWeight, float outWeight)
        {
            m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
            m_WeightedMode = 0; m_InWeight = inWeight; m_OutWeight = outWeight;
        }

        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
        public float inWeight { get => m_InWeight; set => m_InWeight = value; }
        public float outWeight { get => m_OutWeight; set => m_OutWeight = value; }
        public WeightedMode weightedMode { get => (WeightedMode)m_WeightedMode; set => m_WeightedMode = (int)value; }
    }

    [Serializable]
    public class AnimationCurve : IEquatable<AnimationCurve>
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public Keyframe[] keys
        {
            get => m_Keys.ToArray();
            set
            {
                m_Keys = value != null ? new List<Keyframe>(value) : new List<Keyframe>();
                SortKeys();
            }
        }
        public int length => m_Keys.Count;
        public Keyframe this[int index] => m_Keys[index];

        void SortKeys()
        {
            var indexed = new List<(Keyframe k, int i)>();
            for (int i = 0; i < m_Keys.Count; i++) indexed.Add((m_Keys[i], i));
            indexed.Sort((a, b) => a.k.time != b.k.time ? a.k.time.CompareTo(b.k.time) : a.i.CompareTo(b.i));
            m_Keys.Clear();
            foreach (var e in indexed) m_Keys.Add(e.k);
        }

        int IndexOfTime(float time)
        {
            for (int i = 0; i < m_Keys.Count; i++) if (m_Keys[i].time == time) return i;
            return -1;
        }

        int Insert(Keyframe key)
        {
            if (IndexOfTime(key.time) >= 0) return -1;
            int idx = 0;
            while (idx < m_Keys.Count && m_Keys[idx].time < key.time) idx++;
            m_Keys.Insert(idx, key);
            return idx;
        }

        public int AddKey(Keyframe key) => Insert(key);
        public int AddKey(float time, float value)
        {
            int idx = Insert(new Keyframe(time, value));
            if (idx >= 0)
            {
                Keyframe k = m_Keys[idx];
                float t = AutoTangent(idx);
                k.inTangent = t; k.outTangent = t;
                m_Keys[idx] = k;
            }
            return idx;
        }

        public int MoveKey(int index, Keyframe key)
        {
            if (index < 0 || index >= m_Keys.Count) throw new ArgumentException("Index out of bounds.");
            Keyframe old = m_Keys[index];
            m_Keys.RemoveAt(index);
            if (IndexOfTime(key.time) >= 0) key.time = old.time;
            int idx = Insert(key);
            if (idx < 0) { m_Keys.Insert(index, old); return index; }
            return idx;
        }

        public void RemoveKey(int index)
        {
            if (index < 0 || index >= m_Keys.Count) throw new ArgumentException("Index out of bounds.");
            m_Keys.RemoveAt(index);
        }

        public void ClearKeys() { m_Keys.Clear(); }
        public void CopyFrom(AnimationCurve other)
        {
            m_Keys = new List<Keyframe>(other.m_Keys);
            preWrapMode = other.preWrapMode;
            postWrapMode = other.postWrapMode;
        }

        // Clamped-auto tangent: flat at the ends and at local extrema, otherwise a slope blend of both sides.
        float AutoTangent(int i)
        {
            if (i <= 0 || i >= m_Keys.Count - 1) return 0f;
            Keyframe p = m_Keys[i - 1], k = m_Keys[i], n = m_Keys[i + 1];
            float d0 = k.value - p.value, d1 = n.value - k.value;
            if (d0 * d1 <= 0f) return 0f;
            float dt0 = k.time - p.time, dt1 = n.time - k.time;
            return (d0 + d1) / (dt0 + dt1);
        }

        public void SmoothTangents(int index, float weight)
        {
            if (index < 0 || index >= m_Keys.Count) return;
            Keyframe k = m_Keys[index];
            float t = 0f;
            if (index > 0 && index < m_Keys.Count - 1)
            {
                Keyframe p = m_Keys[index - 1], n = m_Keys[index + 1];
                float s0 = (k.value - p.value) / MathF.Max(k.time - p.time, 1e-6f);
                float s1 = (n.value - k.value) / MathF.Max(n.time - k.time, 1e-6f);
                float w = Mathf.Clamp(weight, -1f, 1f);
                t = Mathf.LerpUnclamped(s0, s1, 0.5f + 0.5f * w);
            }
            k.inTangent = t; k.outTangent = t;
            m_Keys[index] = k;
        }

        static float WrapTime(float time, float start, float end, WrapMode mode)
        {
            float len = end - start;
            switch (mode)
            {
                case WrapMode.Loop: return start + Mathf.Repeat(time - start, len);
                case WrapMode.PingPong: return start + Mathf.PingPong(time - start, len);
                default: return Mathf.Clamp(time, start, end);
            }
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time;
            if (time < start) time = WrapTime(time, start, end, preWrapMode);
            else if (time > end) time = WrapTime(time, start, end, postWrapMode);
            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[n - 1].value;
            int hi = 1;
            while (m_Keys[hi].time < time) hi++;
            return Interpolate(m_Keys[hi - 1], m_Keys[hi], time);
        }

        static float Interpolate(Keyframe k0, Keyframe k1, float time)
        {
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            float m0 = k0.outTangent, m1 = k1.inTangent;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k0.value;
            bool outW = (k0.weightedMode & WeightedMode.Out) != 0, inW = (k1.weightedMode & WeightedMode.In) != 0;
            if (outW || inW)
            {
                float w0 = outW ? k0.outWeight : 1f / 3f, w1 = inW ? k1.inWeight : 1f / 3f;
                return WeightedBezier(k0, k1, w0, w1, time);
            }
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f, h10 = s3 - 2f * s2 + s, h01 = -2f * s3 + 3f * s2, h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
        }

        // Cubic Bezier whose control handles lie along the tangents at the given fractions of the segment's duration.
        static float WeightedBezier(Keyframe k0, Keyframe k1, float w0, float w1, float time)
        {
            float dt = k1.time - k0.time;
            float x0 = 0f, x1 = Mathf.Clamp01(w0), x2 = 1f - Mathf.Clamp01(w1), x3 = 1f;
            float y0 = k0.value, y1 = k0.value + k0.outTangent * w0 * dt, y2 = k1.value - k1.inTangent * w1 * dt, y3 = k1.value;
            float target = (time - k0.time) / dt;
            float lo = 0f, hiU = 1f, u = target;
            for (int i = 0; i < 40; i++)
            {
                float x = Bezier(x0, x1, x2, x3, u);
                if (MathF.Abs(x - target) < 1e-6f) break;
                if (x < target) lo = u; else hiU = u;
                u = 0.5f * (lo + hiU);
            }
            return Bezier(y0, y1, y2, y3, u);
        }

        static float Bezier(float p0, float p1, float p2, float p3, float u)
        {
            float v = 1f - u;
            return v * v * v * p0 + 3f * v * v * u * p1 + 3f * v * u * u * p2 + u * u * u * p3;
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) =>
            Linear(timeStart, value, timeEnd, value);

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public override bool Equals(object o) => o is AnimationCurve c && Equals(c);
        public bool Equals(AnimationCurve other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (preWrapMode != other.preWrapMode || postWrapMode != other.postWrapMode || m_Keys.Count != other.m_Keys.Count) return false;
            for (int i = 0; i < m_Keys.Count; i++) if (!m_Keys[i].Equals(other.m_Keys[i])) return false;
            return true;
        }
        public override int GetHashCode()
        {
            int h = 17;
            foreach (var k in m_Keys) h = h * 31 + k.time.GetHashCode() * 7 + k.value.GetHashCode();
            return h;
        }
    }
}
