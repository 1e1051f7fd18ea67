// Stand-in for the Unity engine (UnityEngine): Random, computed for real (seedable).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>
        /// A given seed yields a different sequence here than in Unity, because this stub draws
        /// from System.Random rather than Unity's own generator.
        /// </summary>
        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        public static int seed { set { InitState(value); } }

        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }

        public static int Range(int min, int max) { if (max <= min) return min; return s_Random.Next(min, max); }

        public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)System.Math.Pow(value, 1.0 / 3.0); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = value * Mathf.PI * 2f, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), a = value * Mathf.PI * 2f, r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
            }
        }

        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }
}
