// Stand-in for Unity's BoxCollider: an axis-aligned box, scaled by the object's localScale.
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        Vector3 Scaled(Vector3 v)
        {
            Vector3 s = transform.localScale;
            return new Vector3(v.x * Mathf.Abs(s.x), v.y * Mathf.Abs(s.y), v.z * Mathf.Abs(s.z));
        }

        internal Vector3 Min => transform.position - Scaled(size) * 0.5f;

        internal Vector3 Max => transform.position + Scaled(size) * 0.5f;

        /// <summary>
        /// Unlike Unity's raycast, this ignores rotation and any centre offset.
        /// </summary>
        internal bool Hit(Ray ray)
        {
            Vector3 min = Min;
            Vector3 max = Max;
            return ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.y >= min.y && ray.origin.y <= max.y && max.z >= ray.origin.z;
        }
    }
}
