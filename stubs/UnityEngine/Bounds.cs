// Stand-in for Unity's Bounds: only the extents that src/ reads.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 extents;
    }
}
