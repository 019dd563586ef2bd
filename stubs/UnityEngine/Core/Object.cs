// Stand-in for UnityEngine's Object (Unity can't be had here): names, destroyed objects that compare equal to null, Instantiate, Destroy and the Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The base of everything the engine knows. A destroyed object is false and equal to null.
    /// </summary>
    public class Object
    {
        private static int nextInstanceID = 1;

        [NonSerialized] private string objectName = "";
        [NonSerialized] private int instanceID = nextInstanceID++;
        [NonSerialized] internal bool destroyed;

        /// <summary>
        /// The name; a component's name is its game object's.
        /// </summary>
        public string name
        {
            get { return NameHolder.objectName; }
            set { NameHolder.objectName = value; }
        }

        // the object whose name this is
        internal virtual Object NameHolder => this;

        public static implicit operator bool(Object exists)
        {
            return (object)exists != null && !exists.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !x;
            bool yNull = !y;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return instanceID;
        }

        /* ==================== Instantiate ==================== */

        /// <summary>
        /// A scene copy of the object: for a game object or a component, its whole hierarchy (see <see cref="Host"/>); else a memberwise copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Copy(original, null);
        }

        /// <summary>
        /// A copy under the parent, with the original's local position, rotation and scale.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Copy(original, parent);
        }

        private static Object Copy(Object original, Transform parent)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            GameObject root = original is Component component ? component.gameObject : original as GameObject;
            if (root == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.instanceID = nextInstanceID++;
                copy.destroyed = false;
                copy.objectName = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Host.Defer(() =>
            {
                GameObject rootCopy = Hierarchy.Copy(root, copies);
                rootCopy.name = root.name + "(Clone)";
                if (parent != null)
                {
                    rootCopy.transform.SetParent(parent, false);
                }
                else
                {
                    rootCopy.transform.position = root.transform.position;
                    rootCopy.transform.rotation = root.transform.rotation;
                }
            });
            return copies[original];
        }

        /* ==================== Destroy ==================== */

        /// <summary>
        /// Destroys the game object (with its children) or the component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Destroys the object at the end of the frame once t seconds (of game time) have passed.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Host.RequestDestroy(obj, t);
            }
        }

        /// <summary>
        /// Keeps the object's root when a scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target is Component component ? component.gameObject : target as GameObject;
            if (gameObject)
            {
                gameObject.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        /* ==================== Find ==================== */

        /// <summary>
        /// The game objects (T = GameObject) or components of type T on active scene objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Host.SceneObjects)
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (gameObject is T t)
                {
                    found.Add(t);
                }
                found.AddRange(gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first of <see cref="FindObjectsOfType{T}"/>, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Whether the game object is (part of) an asset made by <see cref="Host.Prefab"/>, not a scene object.
        /// </summary>
        internal static bool IsAsset(GameObject gameObject)
        {
            return gameObject.transform.root.gameObject.isAsset;
        }
    }
}
