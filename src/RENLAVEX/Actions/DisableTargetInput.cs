using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that disables the input that targets an entity (its Interactable): the player can no longer click it or open its menu.
    /// </summary>
    public class DisableTargetInput : Subaction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "DisableTargetInput";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Disables the input that targets the entity.
        /// </summary>
        /// <param name="entity">The name of the entity.</param>
        public DisableTargetInput(string entity) : base(entity) {
        }

        /// <summary>
        /// See <see cref="Action.OnStart"/>
        /// </summary>
        protected override void OnStart() {
            GameObject entity = Place.Find(Arguments[0]);
            if (!entity) {
                Fail(string.Format("The specified entity '{0}' does not exist", Arguments[0]));
                return;
            }

            Interactable interactable = entity.Interactable();
            if (interactable) {
                interactable.enabled = false;
            }
            Succeed();
        }
    }
}
