// Stand-in for Unity's KeyCode: the key that src/ reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        LeftAlt
    }
}
