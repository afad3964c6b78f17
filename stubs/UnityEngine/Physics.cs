// Stand-in for Unity's Physics: rays along +z against the boxes of active BoxColliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        static IEnumerable<BoxCollider> Hits(Ray ray)
        {
            return Object.FindObjectsOfType<BoxCollider>().Where(c => c.Hit(ray)).OrderBy(c => c.Min.z);
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            // Hits come nearest first along z; Unity leaves the order of RaycastAll results
            // undefined.
            return Hits(ray).Select(c => new RaycastHit { transform = c.transform }).ToArray();
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return Hits(ray).Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Min.z - ray.origin.z <= maxDistance);
        }
    }
}
