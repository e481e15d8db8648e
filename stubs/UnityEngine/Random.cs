// Part of the Unity engine stand-in: UnityEngine.Random, a seeded (deterministic) random source.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Fixed seed 0 repeats each run's sequence; Unity seeds itself arbitrarily at startup.
        /// </summary>
        static System.Random rng = new System.Random(0);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) =>
            min == max ? min : min < max ? min + rng.Next(max - min) : min - rng.Next(min - max);

        public static Vector2 insideUnitCircle
        {
            get { float a = value * 2f * Mathf.PI, r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
    }
}
