using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {

    /// <summary>
    /// A step where a character moves into place to use a target, within the character's align time: onto its
    /// seat position when the target is the seat it took, onto the target's nearest arrow when it has one,
    /// else it turns to face the target where it stands.
    /// </summary>
    public class Align : Subaction {

        private Character character;

        private Vector3 fromPosition, toPosition;

        private Quaternion fromRotation, toRotation;

        private float startTime;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name => "Align";

        /// <summary>
        /// The amount of arguments to execute this action.
        /// </summary>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Aligns the character with the target.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <param name="target">The target.</param>
        public Align(string character, string target) : base(character, target) {
        }

        /// <summary>
        /// Works out where the character goes; it stops navigating meanwhile.
        /// </summary>
        protected override void OnStart() {
            character = Place.Find(Arguments[0]).Character();
            GameObject target = Place.Find(Arguments[1]);
            if (!character || !target) {
                Fail(string.Format("The specified target '{0}' does not exist", Arguments[1]));
                return;
            }

            fromPosition = toPosition = character.transform.position;
            fromRotation = toRotation = character.transform.rotation;

            Transform spot = Spot(target);
            if (spot) {
                toPosition = spot.position;
                toRotation = Quaternion.Euler(0, spot.eulerAngles.y, 0);
            }
            else {
                Vector3 direction = target.transform.position - fromPosition;
                direction.y = 0;
                if (direction.sqrMagnitude > 0) {
                    toRotation = Quaternion.LookRotation(direction);
                }
            }

            character.controls.EnableNavMeshObstacle();
            startTime = Time.time;
        }

        /// <summary>
        /// Where the character goes to use the target: its seat position, the nearest arrow, or none.
        /// </summary>
        private Transform Spot(GameObject target) {
            if (target.GetComponent<Seat>() && character.occupiedPosition && character.occupiedPosition.GetComponentInParent<Seat>() == target.GetComponent<Seat>()) {
                return character.occupiedPosition.transform;
            }

            Interactable interactable = target.Interactable();
            return interactable ? interactable.Arrow(character.transform) : null;
        }

        /// <summary>
        /// Moves and turns the character; succeeds when it is in place.
        /// </summary>
        protected override void OnUpdate() {
            float t = Mathf.Min((Time.time - startTime) / character.controls.alignTime, 1);
            character.transform.position = Vector3.Lerp(fromPosition, toPosition, t);
            character.transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
            if (t >= 1) {
                Succeed();
            }
        }
    }
}
