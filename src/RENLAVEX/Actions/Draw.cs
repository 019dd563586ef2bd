using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character draws an item.
    /// </summary>
    public class Draw : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Draw";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the draw of the item by the character, with events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to draw the item and the item to be drawn.</param>
        [Arguments(typeof(Character), typeof(Item))]
        public Draw(string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {

            string character = Arguments[0];
            string item = Arguments[1];
            
            List<Action> actions = new List<Action>();
            // The whole Sequence sits inside Using, but only the character is held, not the item.
            // The sound and the move of the item to the character's "right" run together as the
            // animation's event action. They do not wait for the animation to end.
            actions.Add(new Using(new Sequence(
                                  new DisableTargetInput(character),
                                  new AnimateWithEvent(character, Animations.Draw, new Parallel(new PlaySound(SFX.Sounds.DRAW.ToString(), character), new Positioning(item, character, "right"))),
                                  new EnableTargetInput(character)), character));
            return actions;
        }
    }
}
