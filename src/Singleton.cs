/*
 * Lazily resolves the one scene instance of T. A single found object is reused, while zero or
 * several found objects are all destroyed and replaced by a new object named after the type.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where  T : MonoBehaviour
{
    static T m_Instance;

    public static T instance
    {
        get
        {
            // T is constrained to MonoBehaviour, so this uses Unity's null check, and a destroyed
            // instance triggers a fresh lookup.
            if(m_Instance == null)
            {
                var objs = FindObjectsOfType<T>();
                if(objs.Length == 1)
                {
                    m_Instance = objs[0];
                }
                else
                {
                    foreach(var item in objs)
                    {
                        Destroy(item.gameObject);
                    }
                    var go = new GameObject();
                    go.name = typeof(T).Name;
                    m_Instance = go.AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }
}
