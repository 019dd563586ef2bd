using System;
using UnityEngine;

namespace Renlavex.Actions {
    /// <summary>
    /// An action to quit the game.
    /// </summary>
    [Serializable]
    public class Quit : Action {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Quit";

        /// <summary>
        /// The amount of arguments for the action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Closes the game for quit.
        /// </summary>
        public Quit() : base() { }
        
        /// <summary>
        /// See <see cref="Action.OnStart"/>
        /// </summary>
        protected override void OnStart() {
            // This succeeds at once, so the quit itself happens in OnSucceed.
            Succeed();
        }

        /// <summary>
        /// See <see cref="Action.OnSucceed"/>
        /// </summary>
        protected override void OnSucceed() {
            // Unity ignores Application.Quit inside the editor.
            Application.Quit();
        }
    }
}
