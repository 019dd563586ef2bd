using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renlavex.Example
{
    /// <summary>
    /// Starts the game: registers the scenes and prefabs, loads the Loading scene and runs frames until the game quits.
    /// Run it from the folder that holds config.json.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            World.Register();
            SceneManager.LoadScene("Loading");
            Host.Run();
        }
    }
}
