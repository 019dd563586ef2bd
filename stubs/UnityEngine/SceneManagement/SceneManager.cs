// Stand-in for UnityEngine.SceneManagement (Unity can't be had here): scenes are the builders registered with Host.AddScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads the scenes that the Host knows.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>
        /// At the end of this frame, destroys every root object that is not DontDestroyOnLoad and runs the scene's builder.
        /// An unknown name is logged as an error.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }

        /// <summary>
        /// The scene loaded last.
        /// </summary>
        public static Scene GetActiveScene()
        {
            return new Scene(Host.activeScene);
        }
    }

    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }
}
