using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Controls;
using Renlavex.Entities;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character gives an item to another character.
    /// </summary>
    [Serializable]
    public class Give : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Give";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 3;

        /// <summary>
        /// Performs the giving of the item by the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to give the item, the item to be given and the character to give the item to.</param>
        public Give(params string[] arguments) : base(arguments) {
            // Giver and receiver are compared as strings when the action is built. The item
            // argument plays no part in this check.
            if (arguments[0].Equals(arguments[2])) {
                throw new ActionArgumentException(this, "Target must not be the same entity");
            }
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {

            string self = Arguments[0];
            string item = Arguments[1];
            string target = Arguments[2];
            
            List<Action> actions = new List<Action>();
            // Both characters lose input before the giver walks. They get it back only after the
            // exchange, receiver first.
            actions.Add(new DisableTargetInput(self));
            actions.Add(new DisableTargetInput(target));
            actions.Add(new WalkTo(self, target));
            
            // Both look at each other, the receiver turns to the giver, and the giver aligns and
            // then faces. The item sits in the giver's "left" slot before the Give and Take
            // animations run together. It moves to the receiver's "left" slot only after both
            // finish. UsingLocal holds both characters, not the item.
            actions.Add(new UsingLocal(new Sequence(
                                        new LookAt(target, self), new LookAt(self, target),
                                        new Face(target, self), new Align(self, target), new Face(self, target),
                                        new Positioning(item, self, "left"),
                                        new Parallel(
                                                     new Animate(self, Animations.Give, CharacterAnimation.AnimationExitEvent.OnFinished),
                                                     new Animate(target, Animations.Take, CharacterAnimation.AnimationExitEvent.OnFinished)),
                                        new Positioning(item, target, "left"), 
                                        new LookAt(target), new LookAt(self)
                                        ), target, self));
            actions.Add(new EnableTargetInput(target));
            actions.Add(new EnableTargetInput(self));
            
            return actions;
        }

    }
}
