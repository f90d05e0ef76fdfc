// Stand-in for the Unity engine (UnityEngine.Events.UnityEvent, UnityEvent<T0>, UnityAction): listener lists
// invoked in the order they were added. Instantiate rebinds listeners whose target is in the copied tree.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// Listeners added with AddListener are copied too, unlike Unity's Instantiate, which
        /// copies only the persistent listeners set in the editor.
        /// </summary>
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in listeners)
                copy.listeners.Add(d.Target is Object o && map.TryGetValue(o, out var c) ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : d);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction d in listeners.ToArray()) d();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> d in listeners.ToArray()) d(arg0);
        }
    }
}
