using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using static Renlavex.Entities.Character;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a character plays an animation and performs an action at the animation's event
    /// (see <see cref="AnimEvent"/>), or when the animation finishes if its clip has no room for one; it ends
    /// when both the animation and the action are done.
    /// </summary>
    public class AnimateWithEvent : Subaction {

        /// <summary>
        /// The animation to play.
        /// </summary>
        private Animations animation;

        /// <summary>
        /// The action to perform at the event.
        /// </summary>
        private Action action;

        /// <summary>
        /// Whether the animation has finished.
        /// </summary>
        private bool finished;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "AnimateWithEvent";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Plays the animation and performs the action at its event.
        /// </summary>
        /// <param name="character">The character that plays it.</param>
        /// <param name="animation">The animation.</param>
        /// <param name="action">The action to perform at the event.</param>
        public AnimateWithEvent(string character, Animations animation, Action action) : base(character, animation.ToString(), action.ToString()) {
            this.animation = animation;
            this.action = action;
        }

        /// <summary>
        /// Starts the animation, with the event halfway through its clip.
        /// </summary>
        protected override void OnStart() {
            Character character = Place.Find(Arguments[0]).Character();
            if (!character) {
                Fail(string.Format("The specified character '{0}' does not exist", Arguments[0]));
                return;
            }

            Animator animator = character.GetComponentInChildren<Animator>();
            AnimationClip clip = animator.GetAnimationClip(animation.ToString());
            if (clip) {
                AnimEvent animEvent = animator.GetComponent<AnimEvent>();
                if (!animEvent) {
                    animEvent = animator.gameObject.AddComponent<AnimEvent>();
                }
                AnimationEvent evt = new AnimationEvent();
                evt.time = clip.length / 2;
                evt.stringParameter = animation.ToString();
                animEvent.AddEvent(evt, animation.ToString(), OnEvent);
            }

            character.Animate(animation, e => {
                if (Status == Status.Running && e == CharacterAnimation.AnimationExitEvent.OnFinished) {
                    finished = true;
                    OnEvent();
                }
            });
        }

        /// <summary>
        /// Starts the action, once.
        /// </summary>
        private void OnEvent() {
            if (Status == Status.Running && action.Status == Status.Ready) {
                Run(action);
                OnUpdate();
            }
        }

        /// <summary>
        /// Goes on with the action; ends when it has failed, or when it and the animation are done.
        /// </summary>
        protected override void OnUpdate() {
            if (action.Status == Status.Running) {
                Run(action);
            }

            if (action.Status == Status.Failed || (finished && action.Status == Status.Succeeded)) {
                Follow(action);
            }
        }

        /// <summary>
        /// Stops the action if it still runs.
        /// </summary>
        protected override void OnFail() {
            action.Stop();
        }
    }
}
