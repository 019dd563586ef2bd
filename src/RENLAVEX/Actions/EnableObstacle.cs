using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that makes the character stand still as an obstacle for the others: its agent off, its nav mesh obstacle on. Other entities are left as they are.
    /// </summary>
    public class EnableObstacle : Subaction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "EnableObstacle";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Enables the character's obstacle.
        /// </summary>
        /// <param name="entity">The name of the character.</param>
        public EnableObstacle(string entity) : base(entity) {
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

            Character character = entity.Character();
            if (character) {
                character.controls.EnableNavMeshObstacle();
            }
            Succeed();
        }
    }
}
