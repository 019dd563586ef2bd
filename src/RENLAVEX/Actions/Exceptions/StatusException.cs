using System;

namespace Renlavex.Actions {
    /// <summary>
    /// The error that is thrown for unsuccessful outcomes of an action.
    /// </summary>
    class StatusException : Exception {
        /// <summary>
        /// Creates a new StatusException with the specified message.
        /// </summary>
        /// <param name="msg">The error message.</param>
        public StatusException(string msg) : base(msg) { }
    }
}
