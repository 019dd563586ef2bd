// Stand-in for UnityEngine.AI's NavMeshAgent (Unity can't be had here): walks its transform straight to the destination; no navigation mesh.
using System;

namespace UnityEngine.AI
{
    /// <summary>
    /// SetDestination makes the agent move its transform straight toward the destination at speed (units per
    /// second of Time.deltaTime), turning to face the way it walks, until it is there.
    /// Disabling the agent drops its path.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;

        [NonSerialized] private bool hasPath;
        [NonSerialized] private Vector3 target;
        [NonSerialized] private Vector3 currentVelocity;

        /// <summary>True while enabled on an active object.</summary>
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }

        /// <summary>Zero when not moving.</summary>
        public Vector3 velocity { get { return isOnNavMesh ? currentVelocity : Vector3.zero; } }

        /// <summary>Straight-line distance to the destination, 0 without a path.</summary>
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            this.target = target;
            hasPath = true;
            return true;
        }

        private void OnDisable()
        {
            hasPath = false;
            currentVelocity = Vector3.zero;
        }

        internal override void EngineUpdate()
        {
            currentVelocity = Vector3.zero;
            if (!hasPath || Time.deltaTime <= 0f)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 toTarget = target - position;
            float distance = toTarget.magnitude;
            if (distance <= 0f)
            {
                return;
            }
            float step = Mathf.Min(speed * Time.deltaTime, distance);
            Vector3 next = step >= distance ? target : position + toTarget * (step / distance);
            transform.position = next;
            currentVelocity = (next - position) / Time.deltaTime;
            Vector3 flat = new Vector3(toTarget.x, 0f, toTarget.z);
            if (flat.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
