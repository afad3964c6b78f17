using UnityEngine;

public static class Components<T>
{
    /// <summary>
    /// Searches children only while the cached value is null and stores the result through the ref.
    /// </summary>
    public static T SearchComponent(MonoBehaviour obj, ref T var)
    {
        if(var == null)
        {
            var = obj.GetComponentInChildren<T>();  
        }
        return var;
    }

    public static T[] SearchComponents(MonoBehaviour obj, ref T[] var)
    {
        if(var == null)
        {
            var = obj.GetComponentsInChildren<T>();
        }
        return var;
    }
}
