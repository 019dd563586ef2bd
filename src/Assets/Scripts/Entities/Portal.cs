/*
 * A piece of furniture that links an entry point and an exit point, and a position counts only
 * while it is active in the hierarchy.
 */
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Extensions;
using Renlavex.UI;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Portal : Furniture
    {
        public bool isPath;

        [SerializeField] private Transform outPosition;
        [SerializeField] private Transform inPosition;

        private void OnDrawGizmos()
        {
            if (inPosition != null && outPosition != null)
            {
                // Editor-only line between the two points so the link can be seen in the Scene
                // view.
                Gizmos.DrawLine(inPosition.position, outPosition.position);
            }
        }

        /// <summary>
        /// Null while the exit point is inactive.
        /// </summary>
        public Transform Out => outPosition.gameObject.activeInHierarchy ? outPosition : null;
        /// <summary>
        /// Falls back to the entity's DefaultPosition when no entry is set or it is inactive.
        /// </summary>
        public Transform In => (inPosition == null || inPosition.gameObject.activeInHierarchy == false) ? DefaultPosition : inPosition;
    }
}
