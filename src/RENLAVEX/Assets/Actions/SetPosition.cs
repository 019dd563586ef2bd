using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Extensions;
using Renlavex.Entities;

namespace Renlavex.Actions {
    /// <summary>
    /// A multiaction where an entity is positioned instantly
    /// </summary>
    [Serializable]
    public class SetPosition : MultiAction {

        /// <summary>
        /// Name of the action.
        /// </summary>
        public override string Name => "SetPosition";

        /// <summary>
        /// Amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Performs the positioning of the entity in the scenery.
        /// </summary>
        /// <param name="arguments">The entity to be placed and the scenery description.</param>
        public SetPosition(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>Actions that desribe this actions.</returns>
        protected override List<Action> GetActions() {
            string entity = Arguments[0];

            // With only one argument, the target stays null and Positioning receives null.
            string target = null;
            if (Arguments.Length > 1) {
                target = Arguments[1];
            }
            
            List<Action> actions = new List<Action>();
            // The obstacle is enabled before the move. After input returns, the obstacle is
            // disabled and enabled again, so the entity ends with its obstacle on. Using holds
            // only the entity.
            actions.Add(new Using(new Sequence(
                                    new DisableTargetInput(entity),
                                    new EnableObstacle(entity),
                                    new Positioning(entity, target),
                                    new EnableTargetInput(entity),
                                    new DisableObstacle(entity),
                                    new EnableObstacle(entity)
                                    ), entity));
            return actions;
        }
    }
}
