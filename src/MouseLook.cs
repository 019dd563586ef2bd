/*
 * Rotates a transform from mouse deltas around Y, X or both. It builds up clamped angles and
 * applies them on top of a base rotation taken in Start and re-taken in ResetX. Set acts only
 * while the component is enabled and the camera is in Follow mode. Update locks the cursor while
 * this entity is the camera target and input is enabled, and unlocks it when input is off.
 * Disabling the component always unlocks it.
 */
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Controls
{
    public class MouseLook : MonoBehaviour
    {
        public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
        public RotationAxes axes = RotationAxes.MouseXAndY;

        public float sensitivityX = 8F;
        public float sensitivityY = 8F;

        public float minimumX = -360F;
        public float maximumX = 360F;

        public float minimumY = -60F;
        public float maximumY = 60F;


        private float rotationX = 0f;
        private float rotationY = 0f;
        private Quaternion originalRotation;

        public void Set(float x, float y)
        {
            // Disabled components ignore input, which is how CharacterControls.mouseLook switches
            // them off.
            if (!enabled) { return; }

            if (CameraControl.Mode == CameraControl.CameraMode.Follow)
            {
                if (axes == RotationAxes.MouseXAndY)
                {
                    // Rotation that the mouse commands:
                    rotationX += x * sensitivityX;
                    rotationY += y * sensitivityY;
                    // With sensitivity 8, a mouse Y of 0.5 each frame adds 4 degrees per frame
                    // until rotationY stops at 60.
                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                    Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);  // Rotating around minus X-axis, because this gets confusing in the coding whether we're affecting the positive X or negative X

                    transform.localRotation = originalRotation * xQuaternion * yQuaternion;
                }
                else if (axes == RotationAxes.MouseX)
                {
                    rotationX += x * sensitivityX;
                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    transform.localRotation = originalRotation * xQuaternion;
                }
                else
                {
                    rotationY += y * sensitivityY;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                    // A negative angle about +right equals rotationY about -right, the same as in
                    // the combined case.
                    Quaternion yQuaternion = Quaternion.AngleAxis(-rotationY, Vector3.right);
                    transform.localRotation = originalRotation * yQuaternion;
                }
            }
        }


        void Start()
        {
            originalRotation = transform.localRotation;
        }

        void OnEnable()
        {
            // Each enable takes a new base so yaw starts again from the current facing.
            ResetX();
        }

        // Update is called once per frame
        void Update()
        {
            if (CameraControl.Target == gameObject.Entity())
            {
                if (Input.isEnabled)
                {
                    if (Cursor.lockState == CursorLockMode.None)
                    {
                        Cursor.lockState = CursorLockMode.Locked;
                    }
                }
                else
                {
                    if (Cursor.lockState == CursorLockMode.Locked)
                    {
                        Cursor.lockState = CursorLockMode.None;
                    }
                }
            }
        }

        void OnDisable()
        {
            Cursor.lockState = CursorLockMode.None;
        }

        public void ResetX()
        {
            if (axes == RotationAxes.MouseX || axes == RotationAxes.MouseXAndY)
            {
                // Removes the current pitch from the local rotation, so the new base holds only
                // yaw. rotationY is kept and applied again on the next Set. A MouseY-only
                // component keeps its base.
                originalRotation = transform.localRotation * Quaternion.Inverse(Quaternion.AngleAxis(rotationY, -Vector3.right));
            }
            rotationX = 0;
        }

        public static float ClampAngle(float angle, float min, float max)
        {
            // Wraps only once, so -370 becomes -10 and 370 becomes 10 before clamping; angles past
            // ±720 stay outside ±360 before the clamp.
            if (angle < -360F)
                angle += 360F;
            if (angle > 360F)
                angle -= 360F;
            return Mathf.Clamp(angle, min, max);
        }
    }
}
