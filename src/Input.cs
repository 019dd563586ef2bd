/*
 * Handles per-frame player input for the Character that CameraControl is targeting. A counter
 * gates input: each isEnabled=false adds one and each true removes one, never going below zero,
 * and input runs only at zero. On the frame the counter returns to zero, mouse look is turned back
 * on and nothing else runs. While enabled, it passes mouse axes to the target's MouseLook
 * components, keyboard axes to TryMove and clicks to interactables or TryMoveTo. It also logs keys
 * and positions through Messenger.
 */
using UnityEngine;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using System.Linq;
using Renlavex.Api;
using Renlavex.Actions;
using Renlavex.Extensions;
using UnityEngine.AI;

namespace Renlavex.Controls
{
    public class Input : MonoBehaviour
    {
        /// <summary>
        /// Starts at 1, so input stays off until Reset, EnableInstantly or isEnabled=true brings it
        /// to zero.
        /// </summary>
        [SerializeField] private int disabled = 1;

        private static Input instance;


        public static bool isVisible = true;
        static bool onEnabled;

        CameraControl.CameraMode cameraMode;
        private Character character { get { return CameraControl.Target as Character; } }
        private CharacterControls controls
        {
            get
            {
                if (!character) return null;
                // Each read clears returnToPosition, so the Update read every frame cancels the
                // target's return to its saved spot.
                if (character.controls) character.controls.returnToPosition = false;
                return character.controls;
            }
        }

        internal static void Reset()
        {
            instance.disabled = 0;
        }

        public static bool isEnabled
        {
            get
            {
                return instance.disabled == 0;
            }
            set // if value = false; we disable input
            {
                // With the counter at 2, setting true gives 1 (still off), a second true gives 0
                // (on), and an extra true stays at 0.
                instance.disabled = Mathf.Max(instance.disabled + (value ? -1 : 1), 0);
                // onEnabled is set only by a set that lands on zero. Reset and EnableInstantly
                // reach zero without setting it.
                onEnabled = instance.disabled == 0;
            }
        }
        #region Inspector values

        public void Start()
        {
            keys = new Dictionary<string, string>();
            keys.Add("i", "Inventory");
            keys.Add("e", "Interact");
        }



        #endregion

        void Update()
        {
            // The cursor is kept visible; MouseLook handles locking it.
            Cursor.visible = true;

            CharacterControls controls = this.controls;

            ManageInputKeys();
            // Escape toggles the pause here and is also logged in ManageInputKeys, so both happen.
            if (UnityEngine.Input.GetKeyUp(KeyCode.Escape)) ToggleMenu();

            if (onEnabled)
            {
                onEnabled = false;
                SetMouseLook(true);
                return;
            }

            if (isEnabled)
            {
                // Mouse look depends on Follow mode, so it is checked again whenever the camera
                // mode changes.
                if (cameraMode != CameraControl.Mode)
                {
                    cameraMode = CameraControl.Mode;
                    SetMouseLook(true);
                }

                //mouse look and movementControls
                if (controls != null)
                {
                    controls.mouseLookX.Set(UnityEngine.Input.GetAxis("Mouse X"), UnityEngine.Input.GetAxis("Mouse Y"));
                    controls.mouseLookY.Set(UnityEngine.Input.GetAxis("Mouse X"), UnityEngine.Input.GetAxis("Mouse Y"));

                    float x = UnityEngine.Input.GetAxis("Horizontal");
                    float y = UnityEngine.Input.GetAxis("Vertical");
                    if (x != 0 || y != 0)
                    {
                        controls.onKeyboardInterrupted?.Invoke();
                        // Passes a callback that turns mouse look back on.
                        character.TryMove(x, y, () => SetMouseLook(true));
                    }


                    // Logs the position at most every positionLogCooldown seconds while input is
                    // enabled.
                    if (positionLog < Time.time)
                    {
                        positionLog = Time.time + positionLogCooldown;
                        controls.RecordPosition();
                    }
                }

                //Mouse input
                if (UnityEngine.Input.GetMouseButtonUp(0)) ManageClick();
                else if (UnityEngine.Input.GetMouseButtonUp(1)) ManageClick(true, false);

                if (UnityEngine.Input.GetMouseButtonUp(1)) SetMouseLook(true);
            }
            else
            {
                SetMouseLook(false);
            }
        }



        private float positionLog;
        private float positionLogCooldown = 2f;

        private bool paused = false;
        private void ToggleMenu()
        {
            paused = !paused;
            // Pausing adds one to the disable counter and unpausing removes one, so a pause stacks
            // with other things that disable input.
            isEnabled = !paused;
        }

        #region input functions
        public void SetMouseLook(bool value)
        {
            if (controls)
            {
                controls.mouseLook = value;
            }
        }
        #endregion

        #region helper functions
        void Awake()
        {
            if (instance != null)
            {
                // The instance that wakes last replaces the earlier one.
                Debug.LogWarning("There are multiple PlayerInput scripts in the scene");
            }
            instance = this;
        }
        #endregion


        Dictionary<string, string> keys;

        void ManageInputKeys()
        {
            // inputString holds all characters typed this frame, so it matches only when a single
            // mapped key is typed.
            if (keys != null && keys.ContainsKey(UnityEngine.Input.inputString))
            {
                Messenger.Upload(string.Format("input Key {0}", keys[UnityEngine.Input.inputString]), true, false);
            }
            else if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
            {
                Messenger.Upload(string.Format("input Key Pause"), true, false);
            }
        }

        void ManageClick(bool mouselook = true, bool leftClick = true)
        {
            RaycastHit hit;
            Ray mouseRay = CameraControl.MainCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);

            if (Physics.Raycast(mouseRay, out hit))
            {
                // IsInteractable runs first, together with its effects. Walking happens only when
                // the clicked object took no action.
                if (!IsInteractable(leftClick, hit.transform.gameObject) && controls != null)
                {
                    if (controls.onKeyboardInterrupted != null)
                        controls.onKeyboardInterrupted();
                    character.TryMoveTo(hit.point, () => SetMouseLook(mouselook));
                }

                //Make click particle, if there is no entity.
                if (hit.transform.gameObject.Entity() == null)
                {
                    GameObject clickParticle = Instantiate(PrefabManager.Get("ClickParticle"));
                    clickParticle.tag = "ClickParticle";
                    clickParticle.transform.position = hit.point;
                }
            }
        }
        internal void EnableInstantly()
        {
            // Skips the onEnabled step, so mouse look is not turned back on next frame.
            disabled = 0;
        }
        bool IsInteractable(bool leftClick, GameObject target)
        {
            Interactable interactable = target.Interactable();
            if (interactable == null) return false;

            if (leftClick && interactable.PerformDefaultAction())
            {
                if (target.Character() && target.Character().controls.onKeyboardInterrupted != null)
                    target.Character().controls.onKeyboardInterrupted();
                return true;
            }
            else
            if (!leftClick && interactable.OpenIfActive(false))
            {
                return true;
            }

            return false;
        }
    }
}
