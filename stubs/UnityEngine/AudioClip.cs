// Stand-in for Unity's AudioClip: a name and a length in seconds, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }
}
