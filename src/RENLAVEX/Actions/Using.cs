using System.Linq;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that performs an action while it holds entities: no other action may use them meanwhile
    /// (see <see cref="Locks"/>).
    /// </summary>
    public class Using : Subaction {

        /// <summary>
        /// The action to perform.
        /// </summary>
        private Action action;

        /// <summary>
        /// The names of the entities to hold.
        /// </summary>
        protected string[] names;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Using";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Performs the action while it holds the entities.
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <param name="names">The names of the entities to hold (null ones are left out).</param>
        public Using(Action action, params string[] names) : base(names) {
            this.action = action;
            this.names = names.Where(z => z != null).ToArray();
        }

        /// <summary>
        /// Holds the entities and starts the action; fails when another action holds one of them.
        /// </summary>
        protected override void OnStart() {
            string used = names.FirstOrDefault(z => Locks.IsLocked(z, root));
            if (used != null) {
                Fail(string.Format("{0} is being used by another action", used));
                return;
            }

            Locks.Lock(this, names);
            Run(action);
            Follow(action);
        }

        /// <summary>
        /// Goes on with the action.
        /// </summary>
        protected override void OnUpdate() {
            Run(action);
            Follow(action);
        }

        /// <summary>
        /// Lets go of the entities.
        /// </summary>
        protected override void OnSucceed() {
            Locks.Unlock(this);
        }

        /// <summary>
        /// Lets go of the entities and stops the action.
        /// </summary>
        protected override void OnFail() {
            Locks.Unlock(this);
            action.Stop();
        }
    }
}
