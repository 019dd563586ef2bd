using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character kneels.
    /// </summary>
    [Serializable]
    public class Kneel : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Kneel";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the kneeling of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to kneel.</param>
        public Kneel(params string[] arguments) : base(arguments) { }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            List<Action> actions = new List<Action>();
            // Input is disabled and the obstacle enabled before kneeling, all inside Using. Input
            // returns after Using releases the character. The obstacle is left enabled.
            actions.Add(new Using(new Sequence(
                                  new DisableTargetInput(Arguments[0]),
                                  new EnableObstacle(Arguments[0]),
                                  new Animate(Arguments[0], Animations.Kneel, CharacterAnimation.AnimationExitEvent.OnFinished)
                                  ), Arguments[0]));
            actions.Add(new EnableTargetInput(Arguments[0]));

            return actions;
        }
    }
}
