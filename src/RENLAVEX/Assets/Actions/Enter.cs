using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Entities;
using Renlavex.Controls;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character enters through a portal.
    /// </summary>
    public class Enter : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Enter";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the entering of the character into the place, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that goes into the place, the portal to enter through and optionally whether to fade in.</param>
        [Arguments(typeof(Character), typeof(Portal), typeof(Optional<string>))]
        public Enter(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            string character = Arguments[0];
            // The second argument must carry a Portal component. The character starts at Out and
            // walks through to In.
            var portal = Place.Find(Arguments[1]).GetComponent<Portal>();
            var doorIn = portal.In;
            var doorOut = portal.Out;
            
            List<Action> actions = new List<Action>();
            // The character is placed at doorOut while input is disabled, before the portal opens.
            // Fade-in happens only when the third argument is exactly "true", which is
            // case-sensitive. After closing, the obstacle is disabled and then enabled as the
            // final step.
            actions.Add(new Using(new Sequence(
                                  new Parallel(new DisableTargetInput(character), new Positioning(character, doorOut.name)),
                                  new Open(Arguments[1]),
                                  new Conditional(Arguments.Length > 2 && Arguments[2] == "true", () => new Parallel(new FadeIn(), new WalkThrough(character, doorIn.name)), () => new WalkThrough(character, doorIn.name)),
                                  new Parallel(new Close(Arguments[1]), new DisableObstacle(character), new EnableTargetInput(character)),
                                  new EnableObstacle(character)
                                  ), character, Arguments[1]));
            
            return actions;
        }
    }
}
