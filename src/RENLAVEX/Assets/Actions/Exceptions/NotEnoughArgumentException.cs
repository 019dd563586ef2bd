using System;

namespace Renlavex.Actions {
    /// <summary>
    /// Error thrown when an action does not have enough arguments.
    /// </summary>
    public class NotEnoughArgumentException : Exception {
        /// <summary>
        /// Creates a new NotEnoughArgumentException.
        /// </summary>
        /// <param name="action">Action with not enough arguments.</param>
        public NotEnoughArgumentException(string action) : 
            base(string.Format("Not enough action arguments for {0}", action)) { }
    }
}
