// Stand-in for Unity's Sprite: art is a blank placeholder that only has a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
