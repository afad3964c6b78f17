// Stand-in for Unity's Rigidbody: src/ moves its knives itself, so it holds nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
