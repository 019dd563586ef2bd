using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character unpockets an item.
    /// </summary>
    public class Unpocket : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Unpocket";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the unpocket of the item by the character, with events enabled.
        /// </summary>
        /// <param name="args">The character that is going to unpocket the item and the item to be unpocketed.</param>
        [Arguments(typeof(Character), typeof(Item))]
        public Unpocket(params string[] args) : base(args) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            List<Action> actions = new List<Action>();
            // There is no walking and no input toggling. The sound plays only after the Unpocket
            // animation finishes, and then the item moves to the character's "left" slot.
            actions.Add(new Using(new Sequence(
                new Animate(Arguments[0], Animations.Unpocket, CharacterAnimation.AnimationExitEvent.OnFinished),
                new PlaySound(SFX.Sounds.UNPOCKET.ToString(), Arguments[0]),
                new Positioning(Arguments[1],Arguments[0],"left")), Arguments[0],Arguments[1]));

            return actions;
        }
    }
}
