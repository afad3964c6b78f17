// Stand-in for Unity's Ray: every ray here runs along +z, so only its origin is kept.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }
    }
}
