using System;
using System.Collections.Generic;

namespace Renlavex.Actions {

    /// <summary>
    /// An action made of steps that are performed one after the other.
    /// </summary>
    public abstract class MultiAction : Action {

        /// <summary>
        /// The steps, built when the action starts.
        /// </summary>
        private List<Action> actions;

        /// <summary>
        /// The step being performed.
        /// </summary>
        private int current;

        /// <summary>
        /// An action made of steps.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        protected MultiAction(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Get the actions that must be performed in the order they must be performed.
        /// </summary>
        /// <returns>The actions.</returns>
        protected abstract List<Action> GetActions();

        /// <summary>
        /// Builds the steps and starts the first.
        /// </summary>
        protected override void OnStart() {
            try {
                actions = GetActions();
            }
            catch (Exception e) {
                Fail(e.Message);
                return;
            }
            current = 0;
            Next();
        }

        /// <summary>
        /// Goes on with the current step.
        /// </summary>
        protected override void OnUpdate() {
            Run(actions[current]);
            Next();
        }

        /// <summary>
        /// Passes the steps that succeeded and starts the next one, until one runs; fails when a step failed,
        /// succeeds after the last.
        /// </summary>
        private void Next() {
            while (Status == Status.Running) {
                if (current == actions.Count) {
                    Succeed();
                    return;
                }

                Action step = actions[current];
                if (step == null || step.Status == Status.Succeeded) {
                    current++;
                }
                else if (step.Status == Status.Failed) {
                    Fail(step.StatusMessage);
                }
                else if (step.Status == Status.Ready) {
                    Run(step);
                }
                else {
                    return;
                }
            }
        }

        /// <summary>
        /// Stops the step that still runs (the action was stopped, or it failed).
        /// </summary>
        protected override void OnFail() {
            if (actions != null) {
                actions[current].Stop();
            }
        }
    }
}
