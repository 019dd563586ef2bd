using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that puts an entity at once where it goes (see <see cref="PositionObject"/>): an item into a hand or
    /// onto a surface, an entity into a place or at a position; without a target, into limbo.
    /// </summary>
    public class Positioning : Subaction {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Positioning";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Puts the entity at the target.
        /// </summary>
        /// <param name="entity">The entity to put.</param>
        /// <param name="target">Where it goes; null for limbo.</param>
        /// <param name="hand">The hand that holds an item given to a character: "left" or "right".</param>
        public Positioning(string entity, string target = null, string hand = "left") : base(entity, target, hand) {
        }

        /// <summary>
        /// Puts the entity; fails for the reason that the positioning gives.
        /// </summary>
        protected override void OnStart() {
            GameObject entity = Place.Find(Arguments[0]);
            if (!entity) {
                Fail(string.Format("The specified entity '{0}' does not exist", Arguments[0]));
                return;
            }

            GameObject target = null;
            if (Arguments[1] != null) {
                target = Place.Find(Arguments[1]);
                if (!target) {
                    Fail(string.Format("The specified target '{0}' does not exist", Arguments[1]));
                    return;
                }
            }

            string error = new PositionObject(entity, target, Arguments[2]).Handle();
            if (error != null) {
                Fail(error);
                return;
            }
            Succeed();
        }
    }
}
