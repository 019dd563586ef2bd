// Stand-in for UnityEngine's Collider, BoxCollider and CapsuleCollider (Unity can't be had here): world-space axis-aligned bounds, no simulation.
namespace UnityEngine
{
    /// <summary>Seen by Physics.Raycast and the trigger messages (Physics.EngineStep) while on an active scene object.</summary>
    public class Collider : Component
    {
        public bool isTrigger;

        /// <summary>World-space axis-aligned box around the collider.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        /// <summary>The world-space box around a local box (center, half size) moved, turned and scaled by the transform.</summary>
        internal Bounds WorldBox(Vector3 localCenter, Vector3 localExtents)
        {
            Bounds box = new Bounds(transform.TransformPoint(localCenter), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) == 0 ? -localExtents.x : localExtents.x,
                    (i & 2) == 0 ? -localExtents.y : localExtents.y,
                    (i & 4) == 0 ? -localExtents.z : localExtents.z);
                box.Encapsulate(transform.TransformPoint(localCenter + corner));
            }
            return box;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return WorldBox(center, size * 0.5f); }
        }
    }

    /// <summary>Upright (Y axis) capsule; its bounds are the box around it.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        public override Bounds bounds
        {
            get { return WorldBox(center, new Vector3(radius, Mathf.Max(radius, height * 0.5f), radius)); }
        }
    }
}
