using System;

namespace Renlavex.Actions {

    /// <summary>
    /// Declares the types of an action's arguments, on its constructor: an argument of an entity type must name
    /// such an entity, and the arguments of type <see cref="Optional{T}"/> may be left out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class ArgumentsAttribute : Attribute {

        /// <summary>
        /// The types of the arguments, in order.
        /// </summary>
        public Type[] Types { get; }

        /// <summary>
        /// Declares the types of the arguments.
        /// </summary>
        /// <param name="types">The types, in order.</param>
        public ArgumentsAttribute(params Type[] types) {
            Types = types;
        }
    }
}
