// Stand-in for UnityEngine.Events' UnityEvent and UnityAction (Unity can't be had here): listeners added at run time, called by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners are run-time only, as in Unity: Instantiate doesn't copy them.</summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners;

        public void AddListener(UnityAction call)
        {
            if (listeners == null)
            {
                listeners = new List<UnityAction>();
            }
            listeners.Add(call);
        }

        public void Invoke()
        {
            if (listeners != null)
            {
                foreach (UnityAction call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }

    /// <summary>Listeners are run-time only, as in Unity: Instantiate doesn't copy them.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            if (listeners == null)
            {
                listeners = new List<UnityAction<T0>>();
            }
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (listeners != null)
            {
                foreach (UnityAction<T0> call in listeners.ToArray())
                {
                    call(arg0);
                }
            }
        }
    }
}
