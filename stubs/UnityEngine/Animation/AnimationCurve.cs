// Stand-in for the Unity engine (UnityEngine): AnimationCurve, Keyframe and Gradient, evaluated for real
// (Hermite segments between keys; gradient keys blended linearly).
using System;

namespace UnityEngine
{
    /// <summary>
    /// SmoothTangents leaves the tangents unchanged here, whereas Unity's smooths the tangents at
    /// the given key.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
        public int tangentMode;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; tangentMode = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] m_Keys = new Keyframe[0];

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
        }

        public int length { get { return m_Keys.Length; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        /// <summary>
        /// Adds a second key at a time that already has one, whereas Unity's adds nothing then and
        /// returns -1.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            Keyframe[] k = new Keyframe[m_Keys.Length + 1];
            Array.Copy(m_Keys, k, m_Keys.Length);
            k[m_Keys.Length] = key;
            keys = k;
            return Array.IndexOf(m_Keys, key);
        }

        public void MoveKey(int index, Keyframe key) { Keyframe[] k = keys; k[index] = key; keys = k; }

        public void RemoveKey(int index)
        {
            Keyframe[] k = new Keyframe[m_Keys.Length - 1];
            for (int i = 0, j = 0; i < m_Keys.Length; i++) if (i != index) k[j++] = m_Keys[i];
            m_Keys = k;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            // Times outside the keys clamp to the end values and ignore preWrapMode and
            // postWrapMode, whereas in Unity those can loop or ping-pong the curve.
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;
            for (int i = 0; i < m_Keys.Length - 1; i++)
            {
                Keyframe a = m_Keys[i], b = m_Keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
                if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * m1;
            }
            return last.value;
        }

        public void SmoothTangents(int index, float weight) { }

        /// <summary>
        /// When timeStart equals timeEnd this still makes two keys, with a tangent of infinity or
        /// NaN, whereas Unity's returns a curve with one key then.
        /// </summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
        }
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
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                c = colorKeys[0].color;
                for (int i = 0; i < colorKeys.Length; i++)
                {
                    if (time <= colorKeys[i].time)
                    {
                        if (i == 0) { c = colorKeys[0].color; break; }
                        GradientColorKey a = colorKeys[i - 1], b = colorKeys[i];
                        c = Color.Lerp(a.color, b.color, b.time == a.time ? 1f : (time - a.time) / (b.time - a.time));
                        break;
                    }
                    c = colorKeys[i].color;
                }
            }
            float alpha = 1f;
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                alpha = alphaKeys[0].alpha;
                for (int i = 0; i < alphaKeys.Length; i++)
                {
                    if (time <= alphaKeys[i].time)
                    {
                        if (i == 0) { alpha = alphaKeys[0].alpha; break; }
                        GradientAlphaKey a = alphaKeys[i - 1], b = alphaKeys[i];
                        alpha = Mathf.Lerp(a.alpha, b.alpha, b.time == a.time ? 1f : (time - a.time) / (b.time - a.time));
                        break;
                    }
                    alpha = alphaKeys[i].alpha;
                }
            }
            c.a = alpha;
            return c;
        }
    }
}
