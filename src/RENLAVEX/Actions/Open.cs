using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.UI;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a piece of furniture opens: its animator plays "Open", with the sound of a door
    /// (a portal) or of a chest, and the step ends when the clip has played. Furniture without an animator
    /// is open at once.
    /// </summary>
    public class Open : Subaction {

        /// <summary>
        /// When the animation is over.
        /// </summary>
        private float endTime;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Open";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 1;

        /// <summary>
        /// The trigger and clip of the animation.
        /// </summary>
        protected virtual string Animation => "Open";

        /// <summary>
        /// The sound of a door.
        /// </summary>
        protected virtual SFX.Sounds DoorSound => SFX.Sounds.OPENDOOR1;

        /// <summary>
        /// The sound of other furniture.
        /// </summary>
        protected virtual SFX.Sounds OtherSound => SFX.Sounds.OPENCHEST;

        /// <summary>
        /// Opens the furniture.
        /// </summary>
        /// <param name="furniture">The furniture.</param>
        public Open(string furniture) : base(furniture) {
        }

        /// <summary>
        /// Starts the animation and its sound.
        /// </summary>
        protected override void OnStart() {
            Furniture furniture = Place.Find(Arguments[0]).Furniture();
            if (!furniture) {
                Fail(string.Format("The specified furniture '{0}' does not exist", Arguments[0]));
                return;
            }

            Animator animator = furniture.GetComponentInChildren<Animator>();
            if (!animator) {
                Succeed();
                return;
            }

            animator.SetTrigger(Animation);
            AnimationClip clip = animator.GetAnimationClip(Animation);
            endTime = Time.time + (clip ? clip.length : 0);

            CameraControl.Sound.Play(UIManager.uiManager.sfx.Get(furniture is Portal ? DoorSound : OtherSound));
        }

        /// <summary>
        /// Succeeds when the animation is over.
        /// </summary>
        protected override void OnUpdate() {
            if (Time.time >= endTime) {
                Succeed();
            }
        }
    }
}
