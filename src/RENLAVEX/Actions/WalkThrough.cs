using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a character walks straight to a position (through an open door, say), standing up first
    /// if it has to; it ends when the character is there.
    /// </summary>
    public class WalkThrough : Subaction {

        private const float DISTANCETHRESHOLD = 0.1f;

        private Character character;

        private Transform target;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "WalkThrough";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Walks the character to the position.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <param name="position">The name of the position.</param>
        public WalkThrough(string character, string position) : base(character, position) {
        }

        private bool reachCondition => Vector3.Distance(ZeroY(character.transform.position), ZeroY(target.position)) < DISTANCETHRESHOLD;

        private static Vector3 ZeroY(Vector3 v) {
            return new Vector3(v.x, 0, v.z);
        }

        /// <summary>
        /// Sets the character walking.
        /// </summary>
        protected override void OnStart() {
            character = Place.Find(Arguments[0]).Character();
            GameObject position = Place.Find(Arguments[1]);
            if (!character || !position) {
                Fail(string.Format("The specified position '{0}' does not exist", Arguments[1]));
                return;
            }

            target = position.transform;
            character.TryMoveTo(target.position);
        }

        /// <summary>
        /// Succeeds when the character is at the position.
        /// </summary>
        protected override void OnUpdate() {
            if (reachCondition) {
                Succeed();
            }
        }

        /// <summary>
        /// The character stays where it arrived.
        /// </summary>
        protected override void OnSucceed() {
            character.controls.returnToPosition = true;
            character.controls.returnPosition = character.transform.position;
        }
    }
}
