using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// Objects that one action at a time uses (the fade screen, a speaker of the dialog): the others wait their turn.
    /// </summary>
    public static class Lockable
    {
        /// <summary>
        /// For each locked object, the callbacks of the actions waiting for it, in order.
        /// </summary>
        private static readonly Dictionary<GameObject, Queue<System.Action>> waiting = new Dictionary<GameObject, Queue<System.Action>>();

        /// <summary>
        /// Locks the object: now when it is free, else when those before have unlocked it.
        /// </summary>
        /// <param name="gameObject">The object.</param>
        /// <param name="onUnlocked">Called when the object is the caller's.</param>
        public static void Lock(GameObject gameObject, System.Action onUnlocked)
        {
            if (waiting.TryGetValue(gameObject, out Queue<System.Action> queue))
            {
                queue.Enqueue(onUnlocked);
            }
            else
            {
                waiting.Add(gameObject, new Queue<System.Action>());
                onUnlocked();
            }
        }

        /// <summary>
        /// Unlocks the object: it is the next waiting action's, else free.
        /// </summary>
        /// <param name="gameObject">The object.</param>
        public static void Unlock(GameObject gameObject)
        {
            if (waiting.TryGetValue(gameObject, out Queue<System.Action> queue))
            {
                if (queue.Count > 0)
                {
                    queue.Dequeue()();
                }
                else
                {
                    waiting.Remove(gameObject);
                }
            }
        }
    }
}
