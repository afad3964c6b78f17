// Stand-in for Unity's Renderer: nothing is drawn; `look` in the console player lists what would be.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
