// Stand-in for Unity's CreateAssetMenu: editor information only, so it holds nothing.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CreateAssetMenu : System.Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}
