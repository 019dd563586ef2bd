// Stand-in for UnityEngine's LayerMask (Unity can't be had here): Unity's built-in layers and the project's own.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A set of layers as bits; the layer names are Unity's built-in ones and the project's (Invisible, FocusLeft, FocusRight).
    /// </summary>
    public struct LayerMask
    {
        // index = layer
        private static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Invisible", "FocusLeft", "FocusRight"
        };

        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        /// <summary>
        /// The layer of that name, or -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
