using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character drink, with any animation.
    /// </summary>
    [Serializable]
    public class Drink : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Drink";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the drink of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to drink.</param>
        public Drink(string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            string character = Arguments[0];

            List<Action> actions = new List<Action>();
            // The input toggle happens inside Using, so the character is held from disable to
            // enable. There is no walk. The animation exits on OnNoTransitionOrFullyFinished.
            actions.Add(new Using(new Sequence(
                                  new DisableTargetInput(character),
                                  new Animate(character, Animations.Drink, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                                  new EnableTargetInput(character)), character));
            return actions;
        }
    }
}
