// Stand-in for UnityEngine's RenderSettings (Unity can't be had here): the skybox material, kept and not drawn.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Material skybox;
    }
}
