// Stand-in for Unity's UnityEventBase: the listeners of an event. When Instantiate copies an
// object, a listener whose target lies inside the copied hierarchy is re-targeted to the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        internal UnityEventBase CopyFor(Dictionary<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate call in calls)
            {
                copy.calls.Add(call.Target != null && map.TryGetValue(call.Target, out object target) ? Delegate.CreateDelegate(call.GetType(), target, call.Method) : call);
            }
            return copy;
        }
    }
}
