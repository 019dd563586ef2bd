using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character sits down on a chair.
    /// </summary>
    [Serializable]
    public class Sit : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Sit";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the sit of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to sit.</param>
        /// <param name="arguments">The chair to be sat on.</param>
        public Sit(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            string character = Arguments[0];
            string chair = Arguments[1];

            List<Action> actions = new List<Action>();
            // Input is off before the walk and is restored only after the animation exits.
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, chair));
            // CheckSeat runs first inside Using, before the character aligns or animates. Using
            // holds the character only, not the chair. The Sit animation exits on
            // OnNoTransitionOrFullyFinished rather than OnFinished.
            actions.Add(new Using(new Sequence(
                                 new CheckSeat(character, chair),
                                 new Align(character, chair),
                                 new Animate(character, Animations.Sit, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)), character));
            actions.Add(new EnableTargetInput(character));
            
            return actions;
        }
    }
}
