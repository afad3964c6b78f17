// Stand-in for Unity's MeshRenderer: its material is the renderer's own.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        Material own;

        public Material material => own ??= new Material();
    }
}
