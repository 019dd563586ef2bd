using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Actions {

    /// <summary>
    /// The entities that actions hold (see <see cref="Using"/>): another action may not use them meanwhile.
    /// </summary>
    public static class Locks {

        /// <summary>
        /// The names that each holding step holds.
        /// </summary>
        private static readonly Dictionary<Action, string[]> held = new Dictionary<Action, string[]>();

        /// <summary>
        /// Whether the entity is held by an action other than this root's.
        /// </summary>
        /// <param name="name">The name of the entity.</param>
        /// <param name="root">The root of the action that asks.</param>
        /// <returns>True when another action holds it.</returns>
        public static bool IsLocked(string name, Action root) {
            return held.Any(z => z.Key.root != root && z.Value.Contains(name));
        }

        /// <summary>
        /// Holds the entities for the step (and its root).
        /// </summary>
        internal static void Lock(Action holder, string[] names) {
            held[holder] = names;
        }

        /// <summary>
        /// Lets go of the entities that the step holds.
        /// </summary>
        internal static void Unlock(Action holder) {
            held.Remove(holder);
        }
    }
}
