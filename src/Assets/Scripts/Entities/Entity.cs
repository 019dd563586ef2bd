/*
 * Base component for scene objects: it gives the transforms used for placement, effects and camera
 * look-at, and exposes the object's Interactable and its icon camera. References are resolved
 * lazily on first access and then cached.
 */
using Renlavex.Extensions;
using Cinemachine;
using UnityEngine;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    public abstract class Entity : MonoBehaviour, IPosition
    {
        public virtual Transform DefaultPosition => transform;

        public Interactable Interactable
        {
            get
            {
                if (!interactable)
                {
                    // Resolved through the GameObject extension; RequireComponent guarantees one
                    // exists on this object.
                    interactable = gameObject.Interactable();
                }

                return interactable;
            }
        }

        public Transform EffectPosition => effectPosition;

        // position used by camera to look at
        public virtual Transform LookPosition => transform;

        private Interactable interactable;

        [SerializeField] protected Transform effectPosition;
        [SerializeField] private Camera icon;
        public CinemachineVirtualCamera FocusCamera;

        // return position of effect attachment
        internal virtual Transform GetEffectPosition()
        {
            return EffectPosition;
        }

        public Camera Icon
        {
            get
            {
                if (icon == null)
                {
                    // Taken from the first child that carries a FocusCamera, then cached.
                    icon = GetComponentInChildren<FocusCamera>().GetComponent<Camera>();
                }

                return icon;
            }
        }

        /// <summary>
        /// Returns the icon camera's FocusCamera and adds one if none exists. This is null while
        /// the icon field is unset, because it reads the field rather than the Icon property.
        /// </summary>
        public FocusCamera Render => icon?.GetComponent<FocusCamera>() ?? icon?.gameObject.AddComponent<FocusCamera>();

        /// <summary>
        /// Looked up through the parents on every call, so it follows the entity after it is moved
        /// into another Place, and it is null outside any Place.
        /// </summary>
        public Place CurrentPlace => GetComponentInParent<Place>();
    }
}
