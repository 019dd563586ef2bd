// Stand-in for UnityEngine's Application (Unity can't be had here): Quit ends the Host's loop.
namespace UnityEngine
{
    /// <summary>
    /// The running program.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// Ends the Host's loop at the end of this frame, after OnApplicationQuit.
        /// </summary>
        public static void Quit()
        {
            Host.RequestQuit();
        }
    }
}
