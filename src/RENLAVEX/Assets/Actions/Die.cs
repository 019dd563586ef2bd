using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character dies.
    /// </summary>
    [Serializable]
    public class Die : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Die";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the death of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to play the action.</param>
        [Arguments(typeof(Character))]
        public Die(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            var character = Arguments[0];
            // Finding a "Female" child chooses DEATH1; otherwise DEATH2 is played.
            var female = Place.Find(Arguments[0]).transform.Find("Female",true);

            List<Action> actions = new List<Action>();
            // The sound and the Die animation start together. No EnableTargetInput follows, so the
            // character's input stays disabled after this action.
            actions.Add(new Using(new Sequence(
                                  new DisableTargetInput(character),
                                  new Parallel(
                                    new PlaySound(female ? SFX.Sounds.DEATH1.ToString() : SFX.Sounds.DEATH2.ToString(), character),
                                    new Animate(character, Animations.Die, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished))),
                                  character));
            // The obstacle is enabled after Using releases the character, so the body is left in
            // place as an obstacle.
            actions.Add(new EnableObstacle(character));

            return actions;
        }
    }
}
