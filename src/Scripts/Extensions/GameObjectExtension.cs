using Renlavex.Entities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Finding objects and the entity components on them.
    /// </summary>
    public static class GameObjectExtension
    {
        /* ==================== finding ==================== */

        /// <summary>
        /// The descendants of these names (inactive ones too), in the order of the names; null for a name not found.
        /// </summary>
        public static GameObject[] Find(GameObject gameObject, params string[] names)
        {
            return names.Select(name => gameObject.transform.Find(name, true))
                .Select(found => found ? found.gameObject : null)
                .ToArray();
        }

        /// <summary>
        /// The same as an extension: gameObject.Find(name, ...). (A using static directive brings in
        /// static methods, but extension methods only as extensions: each caller has its form.)
        /// </summary>
        public static GameObject[] Find(this GameObject gameObject, string name, params string[] names)
        {
            return Find(gameObject, names.Prepend(name).ToArray());
        }

        /// <summary>
        /// The object itself or its nearest descendant of that name (inactive ones too); null when there is none.
        /// </summary>
        public static GameObject FindRecursive(this GameObject gameObject, string name)
        {
            if (gameObject.name == name)
            {
                return gameObject;
            }

            Transform found = gameObject.transform.Find(name, true);

            return found ? found.gameObject : null;
        }

        /// <summary>
        /// The nearest descendant of that name (inactive ones too); the callers all ask for a recursive search.
        /// </summary>
        public static Transform Find(this Transform transform, string name, bool recursive)
        {
            Queue<Transform> queue = new Queue<Transform>();
            queue.Enqueue(transform);

            while (queue.Count > 0)
            {
                foreach (Transform child in queue.Dequeue())
                {
                    if (child.name == name)
                    {
                        return child;
                    }

                    queue.Enqueue(child);
                }
            }

            return null;
        }

        /// <summary>
        /// Takes the entity out of its place into limbo, where Place.Find still finds it.
        /// </summary>
        public static void Banish(this GameObject gameObject)
        {
            gameObject.transform.SetParent(Entities.Place.Limbo.transform);
            gameObject.transform.localPosition = Vector3.zero;
        }

        /* ==================== components ==================== */

        public static Entity Entity(this GameObject gameObject) => Get<Entity>(gameObject);

        public static Character Character(this GameObject gameObject) => Get<Character>(gameObject);

        public static Item Item(this GameObject gameObject) => Get<Item>(gameObject);

        public static Place Place(this GameObject gameObject) => Get<Place>(gameObject);

        public static Furniture Furniture(this GameObject gameObject) => Get<Furniture>(gameObject);

        public static Interactable Interactable(this GameObject gameObject) => Get<Interactable>(gameObject);

        public static Entity Entity(this Transform transform) => Get<Entity>(transform);

        public static Position Position(this Transform transform) => Get<Position>(transform);

        /// <summary>
        /// The place that the object is in; null when it is in none.
        /// </summary>
        public static Place CurrentPlace(this GameObject gameObject)
        {
            return gameObject.GetComponentInParent<Place>();
        }

        // the component of that type on the object; null when the object or the component is missing
        private static T Get<T>(GameObject gameObject) where T : Component
        {
            return gameObject ? gameObject.GetComponent<T>() : null;
        }

        private static T Get<T>(Transform transform) where T : Component
        {
            return transform ? transform.GetComponent<T>() : null;
        }

        /* ==================== focus ==================== */

        // the layers that the focus cameras render: the entity shown on the left or the right of a dialog or list
        private const string FocusLeftLayer = "FocusLeft";
        private const string FocusRightLayer = "FocusRight";

        /// <summary>
        /// Puts the entity on a focus layer while its focus camera renders it into the texture.
        /// </summary>
        public static void AdjustFocus(this GameObject gameObject, RenderTexture render, bool left)
        {
            SetLayer(gameObject, LayerMask.NameToLayer(left ? FocusLeftLayer : FocusRightLayer));
        }

        /// <summary>
        /// Puts the entity back on its layer after a focus render.
        /// </summary>
        public static void ClearFocus(this GameObject gameObject, int layer = 0)
        {
            SetLayer(gameObject, layer);
        }

        private static void SetLayer(GameObject gameObject, int layer)
        {
            gameObject.layer = layer;

            foreach (Transform child in gameObject.transform)
            {
                SetLayer(child.gameObject, layer);
            }
        }

        /* ==================== components' helpers ==================== */

        /// <summary>
        /// The clip of that name in the animator's controller; null when there is none.
        /// </summary>
        public static AnimationClip GetAnimationClip(this Animator animator, string name)
        {
            return animator.runtimeAnimatorController.animationClips.FirstOrDefault(z => z.name == name);
        }

        /// <summary>
        /// Whether the world point lies inside the box.
        /// </summary>
        public static bool Contains(this BoxCollider collider, Vector3 point)
        {
            Vector3 local = collider.transform.InverseTransformPoint(point) - collider.center;
            return Mathf.Abs(local.x) <= collider.size.x / 2 && Mathf.Abs(local.y) <= collider.size.y / 2 && Mathf.Abs(local.z) <= collider.size.z / 2;
        }
    }
}
