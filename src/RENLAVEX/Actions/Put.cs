using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Controls;
using Renlavex.Entities;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character puts an item to another character or item.
    /// </summary>
    public class Put : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Put";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the putting of the item by the character, with events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to put the item, the item to be put and optionally the character or item to put it to.</param>
        [Arguments(typeof(Character), typeof(Item), typeof(Optional<IPosition>))]
        public Put(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            List<Action> actions = new List<Action>();
            string character = Arguments[0];
            string item = Arguments[1];
            // The optional third argument is the destination. It stays null when only two
            // arguments are given.
            string target = null;
            if (Arguments.Length > 2) target = Arguments[2];


            // Input is disabled outside Using, so it stays off through the walk as well as the
            // handover.
            actions.Add(new DisableTargetInput(character));
            // The null else branch means the character does not walk when there is no target.
            actions.Add(new Conditional(target != null, () => new WalkTo(character, target), null));
            // With no target, Positioning receives null as its destination and Using receives null
            // as its third held entity.
            actions.Add(new Using(new Sequence(
                                  new Conditional(target != null, () => new Sequence(new Align(character, target), new LookAt(character, target)), null), 
                                               new Animate(character, Animations.Give, CharacterAnimation.AnimationExitEvent.OnFinished),
                                               new Positioning(item, target, "left"),
                                               new LookAt(character)
                                  ), character, item, target));
            
            actions.Add(new EnableTargetInput(character));

            return actions;
        }
        
    }
}
