using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character sleep in a bed.
    /// </summary>
    [Serializable]
    public class Sleep : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Sleep";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the sleep of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to sleep.</param>
        /// <param name="arguments">The bed to be slept on.</param>
        public Sleep(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            string character = Arguments[0];
            // Here chair holds the bed argument. The same CheckSeat and Align steps as Sit are
            // used.
            string chair = Arguments[1];

            List<Action> actions = new List<Action>();
            // Input is off from before the walk until the animation has exited.
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, chair));
            // Lying exits on OnFinished, unlike Sit. Using holds the character only, not the bed.
            actions.Add(new Using(new Sequence(
                                  new CheckSeat(character, chair),
                                  new Align(character, chair),
                                  new Animate(character, Animations.Lying, CharacterAnimation.AnimationExitEvent.OnFinished)), character));
            actions.Add(new EnableTargetInput(character));
            
            return actions;
        }
    }
}
