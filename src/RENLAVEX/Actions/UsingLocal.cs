using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that performs an action while it holds entities that must all be in the same place
    /// (as the first of them).
    /// </summary>
    public class UsingLocal : Using {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "UsingLocal";

        /// <summary>
        /// Performs the action while it holds the entities, which are in one place.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <param name="names">The names of the entities to hold (null ones are left out).</param>
        public UsingLocal(Action action, params string[] names) : base(action, names) {
        }

        /// <summary>
        /// Fails when an entity is missing or in another place; else holds them and starts the action.
        /// </summary>
        protected override void OnStart() {
            Place place = null;
            for (int i = 0; i < names.Length; i++) {
                GameObject entity = Place.Find(names[i]);
                if (!entity) {
                    Fail(string.Format("The specified entity '{0}' does not exist", names[i]));
                    return;
                }
                if (i == 0) {
                    place = entity.CurrentPlace();
                }
                else if (!place || entity.CurrentPlace() != place) {
                    Fail(string.Format("{0} is not in the same place as {1}", names[i], names[0]));
                    return;
                }
            }
            base.OnStart();
        }
    }
}
