// Stand-in for UnityEngine's Renderer, MeshRenderer and SkinnedMeshRenderer (Unity can't be had here): materials and blend shape weights; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] sharedMaterialArray = new Material[0];
        [NonSerialized] private bool instanced;

        /// <summary>The first material, as shared with other renderers.</summary>
        public Material sharedMaterial
        {
            get { return sharedMaterialArray.Length > 0 ? sharedMaterialArray[0] : null; }
            set
            {
                Material[] materials = sharedMaterialArray.Length > 0 ? (Material[])sharedMaterialArray.Clone() : new Material[1];
                materials[0] = value;
                sharedMaterialArray = materials;
            }
        }

        /// <summary>The first material; the first get gives this renderer its own copies of its materials; set uses the material as it is.</summary>
        public Material material
        {
            get
            {
                InstanceMaterials();
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                instanced = true;
            }
        }

        /// <summary>This renderer's own copies of its materials (made on the first get).</summary>
        public Material[] materials
        {
            get
            {
                InstanceMaterials();
                return (Material[])sharedMaterialArray.Clone();
            }
        }

        private void InstanceMaterials()
        {
            if (!instanced)
            {
                instanced = true;
                sharedMaterialArray = sharedMaterialArray.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;

        private float[] blendShapeWeights = new float[0];

        public void SetBlendShapeWeight(int index, float value)
        {
            if (index >= blendShapeWeights.Length)
            {
                Array.Resize(ref blendShapeWeights, index + 1);
            }
            blendShapeWeights[index] = value;
        }

        /// <summary>The weight last set for that blend shape, 0 if none.</summary>
        public float GetBlendShapeWeight(int index)
        {
            return index < blendShapeWeights.Length ? blendShapeWeights[index] : 0f;
        }
    }
}
