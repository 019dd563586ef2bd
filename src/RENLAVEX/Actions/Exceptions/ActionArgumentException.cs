using System;

namespace Renlavex.Actions {
    /// <summary>
    /// Error thrown when an argument of an action is not valid.
    /// </summary>
    public class ActionArgumentException : Exception {

        /// <summary>
        /// The action with the argument.
        /// </summary>
        public readonly Action action;

        /// <summary>
        /// Creates a new ActionArgumentException.
        /// </summary>
        /// <param name="action">The action with the argument.</param>
        /// <param name="message">What is wrong.</param>
        /// <param name="argument">The argument that is not valid.</param>
        public ActionArgumentException(Action action, string message, string argument = null) : base(message) {
            this.action = action;
        }
    }
}
