/*
 * Represents an area in the scene and finds named objects relative to it. Limbo, the parent of
 * hidden objects, and each place's Spawn transform are looked up on first use and cached. Find
 * searches from the most specific scope to the whole scene, starting from the place of the current
 * camera target.
 */
using Renlavex.Controls;
using Renlavex.Extensions;
using Cinemachine;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Place : MonoBehaviour, IPosition
    {
        /* ==================== public ==================== */

        public const string LimboString = "Limbo";
        
        public static GameObject Limbo
        {
            get
            {
                // A destroyed cached object also compares equal to null here, so it is looked up
                // again after a scene change.
                if (limbo == null)
                {
                    limbo = GameObject.Find(LimboString);
                }

                return limbo;
            }
        }

        public Transform Spawn
        {
            get
            {
                if (spawn == null)
                {
                    // Looked up once with the flag overload and cached per place.
                    spawn = transform.Find("Spawn", true);
                }

                return spawn;
            }
        }

        /// <summary>
        /// The place containing the camera target, or null when there is no target or it is outside
        /// any Place.
        /// </summary>
        private static Place current => CameraControl.Target == null ? null : CameraControl.Target.CurrentPlace;

        public CinemachineVirtualCameraBase Camera;

        /* ==================== private ==================== */

        private static GameObject limbo;

        private Transform spawn;

        /* ==================== static ==================== */

        public static GameObject Find(string name, Place place = null)
        {
            GameObject obj = null;

            // given area
            if (place != null)
            {
                // An explicit place limits the search to that place, with no fallback.
                return place.gameObject.FindRecursive(name);
            }

            // search current place
            if (current != null)
            {
                obj = current.gameObject.FindRecursive(name);
            }

            // search limbo for hidden NPCs
            if (!obj)
            {
                // Searched by name each time, without the cached Limbo.
                obj = GameObject.Find(LimboString)?.gameObject.FindRecursive(name);
            }

            // search global / character object
            if (!obj)
            {
                // GameObject.Find returns only active objects.
                obj = GameObject.Find(name);
            }

            return obj;
        }
    }
}
