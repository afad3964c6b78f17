// Stand-in for Unity's UI Text: a string, not drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
