using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Renlavex.Actions {
    /// <summary>
    /// An action to reset the game and discard changes in the scene.
    /// </summary>
    [Serializable]
    public class Reset : Action {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Reset";

        /// <summary>
        /// The amount of arguments for the action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Builds the game from the beginning.
        /// </summary>
        public Reset() : base() { }

        /// <summary>
        /// See <see cref="Action.OnStart"/>
        /// </summary>
        protected override void OnStart() {
            Succeed();
        }

        /// <summary>
        /// See <see cref="Action.OnSucceed"/>
        /// </summary>
        protected override void OnSucceed() {
            // Actions are stopped and input reset before objects are destroyed, so nothing keeps
            // running on objects that are being torn down.
            ActionManager.Stop();
            Renlavex.Controls.Input.Reset();
            // Only active objects are found. The one named "ActionManager" survives, and Destroy
            // takes effect at the end of the frame.
            foreach (GameObject g in GameObject.FindObjectsOfType<GameObject>()) {
                if (g.name != "ActionManager") {
                    GameObject.Destroy(g);
                }
            }
            SceneManager.LoadScene("Loading");
        }
    }
}
