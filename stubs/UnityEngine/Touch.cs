// Stand-in for Unity's Touch: a finger's position in screen pixels and its phase.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }
}
