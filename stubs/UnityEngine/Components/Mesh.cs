// Stand-in for UnityEngine's Mesh (Unity can't be had here): only the names of its blend shapes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private List<string> blendShapeNames = new List<string>();

        public int blendShapeCount { get { return blendShapeNames.Count; } }

        /// <summary>Index of the blend shape of that name, -1 if none.</summary>
        public int GetBlendShapeIndex(string blendShapeName) { return blendShapeNames.IndexOf(blendShapeName); }

        public string GetBlendShapeName(int shapeIndex) { return blendShapeNames[shapeIndex]; }

        /// <summary>Adds a blend shape of that name (a frame of an existing one adds nothing); the deltas may be null, they are not kept.</summary>
        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            if (!blendShapeNames.Contains(shapeName))
            {
                blendShapeNames.Add(shapeName);
            }
        }
    }
}
