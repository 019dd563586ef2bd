/*
 * Keeps static references to the UI's panels and scripts, set in Start, and plays the click and
 * menu-open sounds. The static accessors are empty until Start has run on the one UIManager
 * instance. Click and Expand play their clips through CameraControl.Sound, and Cancel plays the
 * click and sends an "input Close <uiName>" message.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.UI;

using UnityEngine;
using static Renlavex.Extensions.GameObjectExtension;

namespace Renlavex.UI
{
    public class UIManager : MonoBehaviour
    {
        [SerializeField] AudioClip buttonSound;
        [SerializeField] AudioClip menuSound;
        public Material daySky;
        public Material nightSky;
        public Material dayForest;
        public Material nightForest;

        public GameObject DayLight;
        public GameObject NightLight;


        public static UIManager uiManager { get; set; } // get singleton

        public static ListScript list { get; private set; }
        public static DialogueScript dialog { get; private set; }
        public static GameObject fadeScreen { get; private set; }
        public static GameObject narration { get; set; }

        public static RadialMenuScript radialMenu { get; set; }
        public static MainMenu menu { get; set; }
        public static Credits credits { get; set; }
        public SFX sfx;

        void Start()
        {
            uiManager = this; // set singleton

            // The results are read in the order the names are given: FadeScreen first, then
            // Narration.
            var objects = Find(gameObject, "FadeScreen", "Narration");

            fadeScreen = objects[0];
            narration = objects[1];

            // Passing true includes inactive children, so panels that start hidden are found too.
            dialog = GetComponentInChildren<DialogueScript>(true);
            list = GetComponentInChildren<ListScript>(true);
            radialMenu = GetComponentInChildren<RadialMenuScript>(true);
            menu = GetComponentInChildren<MainMenu>(true);
            credits = GetComponentInChildren<Credits>(true);
            sfx = GetComponentInChildren<SFX>(true);
        }

        internal static void Click()
        {
            // Uses the static instance, so Start has to have run first.
            CameraControl.Sound.Play(uiManager.buttonSound);
        }

        internal static void Expand()
        {
            CameraControl.Sound.Play(uiManager.menuSound);
        }

        public void Cancel(string uiName)
        {
            CameraControl.Sound.Play(buttonSound);
            Api.Messenger.Upload($"input Close {uiName}");
        }
    }
}
