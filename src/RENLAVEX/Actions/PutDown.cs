using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Controls;
using Renlavex.Entities;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character put downs an item.
    /// </summary>
    public class PutDown : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "PutDown";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the put down of the item by the character, with events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to put down the item and the item to be put down.</param>
        [Arguments(typeof(Character), typeof(Item))]
        public PutDown(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            List<Action> actions = new List<Action>();
            // ArgumentCount is 2, but a third argument, when present, is a place to walk to and
            // align with first.
            actions.Add(new DisableTargetInput(Arguments[0]));
            actions.Add(new Conditional(Arguments.Length > 2, () => new WalkTo(Arguments[0], Arguments[2]), null));
            
            // The item is placed with no target while the PutDown animation plays its event. Using
            // holds the character and the item, not the optional third argument.
            actions.Add(new Using(new Sequence(
                                  new Conditional(Arguments.Length > 2, () => new Align(Arguments[0], Arguments[2]), null),
                                            new AnimateWithEvent(Arguments[0], Animations.PutDown, new Positioning(Arguments[1]))),
                                  Arguments[0], Arguments[1]));
            actions.Add(new EnableTargetInput(Arguments[0]));

            return actions;
        }
    }
}
