// Stand-in for UnityEngine's Transform (Unity can't be had here): the parent/child hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale relative to the parent, and the children. World values are worked out
    /// through the parents (scale: each axis on its own, no skew).
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;

        [NonSerialized] private Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        /* ==================== local ==================== */

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = Quaternion.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        /* ==================== world ==================== */

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = Quaternion.Normalize(parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// A point from this transform's local space to world space.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 point = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, position);
            return parentValue == null ? point : parentValue.TransformPoint(point);
        }

        /// <summary>
        /// A point from world space to this transform's local space.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 point = parentValue == null ? position : parentValue.InverseTransformPoint(position);
            return Divide(Quaternion.Inverse(localRotationValue) * (point - localPositionValue), localScaleValue);
        }

        /// <summary>
        /// A direction from world space to local space (rotation only).
        /// </summary>
        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        /// <summary>
        /// Moves along the transform's own axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        private static Vector3 Divide(Vector3 v, Vector3 scale)
        {
            return new Vector3(scale.x == 0 ? 0 : v.x / scale.x, scale.y == 0 ? 0 : v.y / scale.y, scale.z == 0 ? 0 : v.z / scale.z);
        }

        /* ==================== hierarchy ==================== */

        public Transform parent
        {
            get { return parentValue; }
        }

        public Transform root => parentValue == null ? this : parentValue.root;

        public int childCount => children.Count;

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Moves the transform under the parent (null: to the root), keeping its world position, rotation and
        /// scale when worldPositionStays, else its local ones. The object is activated or deactivated if that changes.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentValue))
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            if (parentValue != null)
            {
                parentValue.RemoveChild(this);
            }
            parentValue = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Host.ActivationChanged(gameObject, wasActive);
        }

        // this transform takes the old one's place in the hierarchy (GameObject.AddComponent of a RectTransform)
        internal void Replace(Transform old)
        {
            parentValue = old.parentValue;
            if (parentValue != null)
            {
                parentValue.children[parentValue.children.FindIndex(child => ReferenceEquals(child, old))] = this;
            }
            foreach (Transform child in old.children)
            {
                child.parentValue = this;
                children.Add(child);
            }
            old.children.Clear();
            old.parentValue = null;
        }

        // attaches a copy under its parent without touching its local values or activation (see Hierarchy)
        internal void Attach(Transform parent)
        {
            parentValue = parent;
            parent.children.Add(this);
        }

        // takes a destroyed transform out of its parent
        internal void Detach()
        {
            if (parentValue != null)
            {
                parentValue.RemoveChild(this);
                parentValue = null;
            }
        }

        private void RemoveChild(Transform child)
        {
            children.RemoveAt(children.FindIndex(c => ReferenceEquals(c, child)));
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The child of that name (inactive ones too), or the path of names "a/b"; null when there is none.
        /// </summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        found = child;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                current = found;
            }
            return current;
        }

        /// <summary>
        /// The children, in order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
