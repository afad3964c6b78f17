// Stand-in for Unity's Mathf: the functions src/ calls.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Mathf, which has many more members, only Infinity, Lerp and Abs exist here.
    /// </summary>
    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Lerp(float a, float b, float t)
        {
            t = t < 0 ? 0 : t > 1 ? 1 : t;
            return a + (b - a) * t;
        }

        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }
    }
}
