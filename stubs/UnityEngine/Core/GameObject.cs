// Stand-in for UnityEngine's GameObject (Unity can't be had here): components, activation, layer, tag, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene (or in an asset): a transform, components and children.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] private Transform transformValue;
        [NonSerialized] private bool active = true;
        [NonSerialized] internal bool dontDestroyOnLoad;
        [NonSerialized] internal bool isAsset;

        // the components being added, whose requirements are being added first (requirements may go round in a circle)
        [NonSerialized] private readonly List<Type> adding = new List<Type>();

        public int layer;
        public string tag = "Untagged";

        /// <summary>
        /// A new active root object with these components (a RectTransform among them replaces the transform).
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            SetTransform(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Host.Register(this);

            Host.Defer(() =>
            {
                foreach (Type type in components)
                {
                    AddComponent(type);
                }
            });
        }

        // a copy of the original without components or children (see Hierarchy)
        internal GameObject(GameObject original)
        {
            name = original.name;
            layer = original.layer;
            tag = original.tag;
            active = original.active;
            SetTransform((Transform)Activator.CreateInstance(original.transform.GetType(), true));
            Host.Register(this);
        }

        private void SetTransform(Transform transform)
        {
            transform.gameObjectValue = this;
            transformValue = transform;
            components.Insert(0, transform);
        }

        public Transform transform => transformValue;

        public GameObject gameObject => this;

        /* ==================== activation ==================== */

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activates or deactivates the object: its components (and its children's) are awakened, enabled or disabled.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            Host.ActivationChanged(this, wasActive);
        }

        /* ==================== components ==================== */

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component (after those that it requires): awakened now, or at the end of a scene builder, copy or prefab.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(transformValue is RectTransform))
            {
                ReplaceTransform(new RectTransform());
                return transformValue;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transformValue;
            }

            adding.Add(componentType);
            try
            {
                foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    Type required = require.m_Type0;
                    if (GetComponent(required) == null && !adding.Exists(required.IsAssignableFrom))
                    {
                        AddComponent(required);
                    }
                }
            }
            finally
            {
                adding.RemoveAt(adding.Count - 1);
            }

            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObjectValue = this;
            components.Add(component);
            SerializedFields.Fill(component);
            Host.Added(component);
            return component;
        }

        // a RectTransform takes the place of the plain transform, in the hierarchy too
        private void ReplaceTransform(Transform transform)
        {
            Transform old = transformValue;
            transform.gameObjectValue = this;
            transform.localPosition = old.localPosition;
            transform.localRotation = old.localRotation;
            transform.localScale = old.localScale;
            transform.Replace(old);
            components[0] = transform;
            transformValue = transform;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first T on this object or its descendants (depth first); only active objects unless includeInactive.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// Every T on this object and its descendants (depth first); only active objects unless includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                AddComponentsInChildren(found, includeInactive);
            }
            return found.ToArray();
        }

        private void AddComponentsInChildren<T>(List<T> found, bool includeInactive)
        {
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transformValue.children)
            {
                if (includeInactive || child.gameObject.active)
                {
                    child.gameObject.AddComponentsInChildren(found, includeInactive);
                }
            }
        }

        /// <summary>
        /// The first T on this object or its ancestors.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /* ==================== messages ==================== */

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// Calls the method of that name (with the value, when it takes one) on every MonoBehaviour of the object; none is no error.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour && !component.destroyed)
                {
                    Messages.Send(component, methodName, value);
                }
            }
        }

        /* ==================== Find ==================== */

        /// <summary>
        /// The first active scene object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Host.SceneObjects)
            {
                if (gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }
    }
}
