using System;
using System.Collections.Generic;
using Renlavex.Extensions;
using Renlavex.Entities;
using Renlavex.Controls;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A multiaction where a character walks to a furniture and opens it.
    /// </summary>
    [Serializable]
    public class OpenFurniture : MultiAction {

        /// <summary>
        /// Name of the action.
        /// </summary>
        public override string Name => "OpenFurniture";

        /// <summary>
        /// Amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Performs the opening of the furniture, without events enabled.
        /// </summary>
        /// <param name="arguments">The character that is going to open the furniture and the furniture to open.</param>
        [Arguments(typeof(Character), typeof(Furniture))]
        public OpenFurniture(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>Actions that desribe this actions.</returns>
        protected override List<Action> GetActions() {
            string character = Arguments[0];
            string furnitureName = Arguments[1];
            
            // The furniture is looked up when the actions are built, so its flags are read then
            // and not when the steps run.
            GameObject furnitureObject = Place.Find(furnitureName);
            Furniture furniture = furnitureObject.Furniture();
            
            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            // Input is disabled before the walk and restored after opening.
            actions.Add(new WalkTo(character, furnitureName));
            // The obstacle is enabled only after the walk. The character aligns only when the
            // furniture has an animation. When an agent is required, the character's animation and
            // Open run in parallel; otherwise only Open runs.
            actions.Add(new Using(new Sequence(new EnableObstacle(character), 
                                               new Conditional(furniture.HasAnimation, () => new Align(character, furnitureName), null),
                                               new Conditional(furniture.RequiresAgentToOpen, () => new Parallel(new Animate(character, furniture.agentOpenAnimation, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished), new Open(furnitureName)), () => new Open(furnitureName))), character, furnitureName));
            actions.Add(new EnableTargetInput(character));
            
            return actions;
        }
    }
}
