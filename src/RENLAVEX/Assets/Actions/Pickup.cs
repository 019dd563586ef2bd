using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character picks up an item.
    /// </summary>
    public class Pickup : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Pickup";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 3;

        /// <summary>
        /// Performs the pickup of the item by the character, with events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to pickup the item.</param>
        /// <param name="arguments">The item to be pickup.</param>
        [Arguments(typeof(Character), typeof(Item))]
        public Pickup(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(Arguments[0]));
            // A third argument, when present, is a place to walk to and align with. Without it,
            // the pickup happens where the character stands.
            actions.Add(new Conditional(Arguments.Length > 2, () => new WalkTo(Arguments[0], Arguments[2]), null));
            
            // The item moves to the character's "left" slot as the Pickup animation's event. Using
            // holds the character and the item only.
            actions.Add(new Using(new Sequence(
                                             new Conditional(Arguments.Length > 2, () => new Align(Arguments[0], Arguments[2]), null),
                                             new AnimateWithEvent(Arguments[0], Animations.Pickup, new Positioning(Arguments[1],Arguments[0],"left"))),
                                  Arguments[0], Arguments[1]));
            // Input is off from before any walk until the animation has finished.
            actions.Add(new EnableTargetInput(Arguments[0]));

            return actions;
        }
    }
}
