/*
 * Wraps an argument type for Arguments attributes; Get returns the wrapped T.
 */
using System;

namespace Renlavex.Actions {
    internal class Optional<T> : IOptional {
        public Type Get() => typeof(T);
    }
}
