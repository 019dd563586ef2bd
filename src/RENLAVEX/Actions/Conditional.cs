using System;

namespace Renlavex.Actions {

    /// <summary>
    /// A step that performs one action or another, as a condition holds.
    /// </summary>
    public class Conditional : Subaction {

        /// <summary>
        /// Builds the action to perform, when the step starts; null for none.
        /// </summary>
        private Func<Action> build;

        /// <summary>
        /// The action being performed.
        /// </summary>
        private Action action;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Conditional";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Performs the first action when the condition holds, else the second.
        /// </summary>
        /// <param name="condition">The condition (a Unity object holds when it exists).</param>
        /// <param name="then">Builds the action to perform when the condition holds.</param>
        /// <param name="otherwise">Builds the action to perform when it does not; null for none.</param>
        public Conditional(bool condition, Func<Action> then, Func<Action> otherwise) : base(condition.ToString()) {
            build = condition ? then : otherwise;
        }

        /// <summary>
        /// Builds and starts the action; succeeds at once when there is none.
        /// </summary>
        protected override void OnStart() {
            if (build == null) {
                Succeed();
                return;
            }

            try {
                action = build();
            }
            catch (Exception e) {
                Fail(e.Message);
                return;
            }
            OnUpdate();
        }

        /// <summary>
        /// Goes on with the action.
        /// </summary>
        protected override void OnUpdate() {
            Run(action);
            Follow(action);
        }

        /// <summary>
        /// Stops the action if it still runs.
        /// </summary>
        protected override void OnFail() {
            action?.Stop();
        }
    }
}
