using System;
using System.Collections.Generic;
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {
    /// <summary>
    /// A multiaction where two characters dance together, one after the other, or in parallel.
    /// </summary>
    [Serializable]
    public class DanceTogether : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "DanceTogether";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the DanceTogether of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The NPCs that are going to dance.</param>
        [Arguments(typeof(Character), typeof(Character))]
        public DanceTogether(params string[] arguments) : base(arguments) {
            // Names are compared as plain strings when the action is built, so a character cannot
            // dance with itself. Names that differ only in letter case pass this check.
            if (arguments[0].Equals(arguments[1])) {
                throw new ActionArgumentException(this, "Target must not be the same entity");
            }
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {

            // Each dancer's transform is searched for a "Female" child. The result picks FDance or
            // MDance for that dancer in the Conditional below.
            Transform firstFemale = Place.Find(Arguments[0]).transform.Find("Female",true);
            Transform secondFemale = Place.Find(Arguments[1]).transform.Find("Female",true);
            List<Action> actions = new List<Action>();
            // Both dancers lose input and have their obstacles disabled before they move, so
            // neither obstacle is active while they walk toward each other.
            actions.Add(new Parallel(new DisableTargetInput(Arguments[0]), new DisableTargetInput(Arguments[1]), new DisableObstacle(Arguments[0]), new DisableObstacle(Arguments[1])));
            actions.Add(new Parallel(new WalkTo(Arguments[0], Arguments[1]), new WalkTo(Arguments[1], Arguments[0])));

            // UsingLocal holds both dancers for the whole inner sequence. Obstacles come back only
            // at its end, after the dance finishes and both look directions are reset.
            actions.Add(new UsingLocal(new Sequence(
                new Parallel(new LookAt(Arguments[0], Arguments[1]), new LookAt(Arguments[1], Arguments[0])),
                new Parallel(new Conditional(firstFemale, () => new Animate(Arguments[0], Animations.FDance, CharacterAnimation.AnimationExitEvent.OnFinished), () => new Animate(Arguments[0], Animations.MDance, CharacterAnimation.AnimationExitEvent.OnFinished)), new Conditional(secondFemale, () => new Animate(Arguments[1], Animations.FDance, CharacterAnimation.AnimationExitEvent.OnFinished), () => new Animate(Arguments[1], Animations.MDance, CharacterAnimation.AnimationExitEvent.OnFinished))),
                new LookAt(Arguments[0]), new LookAt(Arguments[1]), new EnableTargetInput(Arguments[0]), new EnableTargetInput(Arguments[1]),
                new EnableObstacle(Arguments[0]), new EnableObstacle(Arguments[1]))
                ,Arguments[0],Arguments[1]));
            return actions;
        }
    }
}
