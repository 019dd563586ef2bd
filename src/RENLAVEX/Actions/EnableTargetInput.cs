using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that enables the input that targets an entity (its Interactable): the player can click it and open its menu again.
    /// </summary>
    public class EnableTargetInput : Subaction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "EnableTargetInput";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Enables the input that targets the entity.
        /// </summary>
        /// <param name="entity">The name of the entity.</param>
        public EnableTargetInput(string entity) : base(entity) {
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
                interactable.enabled = true;
            }
            Succeed();
        }
    }
}
