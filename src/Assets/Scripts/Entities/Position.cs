/*
 * A trigger volume that reports characters arriving at and leaving a named spot as text messages.
 * Only CapsuleCollider contacts count. The reported name is the spot's own, or the associated
 * object's name for spots ending in "Default". UpdateName adds a place or object prefix to the
 * name, so it should run before any message is sent.
 */
using Renlavex.Api;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Position : MonoBehaviour, IPosition
    {
        [SerializeField] private GameObject associatedObject;

        /// <summary>
        /// For example "input arrived Guard position Tavern.Door", where the arguments are
        /// character, position and event.
        /// </summary>
        private const string format = "input {2} {0} position {1}";

        private void OnValidate()
        {
        }

        /// <summary>
        /// A single field shared by all colliders: it holds the last arrival and is cleared on any
        /// character's exit.
        /// </summary>
        private string msg;

        void OnTriggerEnter(Collider other)
        {
            if (other is CapsuleCollider)
            {
                Character character = other.GetComponentInParent<Character>();

                if (character)
                {
                    msg = string.Format(format, character.name,
                            name.EndsWith("Default") ? associatedObject.name : name, "arrived");
                    
                    // The flag passed is true only when this character is the camera target.
                    Messenger.Upload(msg, IsCameraTarget(character.gameObject));
                }
            }
        }

        private void OnTriggerStay(Collider other)
        {
            // Once an exit has cleared msg, the next stay by any collider inside sends an arrival
            // again.
            if (msg == null)
            {
                OnTriggerEnter(other);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other is CapsuleCollider)
            {
                Character character = other.GetComponentInParent<Character>();

                if (character)
                {
                    msg = string.Format(format, character.name,
                            name.EndsWith("Default") ? associatedObject.name : name, "exited");

                    Messenger.Upload(msg, IsCameraTarget(character.gameObject));
                    msg = null;
                }
            }
        }

        internal void UpdateName(string place)
        {
            if (associatedObject)
            {
                // Prefixes the associated object's name, or the place name otherwise, so "Door" in
                // "Tavern" becomes "Tavern.Door". Each call adds another prefix.
                name = $"{associatedObject.name}.{name}";
                return;
            }

            name = $"{place}.{name}";
        }

        private bool IsCameraTarget(GameObject gameObject)
        {
            // False when there is no camera target.
            return Controls.CameraControl.Target != null && Controls.CameraControl.Target.Equals(gameObject.Character());
        }

        /// <summary>
        /// Null when no associated object is set.
        /// </summary>
        public Entity Entity() => associatedObject?.Entity();
    }
}
