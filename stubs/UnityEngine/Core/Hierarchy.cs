// Stand-in for the copying part of UnityEngine's Object.Instantiate (Unity can't be had here): a whole hierarchy with its components' fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Copies a game object with its children and components; references to objects inside the copied hierarchy point at the copies.
    /// </summary>
    internal static class Hierarchy
    {
        /// <summary>
        /// The copy of the hierarchy under original (a root, not yet awakened: the caller defers); copies maps every
        /// original game object and component to its copy.
        /// </summary>
        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            List<Component> components = new List<Component>();
            GameObject copy = CopyObjects(original, null, copies, components);
            foreach (Component component in components)
            {
                Component componentCopy = (Component)copies[component];
                SerializedFields.CopyFields(component, componentCopy, copies);
                SerializedFields.Fill(componentCopy);
            }
            return copy;
        }

        private static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> copies, List<Component> components)
        {
            GameObject copy = new GameObject(original);
            copies[original] = copy;
            if (parent != null)
            {
                copy.transform.Attach(parent);
            }
            foreach (Component component in original.components)
            {
                Component componentCopy;
                if (component is Transform)
                {
                    componentCopy = copy.transform;
                }
                else
                {
                    componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                    componentCopy.gameObjectValue = copy;
                    copy.components.Add(componentCopy);
                    Host.Added(componentCopy);
                }
                copies[component] = componentCopy;
                components.Add(component);
            }
            foreach (Transform child in original.transform.children)
            {
                CopyObjects(child.gameObject, copy.transform, copies, components);
            }
            return copy;
        }
    }
}
