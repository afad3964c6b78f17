// Stand-in for Unity's SerializeField: editor information only, so it holds nothing.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
        public SerializeField()
        {
        }
    }
}
