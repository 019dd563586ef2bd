/*
 * Switches the scene to daytime in one call: it sets the day skybox, swaps night forest materials
 * to day, enables the day light, disables the night light and toggles each place's day and night
 * children. It then succeeds. SetNight performs the exact reverse.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class SetDay : Action
    {
        public override string Name => "SetDay";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager ui = UIManager.uiManager;

            RenderSettings.skybox = ui.daySky;

            // FindObjectsOfType returns only active objects, so inactive renderers keep their
            // night material. Matching is done on sharedMaterial.
            foreach (MeshRenderer renderer in Object.FindObjectsOfType<MeshRenderer>())
            {
                if (renderer.sharedMaterial == ui.nightForest)
                {
                    renderer.material = ui.dayForest;
                }
            }

            ui.DayLight.SetActive(true);
            ui.NightLight.SetActive(false);

            foreach (Place place in Object.FindObjectsOfType<Place>())
            {
                // Transform.Find checks only direct children named exactly DayTime or NightTime,
                // and a place lacking one simply skips that toggle.
                Transform dayTime = place.transform.Find("DayTime");
                Transform nightTime = place.transform.Find("NightTime");

                if (dayTime)
                    dayTime.gameObject.SetActive(true);

                if (nightTime)
                    nightTime.gameObject.SetActive(false);
            }


            Succeed();
        }
    }
}
