// Stand-in for UnityEngine.Random: seedable, deterministic random numbers (seed 0 until InitState).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Max excluded; min returned when max <= min.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? (int)rng.NextInt64(minInclusive, maxExclusive) : minInclusive;

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        // In [0, 1], both ends included.
        public static float value => rng.Next((1 << 24) + 1) / (float)(1 << 24);

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    var p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
