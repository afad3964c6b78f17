// Stand-in for Unity's MonoBehaviour: Awake, Start, Update and OnApplicationQuit are called by
// name from Runtime; Invoke calls a method by name after a delay.
using System;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time)
        {
            Runtime.invokes.Add((this, methodName, Runtime.time + time));
        }
    }
}
