using Renlavex.Entities;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a piece of furniture closes: as <see cref="Open"/>, with "Close" and the closing sounds.
    /// </summary>
    public class Close : Open {

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Close";

        /// <summary>
        /// The trigger and clip of the animation.
        /// </summary>
        protected override string Animation => "Close";

        /// <summary>
        /// The sound of a door.
        /// </summary>
        protected override SFX.Sounds DoorSound => SFX.Sounds.CLOSEDOOR1;

        /// <summary>
        /// The sound of other furniture.
        /// </summary>
        protected override SFX.Sounds OtherSound => SFX.Sounds.CLOSECHEST;

        /// <summary>
        /// Closes the furniture.
        /// </summary>
        /// <param name="furniture">The furniture.</param>
        public Close(string furniture) : base(furniture) {
        }
    }
}
