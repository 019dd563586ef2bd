// Stand-in for UnityEngine's Physics and RaycastHit (Unity can't be had here): rays against collider bounds, trigger and mouse-over messages; no simulation.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>Every layer but "Ignore Raycast" (2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static HashSet<ColliderPair> overlaps = new HashSet<ColliderPair>();
        private static Collider mouseOver;

        /// <summary>Nearest collider of an active scene object on a layer of layerMask whose bounds the ray enters within maxDistance (a ray starting inside a collider doesn't hit it).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds bounds = collider.bounds;
                if (bounds.Contains(ray.origin) || !bounds.IntersectRay(ray, out float distance) || distance > maxDistance)
                {
                    continue;
                }
                if (!found || distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit(collider, ray.GetPoint(distance), distance);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Called by the Host once a frame. Pairs of colliders (on different objects, at least one a trigger)
        /// whose bounds overlap get OnTriggerEnter the first frame, OnTriggerStay after, and OnTriggerExit once they
        /// don't (or one is gone), each object with the other collider. The collider under the mouse, seen from
        /// Camera.main, gets OnMouseOver every frame, and OnMouseExit when it leaves.
        /// </summary>
        internal static void EngineStep()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            HashSet<ColliderPair> current = new HashSet<ColliderPair>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
                    {
                        current.Add(new ColliderPair(a, b));
                    }
                }
            }
            foreach (ColliderPair pair in overlaps.Where(p => !current.Contains(p)).ToArray())
            {
                Send(pair.a, "OnTriggerExit", pair.b);
                Send(pair.b, "OnTriggerExit", pair.a);
            }
            HashSet<ColliderPair> previous = overlaps;
            overlaps = current;
            foreach (ColliderPair pair in current)
            {
                string message = previous.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair.a, message, pair.b);
                Send(pair.b, message, pair.a);
            }

            Collider over = null;
            Camera camera = Camera.main;
            if (camera != null && Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, camera.cullingMask & DefaultRaycastLayers))
            {
                over = hit.collider;
            }
            if (mouseOver != null && !ReferenceEquals(mouseOver, over))
            {
                mouseOver.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            }
            if (over != null)
            {
                over.gameObject.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            }
            mouseOver = over;
        }

        private static void Send(Collider to, string message, Collider other)
        {
            if (to != null)
            {
                to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>Two colliders, in either order, compared by reference.</summary>
        private struct ColliderPair : System.IEquatable<ColliderPair>
        {
            public readonly Collider a, b;

            public ColliderPair(Collider a, Collider b)
            {
                this.a = a;
                this.b = b;
            }

            public bool Equals(ColliderPair other)
            {
                return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b)) || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
            }

            public override bool Equals(object obj) { return obj is ColliderPair other && Equals(other); }

            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.distance = distance;
        }

        public Collider collider { get; }
        public Vector3 point { get; }
        public float distance { get; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
