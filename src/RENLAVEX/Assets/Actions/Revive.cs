using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character gets up again.
    /// </summary>
    [Serializable]
    public class Revive : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Revive";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the revival of the character.
        /// </summary>
        /// <param name="arguments">The character that is going to get up.</param>
        public Revive(params string[] arguments) : base(arguments) { }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            List<Action> actions = new List<Action>();
            // Only the Getup animation plays, the same one StandUp uses. Input is not toggled
            // here, and Standing and occupiedPosition are not changed.
            actions.Add(new Using(
                                  new Animate(Arguments[0], Animations.Getup, CharacterAnimation.AnimationExitEvent.OnFinished),Arguments[0]));
            
            return actions;
        }
    }
}
