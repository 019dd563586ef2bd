/*
 * Turns main-menu button presses into "input Selected …" lines for the action system and tracks
 * whether a game has begun, which switches the start button to Resume.
 */
using Renlavex.Actions;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class MainMenu : MonoBehaviour
    {

        [SerializeField]
        private Text title;

        [SerializeField]
        private Text resume;

        internal bool gameStarted;

        public void OnStart()
        {
            // Before UpdateMenu runs this sends "input Selected Start", after it "input Selected
            // Resume".
            ActionManager.WriteLine("input Selected " + (gameStarted ? "Resume" : "Start"));
        }

        public void OnCredits()
        {
            ActionManager.WriteLine("input Selected Credits");
        }

        internal string GetTitle()
        {
            // Read every frame by Credits to keep its title matching.
            return title.text;
        }

        public void OnQuit()
        {
            ActionManager.WriteLine("input Selected Quit");
        }

        internal void SetTitle(string target)
        {
            title.text = target;
        }

        internal void UpdateMenu()
        {
            gameStarted = true;
            resume.text = "Resume";
        }
    }
}
