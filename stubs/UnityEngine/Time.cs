// Stand-in for Unity's Time: every frame lasts a fixed 1/60 of a second.
namespace UnityEngine
{
    public static class Time
    {
        public const float deltaTime = 1f / 60f;
    }
}
