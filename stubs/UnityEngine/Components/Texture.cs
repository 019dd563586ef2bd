// Stand-in for UnityEngine's Texture, Texture2D and RenderTexture (Unity can't be had here): sizes and names, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        /// <summary>Frees the texture's memory on the graphics card; the stand-in holds none.</summary>
        public void Release() { }
    }
}
