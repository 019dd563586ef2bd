// Stand-in for UnityEngine's LayerMask (Unity can't be had here): the layer numbers of the project's own layers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The layer names: the project's (Invisible, FocusLeft, FocusRight), after Unity's built-in ones (0 to 7), which no script names.
    /// </summary>
    public struct LayerMask
    {
        // index = layer
        private static readonly string[] names =
        {
            null, null, null, null, null, null, null, null,
            "Invisible", "FocusLeft", "FocusRight"
        };

        /// <summary>
        /// The layer of that name, or -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }
    }
}
