using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// A piece of furniture: an entity that can be hidden and shown, and opened when it has an animation.
    /// </summary>
    public class Furniture : Entity
    {
        // the visible part (the "Mesh" child)
        [SerializeField] private Transform mesh;
        [SerializeField] private bool requiresAgentToOpen;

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
                mesh = transform.Find("Mesh");
            }
        }

        public void Hide()
        {
            mesh.gameObject.SetActive(false);
        }

        public void Show()
        {
            mesh.gameObject.SetActive(true);
        }
    }
}
