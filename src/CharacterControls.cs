/*
 * Moves a character through its NavMeshAgent, either to a clicked point (MoveTo) or one short
 * camera-relative step (Move). An isMoving flag and a frame counter in Update tell when the agent
 * has stopped, and walk start and stop are reported through Messenger. The agent and the
 * NavMeshObstacle are switched on and off in pairs by the Enable and Disable methods. While
 * returnToPosition is set and returnPosition has a value, Update sends the character back there.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Api;
using System;
using UnityEngine.AI;
using Renlavex.Controls;

namespace Renlavex.Controls
{
    public class CharacterControls : MonoBehaviour
    {
        private GameObject cameraRig;// the camera that we will store and track

        [SerializeField]
        public readonly float alignTime = 0.75f;

        private bool isMoving;

        private UnityEngine.Vector2 previousMovement = Vector2.zero;


        /// <summary>
        /// Filled in Start from the child MouseLook components: the second one becomes mouseLookX
        /// and the first mouseLookY.
        /// </summary>
        internal MouseLook mouseLookX, mouseLookY;

        public GameObject targetBall;
        public bool returnToPosition;
        public Vector3? returnPosition;

        public Action onKeyboardInterrupted;
        public Action<bool> OnAligningComplete;

        [SerializeField]
        private NavMeshObstacle _navMeshObstacle;
        public NavMeshObstacle navMeshObstacle { get { if (_navMeshObstacle == null) _navMeshObstacle = GetComponentInChildren<NavMeshObstacle>(); return _navMeshObstacle; } }


        [SerializeField]
        private NavMeshAgent _navMeshAgent;
        public NavMeshAgent navMeshAgent { get { if (_navMeshAgent == null) _navMeshAgent = GetComponentInChildren<NavMeshAgent>(); return _navMeshAgent; } }


        [SerializeField]
        private Character _character;
        private Character character { get { if (_character == null) _character = GetComponent<Character>(); return _character; } }

        private const int stopCounterDuration = 2;
        /// <summary>
        /// Counts down the frames in which the agent looks stopped during a walk.
        /// </summary>
        private int stopCounter = stopCounterDuration;
        private Vector3 lastPosition = Vector3.zero;

        internal bool mouseLook
        {
            set
            {
                // Mouse look turns on only when asked, in Follow camera mode, and while the
                // character is standing; anything else turns both axes off.
                if (value && CameraControl.Mode == CameraControl.CameraMode.Follow && character.Standing)
                {
                    if (mouseLookX) mouseLookX.enabled = true;
                    if (mouseLookY) mouseLookY.enabled = true;
                }
                else
                {
                    if (mouseLookX) mouseLookX.enabled = false;
                    if (mouseLookY) mouseLookY.enabled = false;
                }
            }
        }

        protected void Start()
        {
            if (!targetBall) targetBall = GameObject.Find("TargetBall");

            if (!cameraRig) cameraRig = GetComponent<Character>().CameraRig.gameObject;

            // Needs at least two MouseLook components among the children.
            if (!mouseLookX) mouseLookX = GetComponentsInChildren<MouseLook>()[1];

            if (!mouseLookY) mouseLookY = GetComponentsInChildren<MouseLook>()[0];
        }

        internal Vector3 GetVelocity()
        {
            if (navMeshAgent == null) return Vector3.zero;
            return navMeshAgent.velocity;
        }

        public float GetSpeed()
        {
            if (navMeshAgent == null) return 0;
            return navMeshAgent.speed;
        }

        void Update()
        {

            // Keeps only the y and w parts of the rotation, dropping the x and z parts so the
            // character stays upright.
            transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);

            if (navMeshAgent)
            {
                // The agent is enabled but not on a NavMesh. Turning it off and on again makes it
                // initialise again, and the walk state is cleared.
                if (navMeshAgent.enabled && !navMeshAgent.isOnNavMesh)
                {
                    this.isMoving = false;
                    navMeshAgent.enabled = false;
                    navMeshAgent.enabled = true;
                }
                else if (isMoving && AgentNotMoving)
                {
                    // Starting from 2, the stop is reported on the third counted frame, when the
                    // counter drops below zero. The counter goes back to 2 only then.
                    stopCounter -= 1;
                    if (stopCounter < 0)
                    {
                        stopCounter = stopCounterDuration;
                        StopWalking();
                        isMoving = false;
                    }
                }   
            }

            // Calling MoveTo clears returnToPosition through character.controls, so one return
            // walk is issued each time the flag is set.
            if (returnToPosition && returnPosition != null && transform.position != returnPosition)
            {
                MoveTo(returnPosition.Value);
            }
        }

        internal void RecordPosition()
        {
            // Reports only when the position differs from the last one reported.
            if ((transform.position - lastPosition).magnitude > 0)
            {
                lastPosition = transform.position;
                Messenger.Upload(name + " arrived at " + transform.position, true, true);
            }
        }

        private bool AgentNotMoving
        {
            get
            {
                if (navMeshAgent.isOnNavMesh)
                {
                    // A remaining distance of zero counts as stopped. So does a speed under 0.05
                    // units per second.
                    if (navMeshAgent.remainingDistance <= 0)
                        return true;

                    return (navMeshAgent.velocity.magnitude < 0.05f);
                }
                // An agent off the NavMesh is never treated as stopped here.
                return false;
            }
        }
        public void MoveTo(Vector3 target)
        {
            EnableNavMesh();

            // Clears a stale isMoving flag so that a new walk reports its start again.
            if (isMoving && AgentNotMoving)
            {
                isMoving = false;
            }

            if (!isMoving) { StartWalking(); }
            isMoving = true;

            // Only the object named "Player" moves the TargetBall marker.
            if (name == "Player")
            {
                if (targetBall) targetBall.transform.position = target;
            }

            // Starting a walk cancels any pending return to returnPosition.
            character.controls.returnToPosition = false;

            navMeshAgent.SetDestination(target);
        }

        public void Move(float x, float y)
        {
            // Input is scaled by 2.5, turned by the camera, flattened, multiplied by 1.5 and
            // capped at length 1. So x=1 with a level camera gives 3.75, capped to 1. Any input
            // above about 0.27 reaches the cap, and the step is at most one unit.
            Vector3 movement = new Vector3(x * 2.5f, 0.0f, y * 2.5f);

            // Zero input returns before the agent or the walk state is touched.
            if (movement.sqrMagnitude == 0f)
            {
                return;
            }

            EnableNavMesh();


            if (isMoving && AgentNotMoving)
            {
                isMoving = false;
            }

            if (!isMoving)
            {
                StartWalking();
                isMoving = true;
            }

            // Camera pitch tilts the vector, so after y is zeroed a looking-down camera gives a
            // shorter step.
            movement = CameraControl.MainCamera.transform.rotation * movement;
            movement.y = 0;

            movement *= 1.5f;

            if (movement.sqrMagnitude > 1f)
            {
                movement.Normalize();
            }

            Vector3 target = transform.position + movement;

            if (targetBall)
            {
                targetBall.transform.position = target;
            }

            navMeshAgent.SetDestination(target);
        }

        public void EnableNavMeshObstacle()
        {
            if (navMeshAgent)
            {
                navMeshAgent.enabled = false;
            }
            navMeshObstacle.enabled = true;
            returnToPosition = false;
        }
        public void DisableNavMeshObstacle()
        {
            this.navMeshObstacle.enabled = false;
            if (navMeshAgent)
            {
                navMeshAgent.enabled = true;
            }
            returnToPosition = true;
        }

        private void EnableNavMesh()
        {
            // Does nothing if there is no agent or it is already enabled.
            if (!navMeshAgent || navMeshAgent.enabled) return;
            navMeshObstacle.enabled = false;
            navMeshAgent.enabled = true;
        }

        private void DisableNavMesh()
        {
            if (!navMeshAgent || !navMeshAgent.enabled) return;
            navMeshAgent.enabled = false;
        }

        private void StartWalking()
        {
            // The second argument is true only when this character is the camera target.
            Messenger.Upload(name + " started walking at " + transform.position, gameObject.Character() == CameraControl.Target);

        }

        private void StopWalking()
        {
            Messenger.Upload(name + " stopped walking at " + transform.position, gameObject.Character() == CameraControl.Target);
        }

        internal void ResetNavMesh()
        {
            // Forces the agent to initialise again by turning it off and on.
            navMeshAgent.enabled = false;
            navMeshAgent.enabled = true;
        }
    }
}
