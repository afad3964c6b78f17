// Stand-in for Unity's SpriteRenderer.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, it has no flipX, flipY or size.
    /// </summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }
}
