using System;
using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Actions {

    /// <summary>
    /// An action where two actions are performed sequentially.
    /// </summary>
    public class Sequence : MultiAction {

        /// <summary>
        /// List of actions.
        /// </summary>
        private List<Action> actions;

        /// <summary>
        /// Name of the action.
        /// </summary>
        public override string Name => "Sequence";

        /// <summary>
        /// Amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;
        
        /// <summary>
        /// Performs first action A and then action B.
        /// </summary>
        /// <param name="actions">The actions to execute.</param>
        public Sequence(params Action[] actions) : base(actions.Where(z => z != null).Select(z => z.ToString()).ToArray()) {
            // The list keeps every entry, null ones included, in the caller's order. Only the base
            // argument strings skip nulls, because they are built from ToString().
            this.actions = actions.ToList();
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The inner actions.</returns>
        protected override List<Action> GetActions() {
            // The stored list is returned as it is, so the inner actions run in construction
            // order.
            return actions;
        }
    }
}
