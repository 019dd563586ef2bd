using System.Linq;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that performs actions at the same time: it succeeds when all have succeeded and fails when one fails.
    /// </summary>
    public class Parallel : Subaction {

        /// <summary>
        /// The actions to perform.
        /// </summary>
        private Action[] actions;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Parallel";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Performs the actions at the same time.
        /// </summary>
        /// <param name="actions">The actions to perform.</param>
        public Parallel(params Action[] actions) : base(actions.Select(z => z.ToString()).ToArray()) {
            this.actions = actions;
        }

        /// <summary>
        /// Starts the actions.
        /// </summary>
        protected override void OnStart() {
            OnUpdate();
        }

        /// <summary>
        /// Goes on with the actions that run.
        /// </summary>
        protected override void OnUpdate() {
            foreach (Action action in actions) {
                if (Status == Status.Running) {
                    Run(action);
                }
            }

            Action failed = actions.FirstOrDefault(z => z.Status == Status.Failed);
            if (failed != null) {
                Fail(failed.StatusMessage);
            }
            else if (actions.All(z => z.Status == Status.Succeeded)) {
                Succeed();
            }
        }

        /// <summary>
        /// Stops the actions that still run.
        /// </summary>
        protected override void OnFail() {
            foreach (Action action in actions) {
                action.Stop();
            }
        }
    }
}
