// Stand-in for Unity's orthographic Camera on a portrait screen of 1080 x 1920 pixels, (0, 0) at
// the bottom left; rays run along +z from the camera's plane.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal const float Width = 1080;
        internal const float Height = 1920;

        static Camera cached;

        public float orthographicSize = 5;

        /// <summary>
        /// Unity's Camera.main skips disabled cameras; this checks only that the tagged camera is
        /// active.
        /// </summary>
        public static Camera main
        {
            get
            {
                if (cached == null || !cached.gameObject.activeInHierarchy || cached.tag != "MainCamera")
                {
                    cached = System.Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera");
                }
                return cached;
            }
        }

        /// <summary>
        /// The aspect is fixed at 1080/1920, where Unity takes it from the screen.
        /// </summary>
        float HalfWidth => orthographicSize * Width / Height;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * HalfWidth, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2 * HalfWidth) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            return new Vector3(v.x * Width, v.y * Height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / Width, s.y / Height, s.z));
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            return ViewportPointToRay(new Vector3(s.x / Width, s.y / Height, 0));
        }

        public Ray ViewportPointToRay(Vector3 v)
        {
            return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0)));
        }
    }
}
