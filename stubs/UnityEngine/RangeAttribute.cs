// Stand-in for Unity's RangeAttribute: editor information only, so it holds nothing.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
