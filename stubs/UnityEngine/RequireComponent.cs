// Stand-in for Unity's RequireComponent: AddComponent first adds the component it names.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute
    {
        public System.Type type;

        public RequireComponent(System.Type type)
        {
            this.type = type;
        }
    }
}
