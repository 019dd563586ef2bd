using Renlavex.Actions;
using Renlavex.UI;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renlavex.Api
{
    /// <summary>
    /// The Loading scene's script: reads the configuration, connects the experience manager in its mode
    /// and loads the game scene. A missing or broken configuration, or an unknown mode, ends on the Error scene.
    /// </summary>
    class Loading : MonoBehaviour
    {
        /// <summary>
        /// The name of the game scene.
        /// </summary>
        public const string gameScene = "Game";

        void Start()
        {
            StartCoroutine(Load());
        }

        IEnumerator Load()
        {
            Configuration.AddStatus("Reading the configuration...");
            try
            {
                Configuration.Read();
            }
            catch (Exception e)
            {
                ErrorManager.Error(e.Message);
            }
            Configuration.AddStatus(" done.\n");

            // ActionManager registers itself in its Start; after a Reset it is there already, connected,
            // and the game scene must be there before the experience manager's next command
            if (!FindObjectsOfType<ActionManager>().Any(z => z.Communication != null))
            {
                yield return null;
            }

            Configuration.AddStatus(string.Format("Starting the experience manager ({0})...", Configuration.ExperienceManagerMode));
            ActionManager.StartCommunication(Configuration.ExperienceManagerMode, Configuration.ExperienceManagerExecutable, Configuration.ExperienceManagerArguments);
            Configuration.AddStatus(" done.\n");

            SceneManager.LoadScene(gameScene);
        }
    }
}
