/*
 * Keeps one live Cinemachine virtual camera for the entity that is the current camera target. The
 * static properties reach the instance set in Awake, so that component must exist before they are
 * used. SetTarget stores the target and its place, picks the blend time, then reapplies the mode.
 * SetMode switches from the previous active camera to the camera for that mode: the entity's focus
 * camera, the character's rig, or the camera of the place the target is in. Update re-enables a
 * disabled active camera and, in Track mode, calls SetMode again when the target moves to another
 * place.
 */
using UnityEngine;
using Cinemachine;
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Entities;

namespace Renlavex.Controls
{
    public class CameraControl : MonoBehaviour
    {
        public enum CameraMode
        {
            Follow,
            Track,
            Focus
        }


        [SerializeField] AnimationCurve curve;
        public static AnimationCurve Curve { get { return instance.curve; } }

        [SerializeField] private CinemachineBrain brain;

        /// <summary>
        /// Assigned only in Awake and cleared in OnDestroy. MainCamera, Sound and Target return
        /// null without it, while Curve, Mode and ActiveCamera dereference it directly.
        /// </summary>
        [SerializeField] private static CameraControl instance;

        [SerializeField] private CameraMode mode;


        [SerializeField]
        private CinemachineVirtualCameraBase active_camera;

        [SerializeField] private Entity target;
        public static Camera MainCamera { get { return instance?.mainCamera; } }
        internal static Sound Sound { get { return instance?.sound; } }
        public static CameraMode Mode
        {
            get { return instance.mode; }
            set { SetMode(value); }
        }
        public static Entity Target
        {
            get { return instance?.target; }
            set { SetTarget(value); }
        }
        public static CinemachineVirtualCameraBase ActiveCamera
        {
            get { return instance.active_camera; }
            private set { instance.active_camera = value; }
        }

        [SerializeField]
        Sound sound;
        [SerializeField]
        Camera mainCamera;



        /// <summary>
        /// Fills the Sound and Camera fields from components on this same GameObject.
        /// </summary>
        public void OnValidate()
        {
            sound = GetComponent<Sound>();
            mainCamera = GetComponent<Camera>();
        }

        private void Awake()
        {
            instance = this;

            // Starts with no target, so SetMode leaves culling at layer 0 only. SetTarget reads
            // brain, which must already be assigned.
            SetTarget(null);
        }

        private Place currentTargetPlace;

        private void Update()
        {
            if (Target)
            {
                if (ActiveCamera && !ActiveCamera.enabled)
                {
                    ActiveCamera.enabled = true;
                }

                // This is the first frame after the target's place was unknown. Record the place
                // and, in Track mode, switch to that place's camera.
                if (!currentTargetPlace)
                {
                    currentTargetPlace = Target.CurrentPlace;
                    if (mode == CameraMode.Track)
                    {
                        SetMode(mode);
                    }
                }
                else if (mode == CameraMode.Track && target.CurrentPlace != currentTargetPlace)
                {
                    // The target walked into another place, so move to the new place's camera.
                    currentTargetPlace = target.CurrentPlace;
                    SetMode(mode);
                }

            }
        }

        private void OnDestroy()
        {
            instance = null;
        }

        private static void SetMode(CameraMode mode)
        {
            instance.mode = mode;
            // Without a target only layer 0 is rendered and the method stops here. With a target
            // all layers are rendered, unless Track narrows the mask below.
            MainCamera.cullingMask = (Target == null) ? 1 : -1; // enable everything
            if (!Target)
            {
                return;
            }

            // Follow needs a Character rig, so other entities get Focus. The stored mode changes
            // too, and Mode then reads back as Focus.
            if (!Target.GetComponent<Character>() && mode == CameraMode.Follow)
            {
                instance.mode = CameraMode.Focus; // we dont have a follow camera so instead we focus
            }
            switch (instance.mode)
            {
                case CameraMode.Focus:
                    if (Target.FocusCamera)
                    {
                        if (ActiveCamera) { ActiveCamera.enabled = false; }
                        Target.FocusCamera.enabled = true;
#pragma warning disable 618
                        ActiveCamera = Target.FocusCamera;
#pragma warning restore 618
                        ActiveCamera.LookAt = Target.transform;
                    }
                    else Debug.LogError("Target has no focus camera attached to it");
                    break;
                case CameraMode.Follow:
                    Character character = Target as Character;
                    if (character && character.CameraRig)
                    {
                        if (ActiveCamera) { ActiveCamera.enabled = false; }
                        character.CameraRig.enabled = true;
                        ActiveCamera = character.CameraRig;
                    }
                    else Debug.LogError("Target has no follow camera attached to it");
                    break;
                case CameraMode.Track:
                    // If the target has no place, the current active camera stays as it is.
                    if (Target.CurrentPlace)
                    {
                        // All layers except the one named "Invisible".
                        MainCamera.cullingMask = ~(1 << LayerMask.NameToLayer("Invisible")); // exclude the invisible layer from rendering
                        if (ActiveCamera) { ActiveCamera.enabled = false; }
                        Target.CurrentPlace.Camera.enabled = true;
                        ActiveCamera = Target.CurrentPlace.Camera;
                        ActiveCamera.LookAt = Target.transform;
                        ActiveCamera.Follow = Target.transform;
                    }
                    break;
            }
        }

        private static void SetTarget(Entity target)
        {
            // Changing place gives an instant cut (blend time 0). A target in the same place,
            // including null to null, gets a 0.75 second blend.
            if (instance.currentTargetPlace != target?.CurrentPlace)
            {
                instance.brain.m_DefaultBlend.m_Time = 0f;
            }
            else
            {
                instance.brain.m_DefaultBlend.m_Time = 0.75f;
            }
            instance.target = target;
            instance.currentTargetPlace = target?.CurrentPlace;
            // Reapplies whatever mode is set to the new target, which may turn Follow into Focus.
            CameraControl.SetMode(CameraControl.Mode);
        }
    }
}
