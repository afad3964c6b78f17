// Stand-in for Unity's Random: a seeded generator, reset at each scene load so a run repeats.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(1);

        internal static void Reset()
        {
            generator = new System.Random(1);
        }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }
}
