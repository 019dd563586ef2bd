/*
 * A movable entity that can rest on a surface, be held by a character or be parked under Limbo. It
 * sets its Mesh child's local transform from a HandPosition or SurfacePosition child, depending on
 * where it is now parented. Before that, it takes the FocusCamera of the Surface or Character it
 * is under, and if it is the camera target it reassigns the camera mode so the new camera is used.
 */
using Renlavex.Extensions;
using Renlavex.UI;
using System;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    public class Item : Entity, IPlaceable<Item>
    {
        public SurfacePosition Surface => GetComponentInParent<SurfacePosition>();

        /// <summary>
        /// True only when the direct parent is the Limbo object.
        /// </summary>
        public bool IsInLimbo => transform.parent && transform.parent.gameObject.Equals(Place.Limbo);

        /* ==================== private ==================== */

        [SerializeField] private Transform mesh;
        [SerializeField] internal Transform handPosition;
        [SerializeField] internal Transform surfacePosition;

        /* ==================== public ==================== */

        private void OnValidate()
        {
            // Fills missing references in the editor from child names, using direct children only.
            if (handPosition == null)
            {
                handPosition = transform.Find("HandPosition");
            }
            
            if (surfacePosition == null)
            {
                surfacePosition = transform.Find("SurfacePosition");
            }

            if (mesh == null)
            {
                mesh = transform.Find("Mesh");
            }
        }
        
        internal void Set(Transform adjustment)
        {
            // Copies the local position, rotation and scale of the given marker onto the mesh, so
            // the marker describes the pose relative to the item root.
            mesh.localPosition = adjustment.localPosition;
            mesh.localEulerAngles = adjustment.localEulerAngles;
            mesh.localScale = adjustment.localScale;
        }

        internal void AddArrow(Transform relative)
        {
            // Reuses an arrow at exactly the same world x and z, with height ignored and floats
            // compared for equality. Otherwise a new child arrow is made; for items,
            // Interactable.Arrow rebuilds its list, so the new arrow is picked up there.
            var arrow = Interactable.arrows.FirstOrDefault(z => z.transform.position.x == relative.transform.position.x && z.transform.position.z == relative.transform.position.z);

            if (!arrow)
            {
                arrow = new GameObject("Arrow").AddComponent<Arrow>().transform;
                arrow.SetParent(transform);
            }

            arrow.position = relative.position;
            arrow.rotation = relative.rotation;
        }

        internal void AdjustSurfaceOffset()
        {
            Surface surface = gameObject.GetComponentInParent<Surface>();

            if (surface)
            {
                FocusCamera = surface.FocusCamera;
                
                // Assigning the current mode back to itself runs the Mode setter again while this
                // item is the camera target.
                if (Controls.CameraControl.Target == this)
                {
                    Controls.CameraControl.Mode = Controls.CameraControl.Mode;
                }
            }

            // The surface pose is applied even when no Surface parent was found.
            Set(surfacePosition);
        }

        internal void AdjustHandOffset()
        {
            Character character = gameObject.GetComponentInParent<Character>();
            
            if (character)
            {
                FocusCamera = character.FocusCamera;

                if (Controls.CameraControl.Target == this)
                {
                    Controls.CameraControl.Mode = Controls.CameraControl.Mode;
                }
            }

            Set(handPosition);
        }

        public OccupiedPosition<Item> GetOccupiedPosition()
        {
            // The nearest SurfacePosition in the parents, or null when the item is not on one.
            return GetComponentInParent<SurfacePosition>();
        }
    }
}
