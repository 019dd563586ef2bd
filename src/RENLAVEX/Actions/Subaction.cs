
namespace Renlavex.Actions {

    /// <summary>
    /// An action that is part of a multiaction.
    /// </summary>
    public abstract class Subaction : Action {

        /// <summary>
        /// Is part of a multiaction. It can not be directly executed.
        /// </summary>
        /// <param name="arguments"></param>
        public Subaction(params string[] arguments) : base(arguments) {
        }

        /// <summary>
        /// Updates processing.
        /// </summary>
        protected override void OnUpdate() {
            // This adds nothing to Action's update. Subclasses that override it should call base
            // to keep that processing.
            base.OnUpdate();
        }
    }
}
