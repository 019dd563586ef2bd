using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character stands up.
    /// </summary>
    [Serializable]
    public class StandUp : MultiAction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "StandUp";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the stand up of the character, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to stand up.</param>
        [Arguments(typeof(Character))]
        public StandUp(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected override List<Action> GetActions() {

            // The actions are built from the found character's name, not from the raw argument
            // string.
            Character character = Place.Find(Arguments[0]).Character();
            
            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character.name));
            actions.Add(new Using(new Sequence(new Animate(character.name, Animations.Getup, CharacterAnimation.AnimationExitEvent.OnFinished)), character.name));
            actions.Add(new EnableTargetInput(character.name));
            
            return actions;
        }

        /// <summary>
        /// The character stands, and its seat (or bed) is free.
        /// </summary>
        protected override void OnSucceed() {
            // This runs only on success, so a stand-up that fails leaves Standing and
            // occupiedPosition as they were. The character is looked up again here instead of
            // being kept from GetActions.
            Character character = Place.Find(Arguments[0]).Character();
            character.Standing = true;
            // Clearing the occupied position frees the seat or bed for CheckSeat in a later Sit or
            // Sleep.
            character.occupiedPosition = null;
        }
    }
}
