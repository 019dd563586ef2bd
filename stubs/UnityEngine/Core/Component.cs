// Stand-in for UnityEngine's Component (Unity can't be had here): what is attached to a game object, and the lifetime state that the Host keeps for it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectValue;

        // lifetime (see Host): OnValidate done, waiting for the end of a builder, Awake done, Start done, enabled and active now, being destroyed
        [NonSerialized] internal bool validated;
        [NonSerialized] internal bool pending;
        [NonSerialized] internal bool awake;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool live;
        [NonSerialized] internal bool dying;

        public GameObject gameObject => gameObjectValue;

        public Transform transform => gameObjectValue.transform;

        internal override Object NameHolder => gameObjectValue;

        /// <summary>
        /// Called by the Host once per frame, after Update and the coroutines, while the object is active (and a Behaviour enabled).
        /// </summary>
        internal virtual void EngineUpdate()
        {
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObjectValue.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObjectValue.GetComponentInParent<T>();
        }
    }
}
