using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Entities;
using Renlavex.Controls;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character leaves the place through a portal.
    /// </summary>
    public class Exit : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Exit";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the exiting of the character from the place, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that leaves the place.</param>
        /// <param name="arguments">The place that character leaves.</param>
        [Arguments(typeof(Character), typeof(Portal), typeof(Optional<string>))]
        public Exit(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            // The second argument must carry a Portal component. The portal's own name is used as
            // the walk and open target.
            var portal = Place.Find(Arguments[1]).GetComponent<Portal>();
            string character = Arguments[0];
            string exit = portal.name;
            var doorOut = portal.Out;

            List<Action> actions = new List<Action>();
            // Input is off from before the walk until after the portal closes.
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, exit));
            // FadeOut runs only when the third argument is exactly "true"; otherwise the character
            // walks through to doorOut without fading. Using holds the character and the portal.
            actions.Add(new Using(new Sequence(
                                  new OpenFurniture(character, exit),
                                  new Conditional(Arguments.Length < 2 || (Arguments.Length > 2 && Arguments[2] == "true"), () => new SucceedOn(new FadeOut(), new WalkThrough(character, doorOut.name)), () => new WalkThrough(character, doorOut.name)),
                                  new Close(exit)
                                  ), character, exit));
            actions.Add(new EnableTargetInput(character));
            
            return actions;
        }
    }
}
