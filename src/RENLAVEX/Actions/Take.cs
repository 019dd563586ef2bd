using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Controls;
using Renlavex.Entities;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character takes an item from.
    /// </summary>
    public class Take : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Take";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the take of the item by the character, with events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to take the item.</param>
        /// <param name="arguments">The item to be taken.</param>
        /// <param name="arguments">The possible owner of the item.</param>
        [Arguments(typeof(Character), typeof(Item), typeof(Optional<IPosition>))]
        public Take(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {
            
            string character = Arguments[0];
            string item = Arguments[1];
            // The owner is optional. It is null when only the character and item are given.
            string owner = Arguments.Length > 2 ? Arguments[2] : null;

            Character ownerChar = owner == null ? null : Place.Find(owner).Character();

            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            // The character walks to the owner when there is one, otherwise to the item itself.
            actions.Add(new WalkTo(character, owner != null ? Arguments[2] : Arguments[1]));
            
            // With an owner, the character looks at, aligns with and faces that owner. Without
            // one, it looks at and aligns with the item, and there is no Face step. Either way the
            // item ends in the character's "left" slot, and the look direction is then reset. The
            // owner may be null as a held entity.
            actions.Add(new UsingLocal(new Sequence(
                            new Conditional(owner != null, () => new Sequence(new LookAt(character, owner), new Align(character, owner), new Face(character, owner)), () => new Sequence(new LookAt(character, item), new Align(character, item))),
                            new Animate(character, Animations.Take, CharacterAnimation.AnimationExitEvent.OnFinished),
                            new Positioning(item, character, "left"),
                            new LookAt(character)
                            ), character, item, owner));
            actions.Add(new EnableTargetInput(character));

            return actions;
        }

    }
}
