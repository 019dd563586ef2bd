using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a character plays an animation, until the animation gives the awaited event.
    /// </summary>
    public class Animate : Subaction {

        /// <summary>
        /// The animation to play.
        /// </summary>
        private Animations animation;

        /// <summary>
        /// The event of the animation that ends the step.
        /// </summary>
        private CharacterAnimation.AnimationExitEvent exitEvent;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Animate";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Plays the animation.
        /// </summary>
        /// <param name="character">The character that plays it.</param>
        /// <param name="animation">The animation.</param>
        /// <param name="exitEvent">The event of the animation that ends the step.</param>
        public Animate(string character, Animations animation, CharacterAnimation.AnimationExitEvent exitEvent) : base(character, animation.ToString(), exitEvent.ToString()) {
            this.animation = animation;
            this.exitEvent = exitEvent;
        }

        /// <summary>
        /// Starts the animation.
        /// </summary>
        protected override void OnStart() {
            Character character = Place.Find(Arguments[0]).Character();
            if (!character) {
                Fail(string.Format("The specified character '{0}' does not exist", Arguments[0]));
                return;
            }

            character.Animate(animation, e => {
                if (Status == Status.Running && e == exitEvent) {
                    Succeed();
                }
            });
        }
    }
}
