// Stand-in for UnityEngine's Material and Shader (Unity can't be had here): a shader name and a color; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>A copy of source (name, shader, color).</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
        }

        /// <summary>Nothing is drawn, so shader properties are not kept.</summary>
        public void SetVector(string name, Vector4 value) { }

        /// <summary>Nothing is drawn, so shader properties are not kept.</summary>
        public void SetFloat(string name, float value) { }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        private Shader() { }

        /// <summary>The shader of that name (one per name; any name exists).</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }
}
