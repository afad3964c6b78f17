// Stand-in for Unity's Input: the console player sets the touches, mouse and keys of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static Vector3 mouse;
        internal static bool mouseDown;
        internal static bool mouseHeld;
        internal static bool mouseUp;
        internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        internal static void Clear()
        {
            touches.Clear();
            mouseDown = mouseHeld = mouseUp = false;
            keysHeld.Clear();
            keysDown.Clear();
        }

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static Vector3 mousePosition => mouse;

        /// <summary>
        /// Only the left button (0) is tracked and any other button reads false, while Unity
        /// reports buttons 1 and 2 too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }
}
