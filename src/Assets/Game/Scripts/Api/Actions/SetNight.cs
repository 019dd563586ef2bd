/*
 * Switches the scene to night in one call: it sets the night skybox, swaps day forest materials to
 * night, enables the night light, disables the day light and toggles each place's night and day
 * children. It then succeeds, mirroring SetDay.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetNight : Action
    {
        public override string Name => "SetNight";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager ui = UIManager.uiManager;

            RenderSettings.skybox = ui.nightSky;

            // Only active renderers are found, and only those whose sharedMaterial is the day
            // forest are changed.
            foreach (MeshRenderer renderer in Object.FindObjectsOfType<MeshRenderer>())
            {
                if (renderer.sharedMaterial == ui.dayForest)
                {
                    renderer.material = ui.nightForest;
                }
            }

            ui.DayLight.SetActive(false);
            ui.NightLight.SetActive(true);

            foreach (Place place in Object.FindObjectsOfType<Place>())
            {
                // Only direct children named exactly DayTime or NightTime are toggled, and a place
                // without one skips it.
                Transform dayTime = place.transform.Find("DayTime");
                Transform nightTime = place.transform.Find("NightTime");

                if (dayTime)
                    dayTime.gameObject.SetActive(false);

                if (nightTime)
                    nightTime.gameObject.SetActive(true);
            }

            Succeed();
        }
    }
}
