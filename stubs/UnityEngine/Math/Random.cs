// Stands in for UnityEngine.Random: seedable random numbers with Unity's range rules.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random source = new System.Random();

        /// <summary>Restarts the sequence from a seed, so a run can be repeated (the host's --seed).</summary>
        public static void InitState(int seed) => source = new System.Random(seed);

        /// <summary>A float from 0 to 1, both included.</summary>
        public static float value => (float)(source.Next(0, 16777217) / 16777216.0);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int from min included to max excluded; min when they are equal; (max, min] when min is larger.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return min + (int)(source.NextDouble() * ((long)max - min));
            if (min > max) return min - (int)(source.NextDouble() * ((long)min - max));
            return min;
        }
    }
}
