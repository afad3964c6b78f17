/*
 * Looks up a component on an object or its children only when the caller's cache is null, storing
 * the result through the ref so later calls reuse it.
 */
using UnityEngine;

public static class Components<T>
{
    public static T SearchComponent(MonoBehaviour obj, ref T cached)
    {
        if(cached == null)
        {
            cached = obj.GetComponentInChildren<T>();  
        }
        return cached;
    }

    public static T[] SearchComponents(MonoBehaviour obj, ref T[] cached)
    {
        if(cached == null)
        {
            // An empty array is not null, so a search that found nothing is not repeated.
            cached = obj.GetComponentsInChildren<T>();
        }
        return cached;
    }
}
