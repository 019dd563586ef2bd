// Stand-in for UnityEngine's Screen (Unity can't be had here): a fixed 1920x1080 screen.
namespace UnityEngine
{
    /// <summary>
    /// The screen's size in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width => 1920;

        public static int height => 1080;
    }
}
