// Stand-in for Unity's BoxCollider2D: its bounds, scaled by the object's localScale.
namespace UnityEngine
{
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds { extents = new Vector3(size.x * Mathf.Abs(s.x) / 2, size.y * Mathf.Abs(s.y) / 2, 0) };
            }
        }
    }
}
