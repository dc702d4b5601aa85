// Stand-in for UnityEngine's Gradient, GradientColorKey, GradientAlphaKey and GradientMode (keyed colour ramps).
using System;

namespace UnityEngine
{
    public enum GradientMode
    {
        Blend = 0,
        Fixed = 1,
        PerceptualBlend = 2,
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient : IEquatable<Gradient>
    {
        GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Gradient() { }

        public GradientMode mode { get; set; } = GradientMode.Blend;

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])m_ColorKeys.Clone();
            set
            {
                var k = value != null ? (GradientColorKey[])value.Clone() : new GradientColorKey[0];
                Array.Sort(k, (a, b) => a.time.CompareTo(b.time));
                m_ColorKeys = k;
            }
        }
        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])m_AlphaKeys.Clone();
            set
            {
                var k = value != null ? (GradientAlphaKey[])value.Clone() : new GradientAlphaKey[0];
                Array.Sort(k, (a, b) => a.time.CompareTo(b.time));
                m_AlphaKeys = k;
            }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        // Finds the keys around time: i0 == i1 when time is outside the keyed range; f is the blend factor.
        static void Locate(int count, Func<int, float> timeOf, float time, out int i0, out int i1, out float f)
        {
            f = 0f;
            if (time <= timeOf(0)) { i0 = i1 = 0; return; }
            if (time >= timeOf(count - 1)) { i0 = i1 = count - 1; return; }
            i1 = 1;
            while (timeOf(i1) < time) i1++;
            i0 = i1 - 1;
            float span = timeOf(i1) - timeOf(i0);
            f = span > 0f ? (time - timeOf(i0)) / span : 1f;
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (m_ColorKeys.Length > 0)
            {
                Locate(m_ColorKeys.Length, i => m_ColorKeys[i].time, time, out int i0, out int i1, out float f);
                Color c0 = m_ColorKeys[i0].color, c1 = m_ColorKeys[i1].color;
                if (mode == GradientMode.Fixed) c = f > 0f ? c1 : c0;
                else if (mode == GradientMode.PerceptualBlend) c = OklabLerp(c0, c1, f);
                else c = Color.LerpUnclamped(c0, c1, f);
            }
            float alpha = 1f;
            if (m_AlphaKeys.Length > 0)
            {
                Locate(m_AlphaKeys.Length, i => m_AlphaKeys[i].time, time, out int i0, out int i1, out float f);
                float a0 = m_AlphaKeys[i0].alpha, a1 = m_AlphaKeys[i1].alpha;
                alpha = mode == GradientMode.Fixed ? (f > 0f ? a1 : a0) : a0 + (a1 - a0) * f;
            }
            c.a = alpha;
            return c;
        }

        static Vector3 ToOklab(Color c)
        {
            float r = Mathf.GammaToLinearSpace(c.r), g = Mathf.GammaToLinearSpace(c.g), b = Mathf.GammaToLinearSpace(c.b);
            float l = MathF.Cbrt(0.4122214708f * r + 0.5363325363f * g + 0.0514459929f * b);
            float m = MathF.Cbrt(0.2119034982f * r + 0.6806995451f * g + 0.1073969566f * b);
            float s = MathF.Cbrt(0.0883024619f * r + 0.2817188376f * g + 0.6299787005f * b);
            return new Vector3(
                0.2104542553f * l + 0.7936177850f * m - 0.0040720468f * s,
                1.9779984951f * l - 2.4285922050f * m + 0.4505937099f * s,
                0.0259040371f * l + 0.7827717662f * m - 0.8086757660f * s);
        }

        static Color FromOklab(Vector3 lab)
        {
            float l = lab.x + 0.3963377774f * lab.y + 0.2158037573f * lab.z;
            float m = lab.x - 0.1055613458f * lab.y - 0.0638541728f * lab.z;
            float s = lab.x - 0.0894841775f * lab.y - 1.2914855480f * lab.z;
            l = l * l * l; m = m * m * m; s = s * s * s;
            float r = 4.0767416621f * l - 3.3077115913f * m + 0.2309699292f * s;
            float g = -1.2684380046f * l + 2.6097574011f * m - 0.3413193965f * s;
            float b = -0.0044186276f * l - 0.7034186147f * m + 1.7076147010f * s;
            return new Color(Mathf.LinearToGammaSpace(r), Mathf.LinearToGammaSpace(g), Mathf.LinearToGammaSpace(b), 1f);
        }

        static Color OklabLerp(Color c0, Color c1, float f)
        {
            if (f <= 0f) return c0;
            if (f >= 1f) return c1;
            return FromOklab(Vector3.LerpUnclamped(ToOklab(c0), ToOklab(c1), f));
        }

        public override bool Equals(object o) => o is Gradient g && Equals(g);
        public bool Equals(Gradient other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (mode != other.mode || m_ColorKeys.Length != other.m_ColorKeys.Length || m_AlphaKeys.Length != other.m_AlphaKeys.Length) return false;
            for (int i = 0; i < m_ColorKeys.Length; i++)
                if (!m_ColorKeys[i].color.Equals(other.m_ColorKeys[i].color) || m_ColorKeys[i].time != other.m_ColorKeys[i].time) return false;
            for (int i = 0; i < m_AlphaKeys.Length; i++)
                if (m_AlphaKeys[i].alpha != other.m_AlphaKeys[i].alpha || m_AlphaKeys[i].time != other.m_AlphaKeys[i].time) return false;
            return true;
        }
        public override int GetHashCode() => m_ColorKeys.Length * 31 + m_AlphaKeys.Length * 7 + (int)mode;
    }
}
