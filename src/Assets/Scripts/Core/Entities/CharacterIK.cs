using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Turns a character's eyes toward what it looks at.
    /// </summary>
    public class CharacterIK : MonoBehaviour
    {
        public Transform eyes;

        private Transform target;
        private Quaternion rest;

        private void OnValidate()
        {
            if (eyes == null)
            {
                eyes = transform.Find("Eyes", true);
            }
        }

        private void Awake()
        {
            rest = eyes.localRotation;
        }

        /// <summary>
        /// Looks at the target from now on; null stops looking.
        /// </summary>
        public void LookAt(Transform target)
        {
            this.target = target;

            if (target == null)
            {
                eyes.localRotation = rest;
            }
        }

        private void LateUpdate()
        {
            if (target)
            {
                eyes.rotation = Quaternion.LookRotation(target.position - eyes.position);
            }
        }
    }
}
