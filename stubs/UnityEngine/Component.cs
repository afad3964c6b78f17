// Stand-in for Unity's Component: the GameObject it sits on, and the lookups it forwards there.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        /// <summary>
        /// Unity's gameObject is read-only; this setter lets GameObject.Attach bind the component.
        /// </summary>
        public GameObject gameObject { get => owner; internal set => owner = value; }

        public Transform transform => owner.transform;

        public string tag => owner.tag;

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }
}
