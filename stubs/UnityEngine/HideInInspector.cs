// Stand-in for Unity's HideInInspector: editor information only, so it holds nothing.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
        public HideInInspector()
        {
        }
    }
}
