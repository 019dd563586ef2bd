using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// A piece of furniture: an entity that can be hidden and shown, and opened when it has an animation.
    /// </summary>
    public class Furniture : Entity
    {
        // the visible part (the "Mesh" child); the whole object where there is none
        [SerializeField] internal GameObject mesh;
        [SerializeField] internal bool requiresAgentToOpen;

        /// <summary>
        /// The animation that a character plays to open the furniture.
        /// </summary>
        public Character.Animations agentOpenAnimation = Character.Animations.Open;

        public bool HasAnimation => GetComponentInChildren<Animator>(true);

        public bool RequiresAgentToOpen => requiresAgentToOpen;

        public void OnValidate()
        {
            if (mesh == null)
            {
                Transform child = transform.Find("Mesh");

                if (child)
                {
                    mesh = child.gameObject;
                }
            }
        }

        public void Hide()
        {
            Visible.SetActive(false);
        }

        public void Show()
        {
            Visible.SetActive(true);
        }

        private GameObject Visible => mesh ? mesh : gameObject;
    }
}
