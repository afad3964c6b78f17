// Stand-in for Unity's UI Image: a sprite and a colour, not drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
