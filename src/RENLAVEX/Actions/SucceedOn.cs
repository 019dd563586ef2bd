namespace Renlavex.Actions {

    /// <summary>
    /// A step that performs two actions at the same time and ends as the first ends: the second one is stopped
    /// if it still runs.
    /// </summary>
    public class SucceedOn : Subaction {

        /// <summary>
        /// The action that decides.
        /// </summary>
        private Action first;

        /// <summary>
        /// The action that goes along.
        /// </summary>
        private Action second;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "SucceedOn";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Performs both actions and ends as the first ends.
        /// </summary>
        /// <param name="first">The action that decides.</param>
        /// <param name="second">The action that goes along.</param>
        public SucceedOn(Action first, Action second) : base(first.ToString(), second.ToString()) {
            this.first = first;
            this.second = second;
        }

        /// <summary>
        /// Starts both actions.
        /// </summary>
        protected override void OnStart() {
            OnUpdate();
        }

        /// <summary>
        /// Goes on with both actions.
        /// </summary>
        protected override void OnUpdate() {
            Run(first);
            if (Status == Status.Running) {
                Run(second);
            }
            Follow(first);
        }

        /// <summary>
        /// Stops the second action.
        /// </summary>
        protected override void OnSucceed() {
            second.Stop();
        }

        /// <summary>
        /// Stops the actions that still run.
        /// </summary>
        protected override void OnFail() {
            first.Stop();
            second.Stop();
        }
    }
}
